/*
 * Handlers on the main form for overlaying a second survey file, printing, help, grid toggling and
 * chart navigation. The compare handler reads a binary survey file of 70-byte records into the
 * C-suffixed arrays and smooths them. It then draws markers and a hidden route on the map and adds
 * series 5–7 to chGrafik next to the first survey's series 0–3. Range selection on the chart works
 * only while analizGraf is set: analizeAnable_Click sets it, chGrafik_MouseUp zooms to the chosen
 * span, and the scale menu items resize markers and reset the view. Mouse-wheel scrolling works
 * only after the mouse has moved over the chart, which sets focGrafik.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.IO;
using System.Net.Sockets;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Microsoft.Win32;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace WindowsFormsApplication1
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Needs a first survey already loaded, since Glub and H_Pole are read here. A cancelled
        /// file dialog leaves the current comparison untouched.
        /// </summary>
        private void ToolStripСompare_Click(object sender, System.EventArgs e)
        {
            // Z counts fully decoded records and is the write index into every C array.
            int Z = 0;
            // MinimizeBox is turned off while the build runs and is restored whenever the handler
            // ends.
            MinimizeBox = false;
            try
            {
                // Enlarges markers per point and falls back to setting the marker size on the
                // whole series if the per-point access throws.
                chGrafik.Series[5].Points[i].MarkerSize = 12;
                chGrafik.Series[6].Points[i].MarkerSize = 12;
                chGrafik.Series[7].Points[i].MarkerSize = 12;
            }
            catch
            {
                chGrafik.Series[5].MarkerSize = 12;
                chGrafik.Series[6].MarkerSize = 12;
                chGrafik.Series[7].MarkerSize = 12;
            }
            Compare = true;

            // Glub is null until a first survey has been read, so the user is told to load one
            // first.
            if (Glub == null)
            {
                MessageBox.Show("Не с чем сравнивать! Выполните 'Данные -> Работа с файлом' и повотрите попытку.", "Сравнение", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MinimizeBox = true;
                return;
            }

            frLoadFile.ShowDialog(this);

            string pashSave = frLoadFile.pashLoad;

            // An empty pashLoad means no file was chosen, and nothing is rebuilt.
            if (pashSave != "")
            {
            
            // Clears the highlight marker and removes its overlay, and removes the previous
            // comparison's overlays, one per point with the Id markers2, before rebuilding. Series
            // 5–7 are emptied and re-enabled so the new survey replaces the old one.
            if (markers2 != null)
                markers2.Markers.Clear();

            gMapControl1.Overlays.Remove(markers2);
            foreach (GMapOverlay old in gMapControl1.Overlays.Where(o => o.Id == "markers2").ToList())
                gMapControl1.Overlays.Remove(old);
            chGrafik.Series[5].Points.Clear();
            chGrafik.Series[6].Points.Clear();
            chGrafik.Series[7].Points.Clear();
            chGrafik.Series[5].Enabled = true;
            chGrafik.Series[6].Enabled = true;
            chGrafik.Series[7].Enabled = true;
            posClickOldC = 0; posClickC = 0;

            int t = 0, i = 0, u = 0, v = 0;

            byte [] buffer;
            using (FileStream fs = File.OpenRead(pashSave))
                {
                    buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, buffer.Length);

                    // Record count is the file length after a 17-byte header divided by 70, using
                    // integer division. A 157-byte file gives (157-17)/70 = 2 records, and a
                    // leftover partial record is not counted.
                    int recordCount = (buffer.Length - 17) / 70;
                    
                // Every C array is sized to the record count, so all of them share one index.
                latitudeC = new double[recordCount];
                latitudeC_sr = new double[recordCount];
                longitudeC = new double[recordCount];
                longitudeC_sr = new double[recordCount];
                E_PoleC = new double[recordCount];
                GlubC = new double[recordCount];
                TokC = new double[recordCount];
                H_PoleC = new double[recordCount];
                Glub_srC = new double[recordCount];
                Tok_srC = new double[recordCount];
                ChastotaC = new double[recordCount];
                PromC = new double[recordCount];
            }

            byte[] temp2;
            temp2 = new byte[70];//-----Массив от заголовка до заголовка
            // t starts at 16 and is incremented before each read, so the first byte copied is
            // index 17, right after the header. i is the position inside the current record.
            t = 16;
            i = -1;
            u = 0;
            v = 0;

            // Files shorter than the header and one 70-byte record are rejected before any
            // record is decoded.
            if (buffer.Length < 17 + 70)
            {
                MessageBox.Show("Файл пуст. Точек не обнаружено!", "Запись", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MinimizeBox = true;
                return;
            }
            // No new load or comparison starts while this one is plotted.
            ToolStripLoadF.Enabled = false;
            ToolStripСompare.Enabled = false;


            while (t < buffer.Length-1)
            {
                t++;
                i++;

                temp2[i] = buffer[t];
                // Once 70 bytes are collected, the record is decoded from fixed offsets: 6–9 and
                // 10–13 for the two coordinates, 14–15 for E_PoleC, 16–19 for GlubC, 20–23 for
                // TokC, 33–34 for H_PoleC, 26 for the Chastota code and 28 for the PromC flag.
                // Trailing bytes that never complete a record are ignored.
                if (i == 69)
                {

                    u = 0;
                    v = 0;
                    u = Combine(temp2[6], temp2[7]);
                    v = Combine(temp2[8], temp2[9]);
                    latitudeC[Z] = CombineDouble(u, v);

                    u = 0;
                    v = 0;

                    u = Combine(temp2[10], temp2[11]);
                    v = Combine(temp2[12], temp2[13]);
                    longitudeC[Z] = CombineDouble(u, v);

                    u = 0;
                    v = 0;

                    u = Combine(temp2[14], temp2[15]);
                    E_PoleC[Z] = u;

                    u = 0;
                    v = 0;

                    u = Combine(temp2[16], temp2[17]);
                    v = Combine(temp2[18], temp2[19]);
                    // GlubC and TokC are rounded to two decimals as they are stored.
                    GlubC[Z] = Math.Round(CombineTokGlub(u, v), 2);

                    u = 0;
                    v = 0;

                    u = Combine(temp2[20], temp2[21]);
                    v = Combine(temp2[22], temp2[23]);
                    TokC[Z] = Math.Round(CombineTokGlub(u, v), 2);

                    u = 0;
                    v = 0;

                    u = Combine(temp2[33], temp2[34]);
                    H_PoleC[Z] = u;

                    u = 0;
                    u = temp2[26];

                    // Only codes 0 to 3 are mapped. Any other value leaves ChastotaC at its
                    // default of 0.
                    switch (u)
                    {
                        case 0:
                            ChastotaC[Z] = 425;
                            break;

                        case 1:
                            ChastotaC[Z] = 1116;
                            break;

                        case 2:
                            ChastotaC[Z] = 8025;
                            break;

                        case 3:
                            ChastotaC[Z] = 33000;
                            break;
                    }

                    // PromC is 1 when bit 5 of byte 28 is set, otherwise 0.
                    if (GetBit(temp2[28], 5) == true) PromC[Z] = 1;
                    else
                        PromC[Z] = 0;

                    Z++;

                    // Resetting i to -1 and allocating a fresh temp2 starts the next record at
                    // offset 0.
                    i = -1;
                    temp2 = new byte[70];
                }
            }


            // The smoothed _sr arrays take raw values for the first ten points. From index 10 on,
            // each value is the mean of itself and the next nine points; GlubC and TokC means are
            // rounded to two decimals and coordinates are not rounded.
            for (int z = 0; z <= latitudeC.Length - 1; z++)
            {
                try
                {
                    if (z<10)
                    {
                        Glub_srC[z] = GlubC[z];
                        Tok_srC[z] = TokC[z];
                        longitudeC_sr[z] = longitudeC[z];
                        latitudeC_sr[z] = latitudeC[z];
                    }
                    else
                    {
                        // In the last nine positions z+9 runs past the array end, the exception is
                        // caught and the raw value is kept. With 25 points, z = 10..15 are
                        // averaged and z = 16..24 stay raw.
                        Glub_srC[z] = Math.Round((GlubC[z] + GlubC[z + 1] + GlubC[z + 2] + GlubC[z + 3] + GlubC[z + 4] + GlubC[z + 5] + GlubC[z + 6] + GlubC[z + 7] + GlubC[z + 8] + GlubC[z + 9]) / 10, 2);
                        Tok_srC[z] = Math.Round((TokC[z] + TokC[z + 1] + TokC[z + 2] + TokC[z + 3] + TokC[z + 4] + TokC[z + 5] + TokC[z + 6] + TokC[z + 7] + TokC[z + 8] + TokC[z + 9]) / 10, 2);
                        longitudeC_sr[z] = (longitudeC[z] + longitudeC[z + 1] + longitudeC[z + 2] + longitudeC[z + 3] + longitudeC[z + 4] + longitudeC[z + 5] + longitudeC[z + 6] + longitudeC[z + 7] + longitudeC[z + 8] + longitudeC[z + 9]) / 10;
                        latitudeC_sr[z] = (latitudeC[z] + latitudeC[z + 1] + latitudeC[z + 2] + latitudeC[z + 3] + latitudeC[z + 4] + latitudeC[z + 5] + latitudeC[z + 6] + latitudeC[z + 7] + latitudeC[z + 8] + latitudeC[z + 9]) / 10;
                    }
                }
                catch
                {
                    Glub_srC[z] = GlubC[z];
                    Tok_srC[z] = TokC[z];
                    longitudeC_sr[z] = longitudeC[z];
                    latitudeC_sr[z] = latitudeC[z];
                }
            }
            // Zoom and the cleared route list prepare the map for the comparison route.
            // markerindeks restarts at 1 for the marker Tag numbers.
            gMapControl1.Zoom = 17;
            pointsRout2.Clear();
            gMapControl1.Refresh();
            markerindeks = 1;
            //Выбор максимально длины графика
            double m, n;
            // The Y axis maximum is the larger of the two surveys' H_Pole peaks, so both field
            // curves fit on one scale.
            m = H_Pole.Max();
            n = H_PoleC.Max();
            if (m > n) chGrafik.ChartAreas[0].AxisY.Maximum = m; else chGrafik.ChartAreas[0].AxisY.Maximum = n;

            lbStatusAllDot.Text = "Точек всего: " + latitudeC.Length;

            // Points whose latitude is exactly 0 get no marker, route point or chart value. Chart
            // indexes can therefore fall behind z, and the status label still counts every record.
            for (int z = 0; z <= latitudeC.Length - 1; z++)
            {
                // DoEvents lets the form repaint during the loop so the map and the status labels
                // update point by point.
                Application.DoEvents();
                if (latitudeC[z] != 0)
                {
                    gMapControl1.Position = new GMap.NET.PointLatLng(latitudeC_sr[z], longitudeC_sr[z]);

                    pointsRout2.Add(new GMap.NET.PointLatLng(latitudeC_sr[z], longitudeC_sr[z]));

                    // Each plotted point creates its own overlay holding one marker, tagged with a
                    // running number starting at 1.
                    markersC = new GMapOverlay("markers2");
                    markerC = new GMarkerGoogle(new GMap.NET.PointLatLng(latitudeC_sr[z], longitudeC_sr[z]), new Bitmap(greenMarkerFile));
                    markerC.Tag = markerindeks;

                    markerindeks++;

                    gMapControl1.Overlays.Add(markersC);
                    markersC.Markers.Add(markerC);



                    // The chart type follows the first survey's latitude length: fewer than three
                    // points draws plain points, otherwise splines.
                    if (latitude.Length - 1 < 2)
                    {
                        chGrafik.Series[5].ChartType = SeriesChartType.Point;
                        chGrafik.Series[6].ChartType = SeriesChartType.Point;
                        chGrafik.Series[7].ChartType = SeriesChartType.Point;
                    }
                    else
                    {
                        chGrafik.Series[5].ChartType = SeriesChartType.Spline;
                        chGrafik.Series[6].ChartType = SeriesChartType.Spline;
                        chGrafik.Series[7].ChartType = SeriesChartType.Spline;
                    }

                    // Series 6 shows the smoothed Glub values multiplied by 10, series 7 the
                    // smoothed Tok and series 5 the raw H_PoleC.
                    chGrafik.Series[6].Points.AddY(Glub_srC[z] * 10);
                    chGrafik.Series[7].Points.AddY(Tok_srC[z]);
                    chGrafik.Series[5].Points.AddY(H_PoleC[z]);
                    // The view moves to z-3 and is zoomed to 15 points on each side, so it follows
                    // the newest point. At z = 40 the view spans 22..52.
                    chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = z - 3;
                    chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 15, chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 15);


                }
                lbStatusNowDot.Text = "Точек построено: " + (z + 1);
            }

            // The comparison route is built from the smoothed coordinates, drawn light green and 4
            // wide, and starts hidden inside the markers overlay, in place of the previous one.
            if (route2 != null) markers.Routes.Remove(route2);
            route2 = new GMapRoute(pointsRout2, "Rout2");
            route2.Stroke = new Pen(Color.LightGreen, 4);
            route2.IsVisible = false;

            markers.Routes.Add(route2);

                SaveControl(pashSave);
                MessageBox.Show("Построение закончено! Точек - " + latitudeC.Length.ToString(), "Чтение", MessageBoxButtons.OK, MessageBoxIcon.Information);

                ToolStripLoadF.Enabled = true;
                ToolStripСompare.Enabled = true;
            }
            MinimizeBox = true;
        }

        /// <summary>
        /// Wheel scrolling applies only after the mouse has moved over the chart. Wheel-up moves
        /// the view 5 points forward while Position+5 stays within the series 0 point count minus
        /// 29, otherwise it jumps to count minus 18. With 100 points, position 60 becomes 65, and
        /// position 70 jumps to 82.
        /// </summary>
        private void this_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (focGrafik == true)
            {

                // Wheel-down steps back 5 points. If that would drop below 0, the position is set
                // to 1 instead.
                if (e.Delta > 0)
                {
                    if (chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 5 <= chGrafik.Series[0].Points.Count - 29)
                        chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 5;
                    else
                        chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = chGrafik.Series[0].Points.Count - 18;

                }
                else
                if (chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 5 >= 0)
                    chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 5;
                else
                    chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = 1;






            }

        }

        /// <summary>
        /// On resize, the handlers of whichever of mapBesideChartToolStripMenuItem and
        /// mapOverChartToolStripMenuItem are checked are run again.
        /// </summary>
        private void frmMain_SizeChanged(object sender, EventArgs e)
        {
            if (mapBesideChartToolStripMenuItem.Checked == true)
                mapBesideChartToolStripMenuItem_Click(sender, e);
            if (mapOverChartToolStripMenuItem.Checked == true)
                mapOverChartToolStripMenuItem_Click(sender, e);
        }

        private void помощьToolStripMenuItem_Click(object sender, EventArgs e)
        {

            try
            {
                // The help file is opened by a relative name, so it is looked up from the
                // process's current directory. Any failure is ignored without a message.
                System.Diagnostics.Process.Start("Help Progress Map.chm");

            }
            catch
            {

            }

        }

        /// <summary>
        /// pd is the document the print dialog sends. After a confirmed print, both the dialog and
        /// pd are disposed.
        /// </summary>
        private void печатьToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            printDialog1.PrinterSettings = printDialog1.PrinterSettings;
            printDialog1.Document = pd;

            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                pd.Print();
                printDialog1.Dispose();
                pd.Dispose();
            }

        }

        private void PD_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                // Each page is produced by saving the form to print.jpg and loading that file back
                // as the page image.
                SaveControlPrint("print.jpg");

                Bitmap bmp = new Bitmap("print.jpg");

                float PrintWidth;
                float PrintHeight;
                // Pixels times 100 divided by DPI gives the size in hundredths of an inch, the
                // unit of MarginBounds. A 1920-pixel width at 96 DPI gives 2000, which is 20
                // inches.
                PrintWidth = ((bmp.Width * 100) / bmp.HorizontalResolution);
                PrintHeight = ((bmp.Height * 100) / bmp.VerticalResolution);
                float WidthRatio = PrintWidth / e.MarginBounds.Width;
                float HeightRatio = PrintHeight / e.MarginBounds.Height;
                if (WidthRatio > 1 | HeightRatio > 1)
                {
                    if (WidthRatio > HeightRatio)
                    {
                        PrintWidth = PrintWidth / WidthRatio;
                        PrintHeight = PrintHeight / WidthRatio;
                    }
                    else
                    {
                        PrintWidth = PrintWidth / HeightRatio;
                        PrintHeight = PrintHeight / HeightRatio;
                    }
                }
                // The image is drawn from the margins' corner at the fitted size, so it keeps its
                // aspect ratio.
                e.Graphics.DrawImage(bmp, e.MarginBounds.Left, e.MarginBounds.Top, PrintWidth, PrintHeight);

                // Disposing the bitmap releases print.jpg so the next page can write it again. Any
                // failure in this block shows a message, and the page is sent without the image.
                bmp.Dispose();
            }
            catch
            {
                MessageBox.Show("Ошибка присоздании файла для печати. Печать не коректна!", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Setting focGrafik here is what enables wheel scrolling in this_MouseWheel.
        /// </summary>
        private void chGrafik_MouseEnter(object sender, EventArgs e)
        {
            focGrafik = true;
        }

        /// <summary>
        /// Returns bit num of val, counted from the least significant bit; num outside 0..7 throws.
        /// For val 32 and num 5, 32 &gt;&gt; 5 = 1, so the result is true.
        /// </summary>
        public static bool GetBit(byte val, int num)
        {
            if (num > 7 || num < 0)
            {
                throw new ArgumentException();
            }

            var shifted = (val >> num) & 1;

            return shifted > 0;

        }

        /// <summary>
        /// Page settings are stored on pd, the same document that printing uses.
        /// </summary>
        private void настройкаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            pageSetupDialog1.Document = pd;
            pageSetupDialog1.ShowDialog();
        }


        /// <summary>
        /// Removes every map overlay whose Id is "Erorr" or "markersC1" and keeps all others.
        /// </summary>
        private void Menudel_Click(object sender, EventArgs e)
        {
            int o = 0;
            o = gMapControl1.Overlays.Count;
            if (o != 0)
            {
                for (int i1 = 0; i1 <= o - 1; i1++)
                {

                    if (gMapControl1.Overlays[i1].Id == "Erorr" || gMapControl1.Overlays[i1].Id == "markersC1")
                    {
                        gMapControl1.Overlays.RemoveAt(i1);
                        // After RemoveAt, the later overlays shift down by one. Lowering both the
                        // count and the index makes the loop check the overlay that moved into the
                        // freed slot.
                        o = o - 1;
                        i1 = i1 - 1;
                        gMapControl1.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The release point's Y position is converted to a chart value and rounded. Zooming
        /// happens only when that value is above 0 and the range-selection mode is on.
        /// </summary>
        private void chGrafik_MouseUp(object sender, MouseEventArgs e)
        {
            double V = 0;
            double Z1 = 0;
            double Z3 = 0;

            V = chGrafik.ChartAreas[0].AxisY.PixelPositionToValue(e.Y);

            Z1 = Math.Round(V);

            if (Z1 > 0)
            {

                if (analizGraf == true)
                {
                    // EndP is the rounded X value under the cursor and is paired with StartP to
                    // form the selected range. When both are equal, nothing changes.
                    EndP = Math.Round(chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
                    if (StartP != EndP)
                    {
                    Z3 = EndP - StartP;
                    // A right-to-left drag is swapped so that StartP is always the lower bound.
                    // StartP 120 and EndP 80 become 80 to 120, a span of 40.
                    if (EndP < StartP)
                    {
                        double b1, b2;
                        b1 = StartP;
                        b2 = EndP;
                        StartP = b2;
                        EndP = b1;
                        Z3 = EndP - StartP;
                    }

                    try
                    {
                        for (int z = 0; z < latitude.Count() - 1; z++)
                        {
                            // Spans under 50 points get large markers (12), wider spans small ones
                            // (3), on series 0–3 for every index except the last.
                            if (Z3 < 50)
                            {
                                chGrafik.Series[0].Points[z].MarkerSize = 12;
                                chGrafik.Series[1].Points[z].MarkerSize = 12;
                                chGrafik.Series[2].Points[z].MarkerSize = 12;
                                chGrafik.Series[3].Points[z].MarkerSize = 12;
                            }
                            else
                            {
                                chGrafik.Series[0].Points[z].MarkerSize = 3;
                                chGrafik.Series[1].Points[z].MarkerSize = 3;
                                chGrafik.Series[2].Points[z].MarkerSize = 3;
                                chGrafik.Series[3].Points[z].MarkerSize = 3;
                            }
                        }
                    }
                    catch
                    {
                        chGrafik.Series[0].MarkerSize = 12;
                        chGrafik.Series[1].MarkerSize = 12;
                        chGrafik.Series[2].MarkerSize = 12;
                        chGrafik.Series[3].MarkerSize = 12;
                    }
                    // The X view is zoomed to exactly the selected range.
                    chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(StartP, EndP);
                    }

                }
            }

        }

        /// <summary>
        /// Toggles range-selection mode.
        /// </summary>
        private void analizeAnable_Click(object sender, EventArgs e)
        {

            // Turning the mode off restores large markers, brings back the scrollbar and returns
            // to a 30-point view around the current position.
            if (analizeAnable.Checked == true)
            {
                analizeAnable.Checked = false;

                analizGraf = false; //Анализ отключен!

                if (latitude != null)
                    if (latitude.Count() != 0)
                    {
                        for (int z = 0; z < latitude.Count() - 1; z++)
                        {

                            chGrafik.Series[0].Points[z].MarkerSize = 12;
                            chGrafik.Series[1].Points[z].MarkerSize = 12;
                            chGrafik.Series[2].Points[z].MarkerSize = 12;
                            chGrafik.Series[3].Points[z].MarkerSize = 12;

                        }
                    }
                chGrafik.ChartAreas[0].AxisX.ScrollBar.Enabled = true;
                chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 15, chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 15);
            }
            else
            {
                // Turning the mode on hides the scrollbar, so zooming is done by dragging a range
                // on the chart.
                analizeAnable.Checked = true;
                analizGraf = true;
                chGrafik.ChartAreas[0].AxisX.ScrollBar.Enabled = false;
            }

        }

        /// <summary>
        /// Only in range-selection mode: shrinks markers on series 0, 1 and 3 and shows every point
        /// from 0 to the last index. If the per-point update throws, series-wide marker size 12 is
        /// set instead.
        /// </summary>
        private void максимальныйМасштабToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (analizGraf == true)
                try
                {
                    if (latitude != null)
                        if (latitude.Count() != 0)
                        {
                            for (int z = 0; z < latitude.Count() - 1; z++)
                            {
                                chGrafik.Series[0].Points[z].MarkerSize = 3;
                                chGrafik.Series[1].Points[z].MarkerSize = 3;
                                chGrafik.Series[3].Points[z].MarkerSize = 3;
                            }
                            chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(0, latitude.Count() - 1);
                        }
                }
                catch
                {
                    chGrafik.Series[0].MarkerSize = 12;
                    chGrafik.Series[1].MarkerSize = 12;
                    chGrafik.Series[2].MarkerSize = 12;
                    chGrafik.Series[3].MarkerSize = 12;
                }
        }

        /// <summary>
        /// Only in range-selection mode: restores marker size 12 on series 0, 1 and 3 and zooms to
        /// 15 points on each side of the current position. Position 40 gives a view of 25..55.
        /// </summary>
        private void масштабПоУмолчаниюToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (analizGraf == true)
            {
                if (latitude != null)
                    if (latitude.Count() != 0)
                    {
                        for (int z = 0; z < latitude.Count() - 1; z++)
                        {
                            chGrafik.Series[0].Points[z].MarkerSize = 12;
                            chGrafik.Series[1].Points[z].MarkerSize = 12;
                            chGrafik.Series[3].Points[z].MarkerSize = 12;
                        }
                    }
                chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 15, chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 15);
            }
        }


        private void maxToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the Y minor and major grids and the X major grid together. The checked state of
        /// the menu item tracks whether the grids are shown.
        /// </summary>
        private void grSetkaMenuItem_Click(object sender, EventArgs e)
        {
            if (grSetkaMenuItem.Checked == true)
            {
                chGrafik.ChartAreas[0].AxisY.MinorGrid.Enabled = false;
                // The minor grid interval is set to 1 in both branches, so it is ready whenever
                // the grid is turned back on.
                chGrafik.ChartAreas[0].AxisY.MinorGrid.Interval = 1;
                chGrafik.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
                chGrafik.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
                grSetkaMenuItem.Checked = false;
            }
            else
            {
                chGrafik.ChartAreas[0].AxisY.MinorGrid.Enabled = true;
                chGrafik.ChartAreas[0].AxisY.MinorGrid.Interval = 1;
                chGrafik.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
                chGrafik.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
                grSetkaMenuItem.Checked = true;
            }
        }

    }
}
