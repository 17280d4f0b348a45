/*
 * Downloads logged track files from a connected device and loads a saved track file for display on
 * the map and the charts. The download handler sends FILE,n for each file over the stream taken
 * from _cli and collects 65-byte packets in the shared packets list until a short packet arrives.
 * It then writes their payload under Trases\SNumber. The load handler reads a .TSR file, skips its
 * 17-byte header, and decodes 70-byte records into the coordinate, depth, current and field
 * arrays. It then smooths them, adds a marker per point and a hidden route to the map, and plots
 * depth, current and field on chGrafik. The other handlers switch map providers, panel layouts and
 * chart series, and they act on the same gMapControl1 and chGrafik that loading fills.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using GMap.NET.ObjectModel;
namespace WindowsFormsApplication1
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Turns the current chart on or off by flipping the menu check. Series 1 and its companion
        /// series 7 are shown or hidden together. When turning it on, series 7 is drawn but kept
        /// out of the legend, and the chart area is made visible and repainted after MaxChart.
        /// </summary>
        private void ToolStripTok_Click(object sender, EventArgs e)
        {
            if (ToolStripTok.Checked == true)
            {
                ToolStripTok.Checked = false;
                this.chGrafik.Series[1].IsVisibleInLegend = false;
                this.chGrafik.Series[1].Enabled = false;
                this.chGrafik.Series[7].IsVisibleInLegend = false;
                this.chGrafik.Series[7].Enabled = false;
                MaxChart();
            }
            else
            {
                ToolStripTok.Checked = true;
                this.chGrafik.Series[1].IsVisibleInLegend = true;
                this.chGrafik.Series[1].Enabled = true;
                this.chGrafik.Series[7].Enabled = true;
                this.chGrafik.Series[7].IsVisibleInLegend = false;
                MaxChart();
                this.chGrafik.ChartAreas[0].Visible = true;
                this.chGrafik.Refresh();
            }
        }

        /// <summary>
        /// Does the same as the current toggle, but for depth, which is series 0 with its companion
        /// series 6.
        /// </summary>
        private void ToolStripGlub_Click(object sender, EventArgs e)
        {
            if (ToolStripGlub.Checked == true)
            {
                ToolStripGlub.Checked = false;
                this.chGrafik.Series[0].IsVisibleInLegend = false;
                this.chGrafik.Series[0].Enabled = false;
                this.chGrafik.Series[6].IsVisibleInLegend = false;
                this.chGrafik.Series[6].Enabled = false;
                MaxChart();
            }
            else
            {
                ToolStripGlub.Checked = true;
                this.chGrafik.Series[0].IsVisibleInLegend = true;
                this.chGrafik.Series[0].Enabled = true;
                this.chGrafik.Series[6].Enabled = true;
                this.chGrafik.Series[6].IsVisibleInLegend = false;
                MaxChart();
                this.chGrafik.ChartAreas[0].Visible = true;
                this.chGrafik.Refresh();
            }
        }
       
        /// <summary>
        /// The six map menu items work as a radio group: each handler checks its own item and
        /// clears the other five. Every provider gets the same drag, grayscale, marker, polygon and
        /// route settings.
        /// </summary>
        private void googleMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.googleMapToolStripMenuItem.Checked = true;
            this.yandexMapToolStripMenuItem.Checked = false;
            this.openStreetMapToolStripMenuItem.Checked = false;
            this.googleSatelliteToolStripMenuItem.Checked = false;
            this.googleHybridToolStripMenuItem.Checked = false;
            this.yandexHybridToolStripMenuItem.Checked = false;
      

            this.gMapControl1.CanDragMap = true;
            this.gMapControl1.DragButton = MouseButtons.Left;
            this.gMapControl1.GrayScaleMode = true;
            this.gMapControl1.MarkersEnabled = true;
            this.gMapControl1.PolygonsEnabled = true;
            this.gMapControl1.RoutesEnabled = true;
            this.gMapControl1.NegativeMode = false;
            this.gMapControl1.MinZoom = 1;
            this.gMapControl1.MaxZoom = 21;
          
            // WebProxy is static on GMapProvider, so the system proxy and the logged-on user's
            // credentials apply to every provider. ServerOnly makes tiles come from the server
            // instead of the local cache.
            GMap.NET.MapProviders.GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMap.NET.MapProviders.GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
            this.gMapControl1.MapProvider = GMapProviders.GoogleMap;
            GMaps.Instance.Mode = AccessMode.ServerOnly;
        }

        /// <summary>
        /// Switches to the Yandex provider with the shared map settings.
        /// </summary>
        private void yandexMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.googleMapToolStripMenuItem.Checked = false;
            this.yandexMapToolStripMenuItem.Checked = true;
            this.openStreetMapToolStripMenuItem.Checked = false;
            this.googleSatelliteToolStripMenuItem.Checked = false;
            this.googleHybridToolStripMenuItem.Checked = false;
            this.yandexHybridToolStripMenuItem.Checked = false;
            this.gMapControl1.MinZoom = 1;
            this.gMapControl1.MaxZoom = 17;
            this.gMapControl1.CanDragMap = true;
            this.gMapControl1.DragButton = MouseButtons.Left;
            this.gMapControl1.GrayScaleMode = true;
            this.gMapControl1.MarkersEnabled = true;
            this.gMapControl1.PolygonsEnabled = true;
            this.gMapControl1.RoutesEnabled = true;
            this.gMapControl1.NegativeMode = false;
            this.gMapControl1.MaxZoom = 17;
     
            this.gMapControl1.MapProvider = YandexMapProvider.Instance;
            GMap.NET.GMaps.Instance.Mode = AccessMode.ServerOnly;
            GMap.NET.MapProviders.GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMap.NET.MapProviders.GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;

        }
        /// <summary>
        /// Differs from the Google handler only in using the satellite provider, with the proxy set
        /// after the provider.
        /// </summary>
        private void googleSatelliteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.googleMapToolStripMenuItem.Checked = false;
            this.yandexMapToolStripMenuItem.Checked = false;
            this.openStreetMapToolStripMenuItem.Checked = false;
            this.googleSatelliteToolStripMenuItem.Checked = true;
            this.googleHybridToolStripMenuItem.Checked = false;
            this.yandexHybridToolStripMenuItem.Checked = false;
            this.gMapControl1.MinZoom = 1;
            this.gMapControl1.MaxZoom = 21;
            this.gMapControl1.CanDragMap = true;
            this.gMapControl1.DragButton = MouseButtons.Left;
            this.gMapControl1.GrayScaleMode = true;
            this.gMapControl1.MarkersEnabled = true;
            this.gMapControl1.PolygonsEnabled = true;
            this.gMapControl1.RoutesEnabled = true;
            this.gMapControl1.NegativeMode = false;

            this.gMapControl1.MapProvider = GoogleSatelliteMapProvider.Instance;
            GMap.NET.GMaps.Instance.Mode = AccessMode.ServerOnly;
            GMap.NET.MapProviders.GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMap.NET.MapProviders.GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// Centres the map on the clicked marker and writes its raw latitude and longitude into the
        /// two status labels. That replaces their point-count text until the next load.
        /// </summary>
        private void gMapControl1_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {            
            double lat = 0;
            double lng = 0;
            
            lat = item.Position.Lat;
            lng = item.Position.Lng;

            this.gMapControl1.Position = new GMap.NET.PointLatLng(lat, lng);
            this.lbStatusAllDot.Text = lat.ToString();
            this.lbStatusNowDot.Text = lng.ToString();   
        }

        private void gMapControl1_OnMarkerLeave(GMapMarker item)
        {
      
        }

        /// <summary>
        /// The four layout items are also a radio group. This one shows panel1 alone, filling the
        /// form.
        /// </summary>
        private void mapOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mapOnlyToolStripMenuItem.Checked = true;
            this.chartOnlyToolStripMenuItem.Checked = false;
            this.mapBesideChartToolStripMenuItem.Checked = false;
            this.mapOverChartToolStripMenuItem.Checked = false;
            this.Refresh();
            this.panel1.Visible = true;
            this.panel2.Visible = false;
            this.panel1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Shows panel2 alone, filling the form.
        /// </summary>
        private void chartOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mapOnlyToolStripMenuItem.Checked = false;
            this.chartOnlyToolStripMenuItem.Checked = true;
            this.mapBesideChartToolStripMenuItem.Checked = false;
            this.mapOverChartToolStripMenuItem.Checked = false;
            this.Refresh();
            this.panel1.Visible = false;
            this.panel2.Visible = true;
            this.panel2.Dock = DockStyle.Fill;
            
        }

        /// <summary>
        /// Puts the panels side by side. Each width is set to half the form before docking, and
        /// Left and Right docking keep that width.
        /// </summary>
        private void mapBesideChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mapOnlyToolStripMenuItem.Checked = false;
            this.chartOnlyToolStripMenuItem.Checked = false;
            this.mapBesideChartToolStripMenuItem.Checked = true;
            this.mapOverChartToolStripMenuItem.Checked = false;
            this.Refresh();
            this.panel1.Visible = true;
            this.panel2.Visible = true;
            this.panel1.Width = this.Width / 2;
            this.panel2.Width = this.Width / 2;
            this.panel1.Dock = DockStyle.Left;
            this.panel2.Dock = DockStyle.Right;

        }

        /// <summary>
        /// Stacks the panels top and bottom, each set to half the form height before docking.
        /// </summary>
        private void mapOverChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mapOnlyToolStripMenuItem.Checked = false;
            this.chartOnlyToolStripMenuItem.Checked = false;
            this.mapBesideChartToolStripMenuItem.Checked = false;
            this.mapOverChartToolStripMenuItem.Checked = true;
            this.Refresh();
            this.panel1.Visible = true;
            this.panel2.Visible = true;
            this.panel1.Height = this.Height / 2;
            this.panel2.Height = this.Height / 2;
            this.panel1.Dock = DockStyle.Top;
            this.panel2.Dock = DockStyle.Bottom;
            
        }

        /// <summary>
        /// Downloads CountFile files one by one over the open connection and saves each under the
        /// device's folder.
        /// </summary>
        private void ReadToPCToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            string str = "FILE";
            string pash = Environment.CurrentDirectory;
            string fName;
            // Connect and _cli are set by the connect step. Without a connection, only a message
            // is shown.
            if (Connect == true)
            {
                NetworkStream stream = _cli.GetStream();
                // A reply that stops for 5 s, like a link that drops, ends the download below.
                stream.ReadTimeout = 5000;
                // Files go to Trases\<SNumber> under the current working directory, and the folder
                // is created on first use.
                DirectoryInfo dirInfo = new DirectoryInfo(pash + "\\Trases\\" + SNumber);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                toolProgressBar.Minimum = 0;
                // The bar runs from 0 to CountFile. It advances only when a file is saved, so
                // skipped files leave it short of the end.
                toolProgressBar.Maximum = Convert.ToInt32(CountFile);
                try
                {
                for (ushort i = 1; i <= Convert.ToInt32(CountFile); i++)
                {
                    Thread.Sleep(500);
                    str = "FILE";
                    // Files are numbered from 1, so the third request is the ASCII text FILE,3.
                    str = str + "," + i.ToString();
                    bufWriteCMD = Encoding.ASCII.GetBytes(str);
                    stream.Write(bufWriteCMD, 0, bufWriteCMD.Length);
                    // lastPacket is never changed inside this loop, so it ends only through the break
                    // on a short packet.
                    lastPacket = 0;
                    do
                    {
                        int j = 0;
                        // Each packet is 65 bytes: 64 payload bytes, then a count byte at index 64
                        // that tells how many payload bytes are valid.
                        byte[] buffer = new byte[65];
                        // Waits for each of the 65 bytes, at most ReadTimeout apiece; a closed
                        // link (-1) throws like a timeout.
                        do
                        {
                            int b = stream.ReadByte();
                            if (b < 0) throw new IOException();
                            buffer[j] = (byte)b;
                            j++;
                        } while (j != buffer.Length);
                        // A count below 64 marks the last packet. For example, a 150-byte file
                        // arrives as counts 64, 64, 22. A file whose size is a multiple of 64
                        // therefore needs one more packet with a smaller count, such as 0.
                        if (buffer[64] < 64)
                        {
                            packets.Add(buffer);
                            toolCountFilePak.Text = "Пакеты файла: " + packets.Count.ToString();
                            // DoEvents lets the packet counter repaint while the UI thread is busy
                            // reading.
                            Application.DoEvents();
                            break;
                        }
                        packets.Add(buffer);
                        toolCountFilePak.Text = "Пакеты файла: " + packets.Count.ToString();
                        Application.DoEvents();
                    } while (lastPacket != 1);
                    string S = "";
                    if (packets.Count != 0)
                    {
                        // Only the first packet is checked. If it starts with ERROR!, nothing is
                        // saved for this number.
                        var firstPacket = System.Text.Encoding.ASCII.GetString(packets[0], 0, 64);
                        for (int j = 0; j < 6; j++)
                        {
                            S = S + firstPacket[j].ToString();
                        }
                        if (S != "ERROR!")
                        {
                            S = "";
                            // The first 17 characters of the first packet become the file name,
                            // with .TSR appended. Those same bytes are written into the file as
                            // its header, which the loader skips.
                            for (int j = 0; j < 17; j++)
                            {
                                S = S + firstPacket[j].ToString();
                            }
                            fName = pash + "\\Trases\\" + SNumber + "\\" + S + ".TSR";
                            S = "";
                            // The resolved path must stay inside the device folder. A name that
                            // leads elsewhere, for example through .., is rejected, and the file
                            // is skipped without advancing progress.
                            string fullName = Path.GetFullPath(fName);
                            string baseDir = dirInfo.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            if (!fullName.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                            {
                                packets.Clear();
                                MessageBox.Show("Ошибка чтения файла №" + i.ToString());
                                continue;
                            }
                            using (FileStream fileStream = new FileStream(fullName, FileMode.Create))
                            {
                                // Writes only the valid bytes of each packet: counts 64, 64 and 22
                                // give a 150-byte file.
                                for (int j = 0; j < packets.Count; j++)
                                {
                                    var count = packets[j].Last();
                                    fileStream.Write(packets[j], 0, count);
                                }
                                fileStream.Close();
                                // packets is shared across files and must be empty before the next
                                // request, so every branch clears it.
                                packets.Clear();

                            }
                            toolProgressBar.Value = i;
                        }
                        else
                        {
                            packets.Clear();
                            MessageBox.Show("Ошибка чтения файла №" + i.ToString());
                        }
                    }
                }
                }
                catch (IOException)
                {
                    // The link was lost: the files saved so far stay, and the connection is
                    // closed as after a full download.
                    packets.Clear();
                    stream.Close();
                    statusStrip1.BackColor = Color.Red;
                    Connect = false;
                    MessageBox.Show("Связь с прибором потеряна! Подключите прибор заново.");
                    return;
                }
                // Once all files are done, the stream is closed, the status strip turns red and
                // Connect is cleared. Another download needs a new connection.
                stream.Close();                
                statusStrip1.BackColor = Color.Red;
                MessageBox.Show("Все файлы считаны в папку " + SNumber);
                Connect = false;
            }
            else
                MessageBox.Show("Прибор не подключен!");
        }
        /// <summary>
        /// Loads a chosen track file, decodes and smooths its records, and rebuilds the map
        /// markers, route and charts from them.
        /// </summary>
        private void ToolStripLoadF_Click(object sender, EventArgs e)
        {
                byte[] fileBytes;
                byte[] buffer = new byte[70];
                int recordCount = 0;
                menuMouseClick.Enabled = false;   
                this.MinimizeBox = false;
                // If indexing point i fails, the marker size is set on the whole series instead.
                try { this.chGrafik.Series[0].Points[i].MarkerSize = 12; this.chGrafik.Series[1].Points[i].MarkerSize = 12; this.chGrafik.Series[3].Points[i].MarkerSize = 12; }
                catch
                { this.chGrafik.Series[0].MarkerSize = 12;this.chGrafik.Series[1].MarkerSize = 12; this.chGrafik.Series[3].MarkerSize = 12; }
                Compare = false;
                // The dialog is modal. The load path, the save path and UpdateSketch are read from
                // it after it closes.
                frLoadFile.ShowDialog(this);
                pashGet = frLoadFile.pashLoad;             
                openfilename = Path.GetFileName(pashGet);
                openfilename = openfilename.Replace(".TSR", "");

                this.chGrafik.Titles[0].Text = "Открыт файл " + openfilename;
                if (pashGet != "")
                {
                    posClickOld = 0; posClick = 0;
                    posClickOldC = 0; posClickC = 0;
                    this.chGrafik.Series[0].Points.Clear();
                    this.chGrafik.Series[1].Points.Clear();
                    this.chGrafik.Series[3].Points.Clear(); 
                    this.chGrafik.Series[5].Points.Clear();
                    this.chGrafik.Series[7].Points.Clear();
                    this.chGrafik.Series[5].Enabled = true;
                    this.chGrafik.Series[7].Enabled = true;
                    using (FileStream fs = File.OpenRead(pashGet))
                    {
                        fileBytes = new byte[fs.Length];
                        fs.Read(fileBytes, 0, fileBytes.Length);
                        // Integer division drops a trailing partial record: 237 bytes give
                        // (237 - 17) / 70 = 3 records.
                        recordCount = (fileBytes.Length - 17) / 70;

                        latitude = new double[recordCount];
                        latitude_sr = new double[recordCount];
                        longitude = new double[recordCount];
                        longitude_sr = new double[recordCount];
                        Glub = new double[recordCount];
                        Tok = new double[recordCount];
                        H_Pole = new double[recordCount];
                        Glub_sr = new double[recordCount];
                        Tok_sr = new double[recordCount];

                    }

                    // i2 is incremented before each read, so the first byte taken is index 17,
                    // just past the header. p is the position inside the current 70-byte record.
                    int i2 = 16;
                    int c = 0;
                    int p = -1;
                    int f = 0;
                    int k = 0;
                    double c1;

                    // Files shorter than the header and one 70-byte record hold no full record.
                    // The method returns after the series were already cleared, leaving the map as
                    // it was.
                    if (fileBytes.Length < 17 + 70)
                    {
                        MessageBox.Show("Файл пуст. Точек не обнаружено!", "Запись", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        IsFileLoad = false;
                        this.MinimizeBox = true;
                        return;
                    }
                    // No new load or comparison starts while this one is plotted.
                    ToolStripLoadF.Enabled = false;
                    ToolStripСompare.Enabled = false;
                    // Collection stops once c reaches the record count or the data runs out.
                    while (i2 < fileBytes.Length - 1) 
                    {           
                   
                        if (c == recordCount) break;
                        i2++;
                        p++;
                        buffer[p] = fileBytes[i2];
                        try
                        {
                            // A record is complete when p reaches 69. Bytes 6–13 hold the
                            // coordinates, 16–23 depth and current, and 33–34 the field value. The
                            // other bytes are not read.
                            if (p == 69)
                            { 
                                f = 0; k = 0;
                                // Latitude and longitude each come from two big-endian 16-bit
                                // words. CombineDouble turns them from degrees and minutes into
                                // decimal degrees.
                                f = Combine(buffer[6], buffer[7]);
                                k = Combine(buffer[8], buffer[9]);
                                latitude[c] = CombineDouble(f, k);
                                f = 0; k = 0;
                                f = Combine(buffer[10], buffer[11]);
                                k = Combine(buffer[12], buffer[13]);
                                longitude[c] = CombineDouble(f, k);
                                f = 0; k = 0;
                                f = 0; k = 0;
                                f = Combine(buffer[16], buffer[17]);
                                k = Combine(buffer[18], buffer[19]);
                                Glub[c] = Math.Round(CombineTokGlub(f, k), 2);
                                f = 0; k = 0;
                                f = Combine(buffer[20], buffer[21]);
                                k = Combine(buffer[22], buffer[23]);
                                Tok[c] = Math.Round(CombineTokGlub(f, k), 2);
                                f = 0; k = 0;
                                f = Combine(buffer[33], buffer[34]);
                                H_Pole[c] = f;
                            
                                c++;
                                p = -1;
                                // A fresh zeroed buffer is used for the next record.
                                buffer = new byte[70];
                            }
                        }
                        catch
                        {
                            MessageBox.Show("Внимание. Точка записана с ошибкой, учитываться в построении не будет!");
                        }
                    }                   
                    this.lbStatusAllDot.Text = "Точек всего: " +latitude.Length.ToString();

                    // Smoothing is a forward 10-point mean over j to j+9, not a centred one. The
                    // first ten points are copied raw. For the last nine, j+9 runs past the end,
                    // the read throws, and the catch copies them raw. With 25 points, indices 0–9
                    // and 16–24 stay raw and 10–15 are averaged.
                    for (int j = 0; j <= latitude.Length - 1; j++)
                    {
                        try
                        {
                            if (j < 10)
                            {
                                Glub_sr[j] = Glub[j];
                                Tok_sr[j] = Tok[j];
                                longitude_sr[j] = longitude[j];
                                latitude_sr[j] = latitude[j];
                            }
                            else
                            {
                                // Depth and current means are rounded to two decimals; the
                                // coordinate means are not.
                                Glub_sr[j] = Math.Round((Glub[j] + Glub[j + 1] + Glub[j + 2] + Glub[j + 3] + Glub[j + 4] + Glub[j + 5] + Glub[j + 6] + Glub[j + 7] + Glub[j + 8] + Glub[j + 9]) / 10, 2);
                                Tok_sr[j] = Math.Round((Tok[j] + Tok[j + 1] + Tok[j + 2] + Tok[j + 3] + Tok[j + 4] + Tok[j + 5] + Tok[j + 6] + Tok[j + 7] + Tok[j + 8] + Tok[j + 9]) / 10, 2);
                                longitude_sr[j] = (longitude[j] + longitude[j + 1] + longitude[j + 2] + longitude[j + 3] + longitude[j + 4] + longitude[j + 5] + longitude[j + 6] + longitude[j + 7] + longitude[j + 8] + longitude[j + 9]) / 10;
                                latitude_sr[j] = (latitude[j] + latitude[j + 1] + latitude[j + 2] + latitude[j + 3] + latitude[j + 4] + latitude[j + 5] + latitude[j + 6] + latitude[j + 7] + latitude[j + 8] + latitude[j + 9]) / 10;
                            }
                        }
                        catch
                        {
                            Glub_sr[j] = Glub[j];
                            Tok_sr[j] = Tok[j];
                            longitude_sr[j] = longitude[j];
                            latitude_sr[j] = latitude[j];
                        }
                    }
                    // Each load starts from an empty map: overlays and route points are cleared,
                    // and marker numbering restarts at 1.
                    this.gMapControl1.Overlays.Clear();
                    pointsRout1.Clear();
                    this.gMapControl1.Zoom = 17;
                    this.gMapControl1.Refresh();
                    markerindeks = 1;                    
                    // Проверка на весь скачек с TipPoint.
                    c1 = H_Pole.Max();
                    
                    // If every field value is 0, the axis maximum becomes 1 so that it stays above
                    // 0.
                    if (c1 == 0)
                    {
                        MessageBox.Show("Внимание. Файл записан с ошибками. Отображение не коректно или с ошибками.");
                        c1 = 1;
                    }
                        // The Y axis top is set to the largest field value in the file.
                        this.chGrafik.ChartAreas[0].AxisY.Maximum = c1;
                    // Fewer than three points are drawn as plain points, because a spline needs
                    // more. With 2 points, 2 - 1 < 2 holds.
                    if (latitude.Length - 1 < 2)
                    {
                        this.chGrafik.Series[0].ChartType = SeriesChartType.Point;
                        this.chGrafik.Series[1].ChartType = SeriesChartType.Point;
                        this.chGrafik.Series[3].ChartType = SeriesChartType.Point;
                    }
                    else
                    {
                        this.chGrafik.Series[0].ChartType = SeriesChartType.Spline;
                        this.chGrafik.Series[1].ChartType = SeriesChartType.Spline;
                        this.chGrafik.Series[3].ChartType = SeriesChartType.Spline;
                    }
                    for (int j = 0; j <= latitude.Length - 1; j++)
                    {
                        Application.DoEvents();
                        // A smoothed latitude of 0 skips the point: it gets no marker, route point
                        // or chart point. Marker tags and chart indices therefore count only
                        // plotted points and can fall behind j.
                        if (latitude_sr[j] != 0)
                        {
                            this.gMapControl1.Position = new PointLatLng(latitude_sr[j], longitude_sr[j]);
                            pointsRout1.Add(new PointLatLng(latitude_sr[j], longitude_sr[j]));
                            // Each marker gets its own overlay named markers1. The markers field
                            // ends up holding the last one.
                            markers = new GMapOverlay("markers1");
                            marker = new GMarkerGoogle(new PointLatLng(latitude_sr[j], longitude_sr[j]), new Bitmap(blueMarkerFile));
                            // Tags run 1, 2, 3… over the plotted points only.
                            marker.Tag = markerindeks;
                            markerindeks = markerindeks + 1;
                            this.gMapControl1.Overlays.Add(markers);
                            markers.Markers.Add(marker);
                            try
                            {
                               
                                // Depth is plotted ×10 next to current and the field value: a
                                // depth of 1.25 is drawn as 12.5.
                                this.chGrafik.Series[0].Points.AddY(Glub_sr[j] * 10);
                                this.chGrafik.Series[1].Points.AddY(Tok_sr[j]);
                                this.chGrafik.Series[3].Points.AddY(H_Pole[j]);
                                
                            }
                            catch
                            {
                                MessageBox.Show("2");
                            }
                            // The X view follows the newest point: with j = 40, the position
                            // becomes 37 and the view is zoomed to 22–52.
                            this.chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position = j - 3;
                            this.chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoom(this.chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position - 15, this.chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Position + 15);
                        }
                        // This counter updates for every index, skipped ones included.
                        this.lbStatusNowDot.Text = "Точек построено: " + (j + 1).ToString();

                    };
                    // Smoothed latitudes are never negative here, so a maximum that is not 0 means
                    // at least one marker was made in this load. markers then refers to an overlay
                    // from this load, and the route is added to it but kept hidden.
                    if (latitude_sr.Max() != 0)
                    {
                        route1 = new GMapRoute(pointsRout1, "Rout1");
                        route1.Stroke = new Pen(Color.Blue, 4);
                        route1.IsVisible = false;
                        markers.Routes.Add(route1);
                    }
                    String s;
                    s = frLoadFile.pashSave;
                    this.gMapControl1.Refresh();
                  
                    // Both branches call SaveControl(s). UpdateSketch only adds deleting any
                    // existing file at s first, and errors from that delete are ignored.
                    if (frLoadFile.UpdateSketch)
                    {
                        try
                        {
                            FileInfo fileInf = new FileInfo(s);
                            fileInf.Delete();
                        }
                        catch
                        {

                        }
                        SaveControl(s);
                        
                    }
                    else SaveControl(s);

                    MessageBox.Show("Построение закончено! Точек - " + latitude.Length.ToString() , "Чтение", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // After a full load, the flag is set and the three chart toggles and the two
                    // file items are enabled.
                    IsFileLoad = true;  
                    this.ToolStripHpole.Enabled = true;
                    this.ToolStripTok.Enabled = true;
                    this.ToolStripGlub.Enabled = true;
                    ToolStripLoadF.Enabled = true;
                    ToolStripСompare.Enabled = true;
              }
                this.MinimizeBox = true;
        }
        /// <summary>
        /// Joins two bytes into a big-endian 16-bit value from 0 to 65535: 0x12 and 0x34 give
        /// 0x1234 = 4660.
        /// </summary>
        public int Combine(byte b1, byte b2)
        {
            int value = (b1 << 8) | b2;
            return value;
        }
        /// <summary>
        /// b1 is the integer part and b2 the fraction in ten-thousandths, read as DDMM.mmmm. For
        /// example, 5545 and 1234 give 5545.1234, which is 55 degrees and 45.1234 minutes, or 55 +
        /// 45.1234 / 60 ≈ 55.752057. A b2 of 10000 or more spills into the integer part. Words from
        /// Combine are never negative, so the result is never negative either.
        /// </summary>
        public double CombineDouble(int b1, int b2)
        {
            double value = b1 + b2 / 10000d;
            double p = Math.Truncate(value / 100);
            double Rez = p + (value - (p * 100)) / 60;
            return Rez;
        }
    }
}
