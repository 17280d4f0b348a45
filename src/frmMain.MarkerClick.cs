/*
 * Handles clicks on route markers and shows the chosen point on both the chart and the map,
 * switches the map to OpenStreetMap, toggles the chart legend and computes distances between
 * coordinates. A marker click works out which route it belongs to from the overlay id and reads
 * the 1-based point number from the marker Tag. It then builds the chart title from the parallel
 * per-point arrays and enlarges the matching chart points. It also redraws a single highlight
 * marker on the map. The fields posClickOld and posClickOldC hold the zero-based index of the last
 * enlarged point on each route, so the next click can shrink it back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using GMap.NET.MapProviders;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;

namespace WindowsFormsApplication1
{
    public partial class frmMain : Form
    {
        private void gMapControl1_OnMarkerClick_1(GMapMarker item, MouseEventArgs e)
        {
            // id stays 0 for any overlay not listed below, so neither branch runs and only the
            // title is reset. Both "markers1" and "markersC1" map to route 1, and both "markers2"
            // and "markersC2" map to the compared route.
            int id = 0; 
            switch (item.Overlay.Id)
            {
                case "markers1":
                    id = 1;
                    posClickM1 = Convert.ToDouble(item.Tag);
                    break;
                case "markersC1":
                    id = 1;
                    posClickM1 = Convert.ToDouble(item.Tag);
                    break;
                case "markers2":
                    id = 2;
                    posClickM2 = Convert.ToDouble(item.Tag);
                    break;
                case "markersC2":
                    id = 2;
                    posClickM2 = Convert.ToDouble(item.Tag);
                    break;
            }
            try
            {
                // The title is rebuilt from scratch on every click, so text left over from a
                // previous point never accumulates, and the previous point's warning goes.
                chGrafik.Titles[0].Text = "Открыт файл " + openfilename;
                chGrafik.Titles[1].Text = "";
                #region Метки на маршруте
                if (id == 1)
                {
                    #region Граффик
                    if (Glub != null)
                    {
                        // The point number is 1-based, so valid values run from 1 to Glub.Length,
                        // and every array index below subtracts 1. For example, point 3 reads
                        // element 2.
                        if (posClickM1 <= Glub.Length & posClickM1 > 0)
                        {
                            // Number and coordinates are added only when at least one data view is
                            // checked on the toolbar.
                            if (ToolStripEpole.Checked == true | ToolStripHpole.Checked == true | ToolStripGlub.Checked == true | ToolStripTok.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТочка № " + posClickM1.ToString();
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nШирота " + latitude_sr[Convert.ToInt32(posClickM1) - 1];
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nДолгота " + longitude_sr[Convert.ToInt32(posClickM1) - 1];
                            }                    
                            if (ToolStripHpole.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nH поле " + H_Pole[Convert.ToInt32(posClickM1) - 1];
                            }                            
                            if (ToolStripGlub.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nГлубина " + Glub_sr[Convert.ToInt32(posClickM1) - 1] + " м";
                            }
                            if (ToolStripTok.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТок " + Tok_sr[Convert.ToInt32(posClickM1) - 1] + " мА";
                            } 
                            // With every view unchecked there is nothing to show, so the title
                            // drops back to the file name and the chart area is hidden.
                            if (ToolStripEpole.Checked == false & ToolStripHpole.Checked == false & ToolStripGlub.Checked == false & ToolStripTok.Checked == false)
                            {
                                chGrafik.Titles[0].Text = "Открыт файл " + openfilename;
                                chGrafik.ChartAreas[0].Visible = false;
                            }
                            #endregion
                            #region задание маркера А
                            if (posClick <= chGrafik.Series[0].Points.Count)
                            {
                                // Shrinks the point enlarged by the previous click back to the
                                // normal size of 12 in the three route-1 series (0, 1 and 3).
                                chGrafik.Series[0].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                chGrafik.Series[1].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                chGrafik.Series[3].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                            }
                            // Also shrinks the last highlighted point of the compared route
                            // (series 5–7), so that only one point is enlarged across both routes.
                            if (chGrafik.Series[5].Points.Count != 0 & posClickOldC <= chGrafik.Series[5].Points.Count)
                            {
                                chGrafik.Series[5].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                chGrafik.Series[6].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                chGrafik.Series[7].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                            }
                            // Stored zero-based so the next click can use it directly as a point
                            // index.
                            posClickOld = posClickM1 - 1;
                            if (posClickM1 <= chGrafik.Series[0].Points.Count)
                            {
                                // Enlarges the clicked point to 26 so it stands out on the chart.
                                chGrafik.Series[0].Points[Convert.ToInt32(posClickM1) - 1].MarkerSize = 26;
                                chGrafik.Series[1].Points[Convert.ToInt32(posClickM1) - 1].MarkerSize = 26;
                                chGrafik.Series[3].Points[Convert.ToInt32(posClickM1) - 1].MarkerSize = 26;
                            }
                           
                            #endregion
                            #region Задание маркера B 
                            //Очищение маркера
                            if (markers2 != null) markers2.Markers.Clear();
                            if (markersC != null) markersC.Markers.Clear();
                            //Создание маркера
                            if (markers2 != null) gMapControl1.Overlays.Remove(markers2);
                            // The highlight marker is placed at the clicked point's coordinates
                            // and gets no Tag. It is rebuilt in a new overlay each time, after the
                            // old overlay is cleared and removed, so only one highlight is shown.
                            marker2 = new GMarkerGoogle(new PointLatLng(latitude_sr[Convert.ToInt32(posClickM1 - 1)], longitude_sr[Convert.ToInt32(posClickM1 - 1)]), new Bitmap(redMarkerFile));
                            // This overlay id falls into the route-2 case of the switch, and the
                            // untagged marker converts to 0, so clicking the highlight itself
                            // changes nothing.
                            markers2 = new GMapOverlay("markersC2");
                            marker2.ToolTip = new GMapRoundedToolTip(marker2);
                            marker2.ToolTipText = "Точка: " + Convert.ToString(posClickM1);
                            gMapControl1.Overlays.Add(markers2);
                            markers2.Markers.Add(marker2);
                            #endregion
                            //Автовыделение точки
                            // Scrolls the chart so the point sits nine positions in from the left
                            // edge. For example, point 15 sets the view to 6, and any point below
                            // 9 pins it to 0.
                            if (posClickM1 >= 9) chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = posClickM1 - 9;
                            else chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = 0;                           
                        }
                    }
                }
                // The second route is handled only while comparison mode is on.
                if (id == 2 & Compare == true)
                {
                    if (GlubC != null)
                    {
                        if (posClickM2 <= GlubC.Length & posClickM2 > 0)
                        {
                            #region Граффик
                            if (ToolStripEpole.Checked == true | ToolStripHpole.Checked == true | ToolStripGlub.Checked == true | ToolStripTok.Checked == true)
                            {
                                // Unlike route 1, the title starts with the point number and does
                                // not repeat the file name.
                                chGrafik.Titles[0].Text = "Точка № " + posClickM2.ToString();
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nШирота " + latitudeC_sr[Convert.ToInt32(posClickM2) - 1];
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nДолгота " + longitudeC_sr[Convert.ToInt32(posClickM2) - 1];
                            }
                            if (ToolStripEpole.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nE поле " + E_PoleC[Convert.ToInt32(posClickM2) - 1];
                            }
                            if (ToolStripHpole.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nH поле " + H_PoleC[Convert.ToInt32(posClickM2) - 1];
                            }                            
                            if (ToolStripGlub.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nГлубина " + Glub_srC[Convert.ToInt32(posClickM2) - 1] + " м";
                            }
                            if (ToolStripTok.Checked == true)
                            {
                                chGrafik.Titles[0].Text = chGrafik.Titles[0].Text + "\nТок " + Tok_srC[Convert.ToInt32(posClickM2) - 1] + " мА";
                            }
                            if (ToolStripEpole.Checked == false & ToolStripHpole.Checked == false & ToolStripGlub.Checked == false & ToolStripTok.Checked == false)
                            {
                                chGrafik.Titles[0].Text = " ";
                                chGrafik.ChartAreas[0].Visible = false;
                            }                           
                            #endregion
                            #region задание маркера A
                            //Снятие выделения точки
                            if (posClickM2 <= chGrafik.Series[5].Points.Count)
                            {
                                // Restores both routes' previously enlarged points to size 12
                                // before the new one is marked.
                                chGrafik.Series[5].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                chGrafik.Series[6].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                                chGrafik.Series[7].Points[Convert.ToInt32(posClickOldC)].MarkerSize = 12;
                            }
                            if (posClickM2 <= chGrafik.Series[0].Points.Count)
                            {
                                chGrafik.Series[0].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                chGrafik.Series[1].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                                chGrafik.Series[3].Points[Convert.ToInt32(posClickOld)].MarkerSize = 12;
                            }
                            // As on route 1, the index is kept zero-based for the next click.
                            posClickOldC = posClickM2 - 1;
                            //Выделение точки
                            if (posClickM2 <= chGrafik.Series[5].Points.Count)
                            {
                                chGrafik.Series[5].Points[Convert.ToInt32(posClickM2) - 1].MarkerSize = 26;
                                chGrafik.Series[6].Points[Convert.ToInt32(posClickM2) - 1].MarkerSize = 26;
                                chGrafik.Series[7].Points[Convert.ToInt32(posClickM2) - 1].MarkerSize = 26;
                                // A PromC value of 1 flags the point, and the second chart title
                                // then shows a warning about the data.
                                if(PromC[Convert.ToInt32(posClickM2) - 1] == 1)
                                {
                                    chGrafik.Titles[1].Text  = "ВНИМАНИЕ! Не достоверные данные. Работа с пром частотами.";
                                }
                            }
                            #endregion
                            //Автовыделение точки
                            chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = posClickM2;
                            #region Задание маркера B 
                            //Очищение маркера
                            if (markersC != null) markersC.Markers.Clear();
                            if (markers2 != null) markers2.Markers.Clear();
                            //Создание маркера
                            if (markersC != null) gMapControl1.Overlays.Remove(markersC);
                            markerC = new GMarkerGoogle(new PointLatLng(latitudeC_sr[Convert.ToInt32(posClickM2 - 1)], longitudeC_sr[Convert.ToInt32(posClickM2 - 1)]), new Bitmap(redMarkerFile));
                            markersC = new GMapOverlay("markersС2");
                            markerC.ToolTip = new GMapRoundedToolTip(markerC);
                            markerC.ToolTipText = "Точка: " + Convert.ToString(posClickM2);
                            gMapControl1.Overlays.Add(markersC);
                            markersC.Markers.Add(markerC);
                            #endregion
                            //Автовыделение точки
                            // Same nine-position offset as route 1. This overrides the position
                            // set just above.
                            if (posClickM2 >= 9) chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = posClickM2 - 9;
                            else chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = 0;
                        }
                    }
                }
                #endregion
            }
            catch { MessageBox.Show("Ошибка отображения точки!"); }
        }
        #region функции
        private void openStreetMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only the OpenStreetMap item stays checked, so the menu shows a single active map
            // source.
            googleMapToolStripMenuItem.Checked = false;
            yandexMapToolStripMenuItem.Checked = false;
            openStreetMapToolStripMenuItem.Checked = true;
            googleSatelliteToolStripMenuItem.Checked = false;
            googleHybridToolStripMenuItem.Checked = false;
            yandexHybridToolStripMenuItem.Checked = false;
            gMapControl1.MinZoom = 1;
            gMapControl1.MaxZoom = 22;
            gMapControl1.CanDragMap = true;
            gMapControl1.DragButton = System.Windows.Forms.MouseButtons.Left;
            // The map is shown in grayscale with markers enabled and can be dragged with the left
            // mouse button.
            gMapControl1.GrayScaleMode = true;
            gMapControl1.MarkersEnabled = true;
            gMapControl1.NegativeMode = false;
            gMapControl1.MapProvider = OpenStreetMapProvider.Instance;
            // ServerAndCache fetches tiles from the server and keeps them in the local cache.
            GMap.NET.GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
            // Tile requests go through the system proxy using the current user's default
            // credentials.
            GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }
        private void chGrafik_MouseLeave(object sender, EventArgs e)
        {
            // Clears focGrafik once the pointer leaves the chart.
            focGrafik = false;
        }
        /// <summary>
        /// функция для определения расстояния между точками
        /// </summary>
        /// <param name="lat1">координаты начальной точки Latitude </param>
        /// <param name="lng1">координаты начальной точки Longitude</param>
        /// <param name="lat2">координаты конечной точки Latitude</param>
        /// <param name="lng2">координаты конечной точки Longitude</param>
        /// <returns>расстояние в метрах</returns>
        double Dlinna(double lat1, double lng1, double lat2, double lng2)
        {
            // delta_long is the longitude difference in radians, and the sines and cosines are
            // taken of the latitudes.
            double long_a = lng1 * (Math.PI / 180);
            double long_b = lng2 * (Math.PI / 180);
            double cos_a = Math.Cos(lat1 * (Math.PI / 180));
            double cos_b = Math.Cos(lat2 * (Math.PI / 180));
            double sin_a = Math.Sin(lat1 * (Math.PI / 180));
            double sin_b = Math.Sin(lat2 * (Math.PI / 180));
            double delta_long = long_b - long_a;
            double cos_delta_long = Math.Cos(delta_long);
            double sin_delta_long = Math.Sin(delta_long);
            // The spherical great-circle distance in atan2 form. It stays accurate for both very
            // close and nearly opposite points.
            double y = Math.Sqrt(Math.Pow(cos_b * sin_delta_long, 2) + Math.Pow(cos_a * sin_b - sin_a * cos_b * cos_delta_long, 2));
            double x = sin_a * sin_b + cos_a * cos_b * cos_delta_long;
            // The central angle in radians, multiplied by an earth radius of 6372795 m and rounded
            // to centimetres. For example, (0,0) to (0,1) gives an angle of 0.0174533 rad, or
            // about 111226.24 m.
            double ad = Math.Atan2(y, x);
            return Math.Round(ad*6372795,2);
        }
        #endregion
        private void выходToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the main form ends the application's message loop.
            Close();
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            // Redraws the chart whenever the form regains focus.
            chGrafik.Update();
            chGrafik.Refresh();
        }
        private void ToolStripLegenda_Click(object sender, EventArgs e)
        {
            // The menu item's check mark records the legend state, so each click flips it.
            if (ToolStripLegenda.Checked == true)
            {
                ToolStripLegenda.Checked = false;
                // Hiding removes series 0–3 from the legend, plus series 4–7 when a second route
                // is compared.
                chGrafik.Series[0].IsVisibleInLegend = false;
                chGrafik.Series[1].IsVisibleInLegend = false;
                chGrafik.Series[2].IsVisibleInLegend = false;
                chGrafik.Series[3].IsVisibleInLegend = false;
                if (Compare == true)
                {
                    chGrafik.Series[4].IsVisibleInLegend = false;
                    chGrafik.Series[5].IsVisibleInLegend = false;
                    chGrafik.Series[6].IsVisibleInLegend = false;
                    chGrafik.Series[7].IsVisibleInLegend = false;
                }
            }
            else
            {
                ToolStripLegenda.Checked = true;
                // Showing restores only series 0, 1 and 3 (and 5, 6 and 7 in comparison mode), so
                // series 2 and 4 stay out of the legend.
                chGrafik.Series[0].IsVisibleInLegend = true;
                chGrafik.Series[1].IsVisibleInLegend = true;
                chGrafik.Series[3].IsVisibleInLegend = true;
                if (Compare == true)
                {                   
                    chGrafik.Series[5].IsVisibleInLegend = true;
                    chGrafik.Series[6].IsVisibleInLegend = true;
                    chGrafik.Series[7].IsVisibleInLegend = true;
                }
                
            }
        }
    }
}
