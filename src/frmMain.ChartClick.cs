/*
 * Responds to clicks on the survey chart. It finds which plotted series was hit and turns the
 * click's X position into a one-based point number. It then writes that point's coordinates and
 * selected readings into the chart title, enlarges the point's markers and places a marker for it
 * on the GMap control. Series1, Series2 and Series4 belong to the current file and use posClick
 * and posClickOld. Series5, Series6 and Series8 belong to the comparison file, use posClickC and
 * posClickOldC, and are handled only while Compare is set. The "Old" fields carry the last
 * highlighted index from one click to the next, so the next click can shrink that point back to
 * normal size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using System.Windows.Forms.DataVisualization.Charting;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using GMap.NET.ObjectModel;

namespace WindowsFormsApplication1
{
    public partial class frmMain : Form
    {
        private void chGrafik_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            string nameSeries="";
            // Stays 3 when the hit series is not one of the six known names, so neither branch
            // below runs for it.
            int graphic=3;
            bool tochkPoisk=false;
            bool findPixelOld=false;
            // Any exception in the steps below, such as an index past the end of a series' points,
            // is caught and shown in a message, and the steps already run stay applied.
            try
            {
                // Set before the hit test, so posClick changes on every click. It keeps this
                // unrounded value after clicks on comparison series or on unknown series.
                posClick = this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X);
                // Clicks on empty chart area give a null Series, and the handler then does nothing
                // more.
                HitTestResult htr = chGrafik.HitTest(e.X, e.Y);
                if (htr.Series != null)
                {
                    // The warning of the previous point goes; this point's may set it again.
                    chGrafik.Titles[1].Text = "";
                    nameSeries = htr.Series.Name;                    
                    switch (nameSeries)
                    {
                        case "Series1":
                            graphic = 0;
                            // Rounding snaps the axis value to the nearest point number. For
                            // example, X = 7.4 gives 7, which reads element 6 of the arrays below.
                            posClick = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));                            
                            break;
                        case "Series2":
                            graphic = 0;
                            posClick = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                            break;
                        case "Series4":
                            graphic = 0;
                            posClick = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                            break;
                        case "Series5":
                            graphic = 1;
                            // Comparison clicks store their rounded point number in posClickC,
                            // which indexes the arrays ending in C.
                            posClickC = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                            break;
                        case "Series6":
                            graphic = 1;
                            posClickC = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                            break;
                        case "Series8":
                            graphic = 1;
                            posClickC = Math.Round(this.chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                            break;
                        default:
                            // Titles[1] holds warnings. It stays until the next hit on a series.
                            chGrafik.Titles[1].Text = "ВНИМАНИЕ!";
                            break;
                    }
                    // The title is rebuilt from the file name on each hit, so lines from the
                    // previous point do not pile up.
                    chGrafik.Titles[0].Text = "Открыт файл " + openfilename;
                    if (graphic == 0)
                    {
                        if (Glub != null)
                        {
                            // Point numbers are one-based, from 1 to Glub.Length. The same bound
                            // guards the coordinate and reading arrays, which are read at posClick
                            // - 1.
                            if ((posClick <= Glub.Length) && (posClick > 0))
                            {
                                
                                // The point number and coordinates are added only when at least
                                // one reading checkbox is on. Each checked reading then appends
                                // its own line.
                                if (ToolStripEpole.Checked | ToolStripHpole.Checked | ToolStripGlub.Checked | ToolStripTok.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТочка № " + posClick.ToString();
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nШирота " + latitude_sr[(Convert.ToInt32(posClick) - 1)].ToString();
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nДолгота " + longitude_sr[(Convert.ToInt32(posClick) - 1)].ToString();
                                }
                                if (ToolStripHpole.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nH поле " + H_Pole[(Convert.ToInt32(posClick) - 1)].ToString();
                                }
                                if (ToolStripGlub.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nГлубина " + Glub_sr[(Convert.ToInt32(posClick) - 1)].ToString() + " м";
                                }
                                if (ToolStripTok.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТок " + Tok_sr[(Convert.ToInt32(posClick) - 1)].ToString() + " мА";
                                }
                                // With every reading switched off, the title falls back to the
                                // file name and the chart area is hidden.
                                if (!ToolStripEpole.Checked && !ToolStripHpole.Checked && !ToolStripGlub.Checked && !ToolStripTok.Checked)
                                {
                                    chGrafik.Titles[0].Text = "Открыт файл " + openfilename;
                                    chGrafik.ChartAreas[0].Visible = false;

                                }
                                // Shrinks the previously enlarged point back to size 12 before the
                                // new one is enlarged. posClickOld is already zero-based, so it is
                                // used as an index without subtracting 1.
                                if (posClick <= chGrafik.Series[0].Points.Count)
                                {
                                    chGrafik.Series[0].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                    chGrafik.Series[1].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                    chGrafik.Series[3].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                }
                                // Also shrinks the comparison file's highlighted point, so after
                                // this click only the current file's point stays enlarged.
                                if (chGrafik.Series[5].Points.Count != 0)
                                {
                                    if (posClickOldC <= chGrafik.Series[5].Points.Count)
                                    {
                                        chGrafik.Series[5].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                        chGrafik.Series[6].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                        chGrafik.Series[7].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                    }
                                }
                                // Stored zero-based: clicking point 7 saves 6, which the next
                                // click uses directly as an index.
                                posClickOld = posClick - 1;
                                if (posClick <= chGrafik.Series[0].Points.Count)
                                {
                                    // Size 26 marks the selected point. The same index is applied
                                    // to series 0, 1 and 3, which share the point numbering.
                                    chGrafik.Series[0].Points[Convert.ToInt32(posClick) - 1].MarkerSize = 26;
                                    chGrafik.Series[1].Points[Convert.ToInt32(posClick) - 1].MarkerSize = 26;
                                    chGrafik.Series[3].Points[Convert.ToInt32(posClick) - 1].MarkerSize = 26;
                                }
                                //нарисовать точку нового файла 
                                if (markers2 != null)
                                    markers2.Markers.Clear();//можно удалить т к происходит перерисовка,но точка старого файла моргает
                                if (markersC != null)
                                    markersC.Markers.Clear();//можно удалить т к происходит перерисовка,но точка старого файла моргает
                                // The previous overlay is taken off the map before a new one is
                                // built, so repeated clicks do not stack overlays.
                                if (markers2 != null)
                                    gMapControl1.Overlays.Remove(markers2);
                                if (findPixelOld)//если точка не найдена
                                {
                                    markersErorr = new GMapOverlay("Erorr");
                                }
                                // The clicked coordinates are kept in fields, so they outlive this
                                // handler.
                                latitudeMouseClick = latitude_sr[(Convert.ToInt32(posClick) - 1)];
                                longitudeMouseClick = longitude_sr[(Convert.ToInt32(posClick) - 1)];
                                // A new bitmap is made from redMarkerFile for each marker, and the
                                // marker's Tag keeps the one-based point number.
                                marker2 = new GMap.NET.WindowsForms.Markers.GMarkerGoogle(new PointLatLng(latitude_sr[(Convert.ToInt32(posClick) - 1)], longitude_sr[(Convert.ToInt32(posClick) - 1)]), new Bitmap(redMarkerFile));
                                marker2.Tag = posClick;
                                // A fresh overlay replaces the removed one and holds only this
                                // single marker.
                                markers2 = new GMapOverlay("markersC1");
                                marker2.ToolTip = new GMapRoundedToolTip(marker2);
                                marker2.ToolTipText = "Точка: " + Convert.ToString(posClick);
                                gMapControl1.Overlays.Add(markers2);
                                markers2.Markers.Add(marker2);


                                if (!tochkPoisk && findPixelOld)
                                {
                                    markerErorr = new GMap.NET.WindowsForms.Markers.GMarkerGoogle(new PointLatLng(latitude_sr[(Convert.ToInt32(posClick) - 1)], longitude_sr[(Convert.ToInt32(posClick) - 1)]), new Bitmap(redMarkerFile));
                                    markersErorr.Markers.Add(markerErorr);
                                    gMapControl1.Overlays.Add(markersErorr);
                                    markersErorr.Markers.Add(markerErorr);
                                    gMapControl1.Refresh();
                                }
                            }
                        }
                    }
                    // Comparison clicks are handled only while Compare is set. Otherwise a click
                    // on those series only resets the title.
                    if ((graphic == 1) && (Compare))
                    {
                        if (GlubC != null)
                        {
                            // Uses the same one-based range rule, bounded by GlubC.Length, for all
                            // arrays ending in C.
                            if ((posClickC <= GlubC.Length) && (posClickC > 0))
                            {
                                if (ToolStripEpole.Checked | ToolStripHpole.Checked | ToolStripGlub.Checked | ToolStripTok.Checked)
                                {
                                    // Unlike the current-file branch, this one replaces the title
                                    // instead of appending to it, so the file-name line is
                                    // dropped. The E-field value can also be shown here.
                                    chGrafik.Titles[0].Text = "Точка № " + posClickC.ToString();
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nШирота " + latitudeC_sr[(Convert.ToInt32(posClickC) - 1)].ToString();
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nДолгота " + longitudeC_sr[(Convert.ToInt32(posClickC) - 1)].ToString();

                                }
                                if (ToolStripEpole.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nE поле " + E_PoleC[Convert.ToInt32(posClickC) - 1].ToString();
                                }
                                if (ToolStripHpole.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nH поле " + H_PoleC[(Convert.ToInt32(posClickC) - 1)].ToString();
                                }
                                if (ToolStripGlub.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nГлубина " + Glub_srC[(Convert.ToInt32(posClickC) - 1)].ToString() + " м";
                                }
                                if (ToolStripTok.Checked)
                                {
                                    chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТок " + Tok_srC[(Convert.ToInt32(posClickC) - 1)].ToString() + " мА";
                                }
                                if (!ToolStripEpole.Checked && !ToolStripHpole.Checked && !ToolStripGlub.Checked && !ToolStripTok.Checked)
                                {
                                    chGrafik.Titles[0].Text = " ";
                                    chGrafik.ChartAreas[0].Visible = false;

                                }
                                // Resets both the previous comparison highlight and the current
                                // file's highlight, so only the clicked comparison point stays
                                // enlarged.
                                if (posClickC <= chGrafik.Series[5].Points.Count)
                                {
                                    chGrafik.Series[5].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                    chGrafik.Series[6].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                    chGrafik.Series[7].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                }
                                if (posClick <= chGrafik.Series[0].Points.Count)
                                {
                                    chGrafik.Series[0].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                    chGrafik.Series[1].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                    chGrafik.Series[3].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                }
                                // Zero-based, like posClickOld: comparison point 4 saves 3.
                                posClickOldC = posClickC - 1;
                                if (posClickC <= chGrafik.Series[5].Points.Count)
                                {
                                    chGrafik.Series[5].Points[Convert.ToInt32(posClickC) - 1].MarkerSize = 26;
                                    chGrafik.Series[6].Points[Convert.ToInt32(posClickC) - 1].MarkerSize = 26;
                                    chGrafik.Series[7].Points[Convert.ToInt32(posClickC) - 1].MarkerSize = 26;
                                    // A PromC value of 1 flags this point and sets the warning in
                                    // Titles[1], which each hit on a series has cleared.
                                    if (PromC[Convert.ToInt32(posClickC) - 1] == 1)
                                    {
                                        this.chGrafik.Titles[1].Text = "ВНИМАНИЕ! Не достоверные данные. Работа с пром частотами.";
                                    }
                                }
                                //нарисовать точку старого файла 
                                if (markersC != null)
                                    markersC.Markers.Clear();//можно удалить т к происходит перерисовка,но точка старого файла моргает
                                // Both marker sets are emptied, so the current file's marker
                                // disappears from the map while a comparison point is shown.
                                if (markers2 != null)
                                    markers2.Markers.Clear();
                                if (markersC != null)
                                    gMapControl1.Overlays.Remove(markersC);
                                // The marker is tagged with the one-based comparison point number,
                                // and its tooltip labels it as the old file.
                                markerC = new GMap.NET.WindowsForms.Markers.GMarkerGoogle(new PointLatLng(latitudeC_sr[(Convert.ToInt32(posClickC) - 1)], longitudeC_sr[(Convert.ToInt32(posClickC) - 1)]), new Bitmap(redMarkerFile));
                                markerC.Tag = posClickC;
                                markersC = new GMapOverlay("markersC2");
                                markerC.ToolTip = new GMapRoundedToolTip(markerC);
                                markerC.ToolTipText = "Старый файл. \nТочка: " + Convert.ToString(posClickC);
                                gMapControl1.Overlays.Add(markersC);
                                markersC.Markers.Add(markerC);
                            }
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("Ошибка отображения точки!");
            }
        }
        public double CombineTokGlub(int b1, int b2)
        {
            String strNumber = "";
            strNumber = b1.ToString() + "," + b2.ToString();
            // Read with the comma as the decimal separator, as on the Russian system the
            // instrument's files are made for, whatever the current culture.
            double d = Convert.ToDouble(strNumber, new System.Globalization.CultureInfo("ru-RU"));
            return d;
        }
    }
}
