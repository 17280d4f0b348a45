/*
 * Switches the map provider, talks to the instrument over Bluetooth and a serial port, exports the
 * surveyed points to gdb and KML files, and handles chart clicks and printing. Serial handlers
 * append raw frames to the shared packets list and set lastPacket to 1 to mark that a transfer is
 * complete. A Bluetooth search fills _cli, device and ep; the menu handler then runs a text
 * handshake that fills the status-bar labels and sets Connect. Both exports walk longitude_sr,
 * latitude_sr, Glub_sr, H_Pole and Tok_sr with one shared index, and they run only when IsFileLoad
 * is set and Compare is clear.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using System.Globalization;
using System.Net.Sockets;

using System.Drawing;
using System.Drawing.Text;

using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.WindowsForms.ToolTips;
using System.Runtime.InteropServices.ComTypes;


namespace WindowsFormsApplication1
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Switches to the Google hybrid layer. Every other provider check mark is cleared by hand,
        /// so only one item stays checked. Zoom runs from 1 to 21, and ServerOnly mode means tiles
        /// are always fetched from the server and never read from the local cache. The system proxy
        /// with the user's default credentials is set on the static GMapProvider.WebProxy, so it
        /// applies to all providers.
        /// </summary>
        private void googleHybridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            googleMapToolStripMenuItem.Checked = false;
            yandexMapToolStripMenuItem.Checked = false;
            openStreetMapToolStripMenuItem.Checked = false;
            googleSatelliteToolStripMenuItem.Checked = false;
            googleHybridToolStripMenuItem.Checked = true;
            yandexHybridToolStripMenuItem.Checked = false;
            gMapControl1.CanDragMap = true;
            gMapControl1.DragButton = System.Windows.Forms.MouseButtons.Left;
            gMapControl1.GrayScaleMode = true;
            gMapControl1.MarkersEnabled = true;
            gMapControl1.PolygonsEnabled = true;
            gMapControl1.RoutesEnabled = true;
            gMapControl1.NegativeMode = false;
            gMapControl1.MinZoom = 1;
            gMapControl1.MaxZoom = 21;
            gMapControl1.MapProvider = GMap.NET.MapProviders.GoogleHybridMapProvider.Instance;
            GMaps.Instance.Mode = GMap.NET.AccessMode.ServerOnly;
            GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }

        /// <summary>
        /// Reads exactly 65 bytes per event, and ReadByte blocks until each byte arrives, so the
        /// handler waits for a full frame even if the event fired after fewer bytes. Every frame is
        /// appended to packets. A last byte below 64 marks the final packet and also sets lastPacket
        /// to 1. For example, a frame ending in 0x40 or higher is appended and lastPacket is left
        /// unchanged.
        /// </summary>
        private void serialPort1_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            byte[] buff = new byte[65];
            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)serialPort1.ReadByte();
            }

            if (buff[64] < 64) //Если последний пакет
            {
                packets.Add(buff);
                lastPacket = 1;
            }

            else
            {
                packets.Add(buff);
            }

        }

        /// <summary>
        /// Данные
        /// </summary>
        private void DataRead(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // Reads a fixed 20-byte frame and always sets lastPacket afterwards, with no last-packet
            // test as in the 65-byte handler.
            byte[] buff = new byte[4+16];
            for (int i = 0; i < buff.Length; i++)
            {
                buff[i] = (byte)serialPort1.ReadByte();
            }
            packets.Add(buff);
            lastPacket = 1;
        }

        private void bluetoothToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
        }

        private void проверитьОбновлениеToolStripMenuItem_Click(object sender, EventArgs e)
        {
             // Runs DownloadFile.exe from the current working directory, which need not be the
             // program's own folder; any failure, a missing file included, shows the same message.
             try
             {
                 System.Diagnostics.Process.Start(Environment.CurrentDirectory + "\\DownloadFile.exe");
             }
             catch
             {
                 MessageBox.Show("Ошибка запуска программы обновления. Возможно отсутствует файл DownloadFile.exe");
             }
        }

        /// <summary>
        /// Подключение 
        /// </summary>
        public void Connection()
        {
           
            // Started on its own thread by the find-device handler, so discovery, which blocks
            // until the inquiry ends, and the sleeps don't freeze the UI; it writes only fields,
            // never controls. With Bluetooth off it only says so, as the menu's search does.
            try
            {
                _cli = new BluetoothClient();
                bluetoothDeviceInfos = _cli.DiscoverDevices();
                deviceInfos.Clear();
                deviceInfos = bluetoothDeviceInfos.ToList();
            }
            catch
            {
                MessageBox.Show("Включите Bluetooth!");
                return;
            }
            
            // Every device carrying the fixed name is tried in discovery order. A failed Connect
            // is swallowed and the loop moves to the next match, while the first success breaks
            // out with _cli connected.
            foreach (BluetoothDeviceInfo dev in deviceInfos)
            {
               
                if (dev.DeviceName == "ODO ZALBEBEX")
                {
                    device = dev;
                    // An unpaired device first gets a pairing request with a fixed PIN, and
                    // Refresh rereads its state before the connection attempt.
                    if (!device.Authenticated) //Если нет сопряжения
                    {   
                        BluetoothAddress adr;
                        adr = BluetoothAddress.Parse(device.DeviceAddress.ToString());
                        
                        BluetoothSecurity.PairRequest(adr,"0000");
                        
                        device.Refresh();
                        try
                        {
                            // Targets the Serial Port Profile service on the device, with a 250 ms
                            // pause before Connect.
                            ep = new BluetoothEndPoint(device.DeviceAddress, BluetoothService.SerialPort);//Отправляем запрос 
                            System.Threading.Thread.Sleep(250);
                            _cli.Connect(ep);//Соединяемся 
                          
                            break;
                        }
                        catch
                        {
                            
                        }
                    }
                    else //Если прибор сопряжен
                    {
                        try
                        {
                            ep = new BluetoothEndPoint(device.DeviceAddress, BluetoothService.SerialPort);
                            System.Threading.Thread.Sleep(250);
                            _cli.Connect(ep);
                            
                            break;
                        }
                        catch
                        {
                        }
                    }

                }

            }          
        }

        private void newBluetoothToolStripMenuItem_Click(object sender, EventArgs e)
        {    //Поиск устройств
            // Same search as Connection, but on the UI thread, followed by the command handshake.
            // Any exception while creating the client or discovering devices ends the handler here
            // with a message. A connection made before is closed first: the search makes a new
            // one, which needs the handshake again.
            if (_cli != null) _cli.Close();
            Connect = false;
            statusStrip1.BackColor = Color.Red;
            try
            {
                _cli = new BluetoothClient();
                bluetoothDeviceInfos = _cli.DiscoverDevices();
                deviceInfos.Clear();
                deviceInfos = bluetoothDeviceInfos.ToList();
            }
            catch 
            {
                MessageBox.Show("Включите Bluetooth!");
                return;
            }
            foreach (BluetoothDeviceInfo dev in deviceInfos)
            {
                if (dev.DeviceName == "ODO ZALBEBEX")
                {
                    device = dev;
                    // For an unpaired device the modal dialog frble opens right after the pairing
                    // request, so Refresh and Connect run only after that dialog is closed.
                    if (!device.Authenticated) //Если нет сопряжения
                    {
                        BluetoothAddress adr;
                        adr = BluetoothAddress.Parse(device.DeviceAddress.ToString());

                        BluetoothSecurity.PairRequest(adr, "0000");
                        frble.ShowDialog();
                        device.Refresh();
                        try
                        {
                            ep = new BluetoothEndPoint(device.DeviceAddress, BluetoothService.SerialPort);//Отправляем запрос 
                            System.Threading.Thread.Sleep(250);
                            _cli.Connect(ep);//Соединяемся 
                            break;
                        }
                        catch
                        {
                        }
                    }
                    else //Если прибор сопряжен
                    {
                        try
                        {
                            ep = new BluetoothEndPoint(device.DeviceAddress, BluetoothService.SerialPort);
                            System.Threading.Thread.Sleep(250);
                            _cli.Connect(ep);
                            break;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            try
            {
                // device is only assigned on a name match, so it still holds whatever an earlier
                // search left. If it is null, the NullReferenceException lands in the outer catch,
                // which shows a retry message and closes _cli.
                if (device.Authenticated)
                {
                    // The labels are reset before the handshake so values from an earlier device
                    // aren't left on screen if this one fails.
                    toolVPO.Text = "Версия ПО: 0.00"; //Устанавливаем дефолтное значение
                    toolSerNumber.Text = "Серийный номер: 000000000";
                    toolCountFile.Text = "Файлы в приборе: 000000";
                    toolCountFilePak.Text = "Пакеты файла: 0";
                    toolProgressBar.Value = 0;
                    System.Threading.Thread.Sleep(3000); //ждем готовности прибора
                    if (_cli.Client != null)
                    {
                        NetworkStream stream = _cli.GetStream();
                        String strSend = "CONNECT";
                        try
                        {
                            // Connect is false here, since the search cleared it.
                            if (!Connect)
                            {
                                // Sends CONNECT, waits 150 ms, and reads one reply into
                                // bufReadCMD. The whole buffer is decoded, but only its first ten
                                // characters are compared, so stale bytes after position 10 don't
                                // matter. A reply of CONNECTING continues; anything else closes
                                // the client and returns without a message.
                                stream.Write(Encoding.ASCII.GetBytes("CONNECT"), 0, 7);
                                System.Threading.Thread.Sleep(150);
                                stream.Read(bufReadCMD, 0, bufReadCMD.Length);
                                strSend = Encoding.ASCII.GetString(bufReadCMD);
                                stream.Flush();
                                String strCom = "";
                                for (int i = 0; i < 10; i++)
                                {
                                    strCom = strCom + strSend[i];
                                }
                                if (strCom == "CONNECTING")
                                {
                                    //Команда подключения
                                    VersionPO = "";
                                    SNumber = "";
                                    CountFile = "";
                                    try
                                    {
                                        System.Threading.Thread.Sleep(1000); //ждем готовности прибора

                                        // The INFO reply is sliced by position: bytes 0–9 are the
                                        // serial number, 10–13 the software version, and 14–18 the
                                        // file count. A NUL first count character is shown as "0".
                                        stream.Write(Encoding.ASCII.GetBytes("INFO"), 0, 4);
                                       
                                        // Получение ответа
                                        
                                        System.Threading.Thread.Sleep(150); //ждем готовности прибора
                                        stream.Read(bufReadCMD, 0, bufReadCMD.Length);
                                        SNumber += Encoding.ASCII.GetString(bufReadCMD, 0, 10);
                                        VersionPO += Encoding.ASCII.GetString(bufReadCMD, 10, 4);
                                        CountFile += Encoding.GetEncoding("ASCII").GetString(bufReadCMD, 14, 5);
                                        
                                        if (CountFile[0] == 0x00) CountFile = "0";
                                        toolVPO.Text = "Версия прибора: " + VersionPO;
                                        toolSerNumber.Text = "Номер прибора: " + SNumber;
                                        toolCountFile.Text = "Количество файлов: " + CountFile;
                                        // This is the only place in this code where Connect
                                        // becomes true; the status strip turns green to match.
                                        Connect = true;
                                        statusStrip1.BackColor = Color.LightGreen;
                                    }
                                    catch
                                    {
                                        MessageBox.Show("Ошибка чтения данных прибора! " + Encoding.ASCII.GetString(bufReadCMD, 0, bufReadCMD.Length));
                                    }
                                }
                                else
                                {
                                    _cli.Close();
                                    return;
                                }
                               
                            }
                        }
                        catch
                        {
                            // Any stream error closes the client and sleeps 2 s on the UI thread
                            // before returning with a message.
                            _cli.Close();
                            System.Threading.Thread.Sleep(2000);
                            MessageBox.Show("Ошибка подключения. Повторите попытку подключения.");
                            return;
                        }
                        if (!Connect) MessageBox.Show("Прибор не найден!");
                    }
                    else MessageBox.Show("Ошибка подключения. Повторите попытку подключения.");
                }
                else MessageBox.Show("Прибор не найден. Повторите попытку подключения.");
            }
            catch 
            {
                MessageBox.Show("Повторите подключение заново.");
                _cli.Close();
            }
        }

        private void найтиПриборToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new Thread is a foreground thread by default, so a running search keeps the
            // process alive until it ends. This handler returns at once and gets no result back.
            Thread t1 = new Thread(Connection);
            t1.Start();
        }
        /// <summary>
        /// Writes the value little-endian, least significant byte first: 0x12345678 becomes 78 56
        /// 34 12. A negative Int32 writes its two's-complement bytes, so -1 becomes FF FF FF FF.
        /// </summary>
        private void Write4byte(FileStream fs, Int32 Num )
        {
            fs.WriteByte((byte)(Num));
            fs.WriteByte((byte)(Num >> 8));
            fs.WriteByte((byte)(Num >> 16));
            fs.WriteByte((byte)(Num >> 24));
        }
        /// <summary>
        /// Same byte order for unsigned values; UInt32.MaxValue becomes FF FF FF FF.
        /// </summary>
        private void Write4byte(FileStream fs, UInt32 Num)
        {
            fs.WriteByte((byte)(Num));
            fs.WriteByte((byte)(Num >> 8));
            fs.WriteByte((byte)(Num >> 16));
            fs.WriteByte((byte)(Num >> 24));
        }
        /// <summary>
        /// Two bytes, low byte first: 0x0102 becomes 02 01.
        /// </summary>
        private void Write2byte(FileStream fs, UInt16 Num)
        {
            fs.WriteByte((byte)(Num));
            fs.WriteByte((byte)(Num >> 8));
        }

        /// <summary>
        /// Writes one binary waypoint record per survey point, after the fixed FileHeader block and
        /// before Footer. The file name is pashGet with every "TSR" replaced by "gdb", placed in
        /// the current directory. Each record is a 5-byte header followed by fields in the fixed
        /// order below.
        /// </summary>
        private void экспортВgdbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            char[] FileHeader ={ 'M', 's', 'R', 'c', 'f', '\0', '\x02', '\0', '\0', '\0', 'D', 'm', '\0',
                '\x1b', '\0', '\0', '\0', 'A', 'h', '\x02', 's', 'q', 'a', '\0', 'O', 'c', 't',
                ' ', '1', '4', ' ', '2', '0', '1', '0', '\0', '0', '8', ':', '3',
                '3', ':', '4', '5', '\0', 'M', 'a', 'p', 'S', 'o', 'u', 'r', 'c',
                'e', '\0' };
            char[] Footer = { '\x02', '\0', '\0', '\0', 'V', '\0', '\x01' };
            char[] Header = { (char)0x85, '\0', '\0', '\0', (char)0x57 };
            if (IsFileLoad && !Compare)
            {
                string PashSave = pashGet;
                PashSave = PashSave.Replace("TSR", "gdb");
                // FileMode.Create truncates an existing file of the same name.
                FileStream fs = new FileStream(Environment.CurrentDirectory + "/" + PashSave, FileMode.Create);
                fs.Write(Encoding.ASCII.GetBytes(FileHeader), 0, FileHeader.Length);
                int w = 0;
                int n = 0;
                CGdbWaypoint2 waypoint = new CGdbWaypoint2();
                // The loop runs to longitude_sr.Length and indexes the four other arrays with the
                // same i, so each must be at least that long.
                for (int i = 0; i < longitude_sr.Length; i++)
                {
                    // Coordinates are rounded to 8 decimals, and a comma decimal separator from
                    // the current culture becomes a dot. The name puts the latitude first. For
                    // example, depth 1.234, latitude 55.5, longitude 37.25 and i = 0 give
                    // "1.23m 55.5    37.25-N1".
                    string lon = Math.Round(longitude_sr[i], 8) + "";
                    lon = lon.Replace(",", ".");
                    string lat = Math.Round(latitude_sr[i], 8) + "";
                    lat = lat.Replace(",", ".");
                    string name = Math.Round(Glub_sr[i], 2) + "m " + lat + "    " + lon + "-N" + (i + 1); string url = "H: " + H_Pole[i] + "; I: " + Tok_sr[i] + " mA; Depth: " + Glub_sr[i]+" m";
                    Header[0] = (char)0x85;
                    // size counts the bytes after this 5-byte header: 81 fixed bytes plus name and
                    // url. A name of 22 characters and a url of 40 give 143. Only one byte holds
                    // it, and Convert.ToByte throws OverflowException above 255, so name and url
                    // together must stay within 174 characters.
                    byte[] hdr = new byte[Header.Length];
                    int size = 81 + name.Length + url.Length;
                    hdr[0] = Convert.ToByte(size);
                    hdr[1] = 0;
                    hdr[2] = 0;
                    hdr[3] = 0;
                    hdr[4] = 0x57;
                    fs.Write(hdr, 0, Header.Length);
                    // Encoding.ASCII turns a non-ASCII character into one '?' byte, so name.Length
                    // matches the byte count that size assumes.
                    fs.Write(Encoding.ASCII.GetBytes(name), 0, name.Length);
                    fs.WriteByte(0);
                    waypoint.dwClass = 0;
                    fs.WriteByte(0);
                    waypoint.dwMapSegmentID = 0;
                    waypoint.dwMapObjectID = UInt32.MaxValue;
                    waypoint.dwSubclass10 = UInt32.MaxValue;
                    waypoint.dwSubclass11 = UInt32.MaxValue;
                    waypoint.wWptSubclass = 0;
                    waypoint.dwSubclass3 = UInt32.MaxValue;
                    // Writes five 4-byte fields, one 2-byte field and one more 4-byte field,
                    // taking the values set on waypoint just above; they are identical for every
                    // record.
                    Write4byte(fs, waypoint.dwClass);
                    Write4byte(fs, waypoint.dwMapSegmentID);
                    Write4byte(fs, waypoint.dwMapObjectID);
                    Write4byte(fs, waypoint.dwSubclass10);
                    Write4byte(fs, waypoint.dwSubclass11);
                    Write2byte(fs, waypoint.wWptSubclass);
                    Write4byte(fs, waypoint.dwSubclass10);
                    // Degrees are multiplied by 4.294967298e+09/360 and truncated toward zero to
                    // an int. For example, 90.0 gives about 1073741824.5, which becomes
                    // 1073741824. Latitude (n) is written before longitude (w).
                    w = (int)(longitude_sr[i] * 4.294967298e+09 / 360.0);
                    n = (int)(latitude_sr[i] * 4.294967298e+09 / 360);
                    Write4byte(fs, n);
                    Write4byte(fs, w);
                    fs.WriteByte(0);
                    fs.Write(Encoding.ASCII.GetBytes(url), 0, url.Length);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    // The remaining fields are constants, identical for every point. Together with
                    // the bytes above they make up the 81 fixed bytes counted in size.
                    UInt32 cnt = 1;
                    Write4byte(fs, cnt);
                    Write4byte(fs, 0);//dwColor;
                    Write4byte(fs, 141);
                    Write4byte(fs, 0);//iTxtattr;
                    Write4byte(fs, 0);
                    Write4byte(fs, 0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    fs.WriteByte(0);
                    Write4byte(fs, 462984449);
                    Write4byte(fs, 97);
                    Write2byte(fs, 0);
                    fs.WriteByte(0);
                }
                // Footer is written once after all records.
                fs.Write(Encoding.ASCII.GetBytes(Footer), 0, Footer.Length);
                fs.Close();
                MessageBox.Show("Файл сохранен! Путь к файлу " + PashSave);
            }
            else MessageBox.Show("Файл с трассой не открыт, либо включено сравнение файлов!", "Экспорт *.gdb", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void kMLToolStripMenuItem_Click(object sender, EventArgs e)//экспорт в *.KML
        {
            // Writes a KML document with one Placemark per point, to a file named after the track
            // with every "TSR" replaced by "kml", in the current directory. Each placemark holds a
            // name, a description, a style with an icon link and an empty label style, and a
            // Point.
            if (IsFileLoad && !Compare)
            {
                string KmlHeader = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n "+
"<kml xmlns = \"http://www.opengis.net/kml/2.2\" >\r\n";
                string KmlFooter = "</kml>";
                string PashSave = pashGet;
                PashSave = PashSave.Replace("TSR", "kml");
                FileStream fs = new FileStream(Environment.CurrentDirectory + "/" + PashSave, FileMode.Create);
                // The header and tags are pure ASCII, so the string length equals the byte count
                // passed to Write.
                fs.Write(Encoding.ASCII.GetBytes(KmlHeader), 0, KmlHeader.Length);
                string KmlDocumentId = "raptor";
                string KmlDocumentBegin = "<Document id=\"" + KmlDocumentId + "\">";
                string KmlDocumentEnd = "</Document>";
                string KmlVisibility = "1";
                string KmlVisibilityBegin = "<visibility>";
                string KmlVisibilityEnd = "</visibility>";
                string KmlOpen = "1";
                string KmlOpenBegin = "<open>";
                string KmlOpenEnd = "</open>";
                string KmlPlacemarkId = "0";
                string KmlPlacemarkIdBegin = "<Placemark id=\"" + KmlPlacemarkId + "\"> ";
                string KmlPlacemarkIDEnd = "</Placemark>";
                string KmlNameBegin = "<name>";
                string KmlNameEnd = "</name>\n";
                string KmlName = "N1";
                string KmlDescriptionBegin ="<description>";
                string KmlDescription = "123";
                string KmlDescriptionEnd = "</description>\n";
                string KmlStyleBegin = "<Style>\n";
                string KmlStyleEnd = "</Style>\n";
                string KmlIconStyleBegin = "<IconStyle>\n";
                string KmlIconBegin = "<Icon>\n";
                string KmlHref = "<href> http://maps.google.com/mapfiles/kml/shapes/placemark_circle.png </href>";
                string KmlIconEnd = "</Icon>\n";
                string KmlIconStyleEnd = "</IconStyle>\n";
                string KmlIconLabelStyleBegin = "<LabelStyle>\n";
                string KmlIconLabelStyleEnd = "</LabelStyle>\n";
                string KmlPointId = "khPoint541_copy0";
                string KmlPointIdBegin = "<Point id=\"" + KmlPointId + "\">";
                string KmlPointIdEnd = "</Point>";
                string KmlCoordinateBegin = "<coordinates>";
                string KmlCoordinateEnd = "</coordinates>\n";
                fs.Write(Encoding.ASCII.GetBytes(KmlDocumentBegin), 0, KmlDocumentBegin.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlNameBegin), 0, KmlNameBegin.Length);
                KmlName = "Raptor.kml";
                fs.Write(Encoding.UTF8.GetBytes(KmlName), 0, KmlName.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlNameEnd), 0, KmlNameEnd.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlVisibilityBegin), 0, KmlVisibilityBegin.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlVisibility), 0, KmlVisibility.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlVisibilityEnd), 0, KmlVisibilityEnd.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlOpenBegin), 0, KmlOpenBegin.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlOpen), 0, KmlOpen.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlOpenEnd), 0, KmlOpenEnd.Length);
                string tmp = "0";
                // Placemark ids, names and Point ids are 1-based: i = 0 gives "N1" for all three.
                for (int i = 0; i < latitude_sr.Length;i++ )
                {
                    KmlPlacemarkId = "N"+(i+1).ToString();
                    KmlPlacemarkIdBegin = "<Placemark id=\"" + KmlPlacemarkId + "\"> ";
                    fs.Write(Encoding.ASCII.GetBytes(KmlPlacemarkIdBegin), 0, KmlPlacemarkIdBegin.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlNameBegin), 0, KmlNameBegin.Length);
                    KmlName = "N" + (i + 1).ToString();
                    fs.Write(Encoding.UTF8.GetBytes(KmlName), 0, KmlName.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlNameEnd), 0, KmlNameEnd.Length);

                    fs.Write(Encoding.UTF8.GetBytes(KmlDescriptionBegin), 0, KmlDescriptionBegin.Length);
                    // The description holds Cyrillic text, which UTF-8 encodes as two bytes per
                    // letter, so the byte array's own length is written; using the string length
                    // would cut off the tail. The header declares UTF-8 to match.
                    KmlDescription = "Н поле: " + H_Pole[i] + "; I: " + Tok_sr[i] + " mA; Depth: " + Glub_sr[i]+" m";
                    byte[] descriptionBytes = Encoding.UTF8.GetBytes(KmlDescription);
                    fs.Write(descriptionBytes, 0, descriptionBytes.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlDescriptionEnd), 0, KmlDescriptionEnd.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlStyleBegin), 0, KmlStyleBegin.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlIconStyleBegin), 0, KmlIconStyleBegin.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlIconBegin), 0, KmlIconBegin.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlHref), 0, KmlHref.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlIconEnd), 0, KmlIconEnd.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlIconStyleEnd), 0, KmlIconStyleEnd.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlIconLabelStyleBegin), 0, KmlIconLabelStyleBegin.Length);
                    
                    fs.Write(Encoding.ASCII.GetBytes(KmlIconLabelStyleEnd), 0, KmlIconLabelStyleEnd.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlStyleEnd), 0, KmlStyleEnd.Length);

                    KmlPointId = KmlName;
                    KmlPointIdBegin = "<Point id=\"" + KmlPointId + "\">";
                    fs.Write(Encoding.ASCII.GetBytes(KmlPointIdBegin), 0, KmlPointIdBegin.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlCoordinateBegin), 0, KmlCoordinateBegin.Length);
                    // en-US formats doubles with a dot, so the commas in the line separate
                    // coordinates rather than decimals; this culture stays on the thread after the
                    // export. KML order is longitude, latitude, altitude, with altitude fixed at
                    // 0: 37.25 and 55.5 give "37.25,55.5,0".
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    tmp = longitude_sr[i] + "," + latitude_sr[i] + ",0";
                    fs.Write(Encoding.ASCII.GetBytes(tmp), 0, tmp.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlCoordinateEnd), 0, KmlCoordinateEnd.Length);
                    fs.Write(Encoding.ASCII.GetBytes(KmlPointIdEnd), 0, KmlPointIdEnd.Length);

                    fs.Write(Encoding.ASCII.GetBytes(KmlPlacemarkIDEnd), 0, KmlPlacemarkIDEnd.Length);

                }
                fs.Write(Encoding.ASCII.GetBytes(KmlDocumentEnd), 0, KmlDocumentEnd.Length);
                fs.Write(Encoding.ASCII.GetBytes(KmlFooter), 0, KmlFooter.Length);
                fs.Close();
                MessageBox.Show("Файл сохранен! Путь к файлу " + PashSave);
            }
            else MessageBox.Show("Файл с трассой не открыт, либо включено сравнение файлов!", "Экспорт *.kml", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        private void yandexHybridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Yandex hybrid layer, with zoom capped at 17 and ServerAndCache mode, so tiles come
            // from the local cache when present and from the server otherwise. The check marks and
            // proxy are handled as for the Google layer.
            googleMapToolStripMenuItem.Checked = false;
            yandexMapToolStripMenuItem.Checked = false;
            openStreetMapToolStripMenuItem.Checked = false;
            googleSatelliteToolStripMenuItem.Checked = false;
            googleHybridToolStripMenuItem.Checked = false;
            yandexHybridToolStripMenuItem.Checked = true;
            gMapControl1.MinZoom = 1;
            gMapControl1.MaxZoom = 17;
            gMapControl1.CanDragMap = true;
            gMapControl1.DragButton = System.Windows.Forms.MouseButtons.Left;
            gMapControl1.GrayScaleMode = true;
            gMapControl1.MarkersEnabled = true;
            gMapControl1.PolygonsEnabled = true;
            gMapControl1.RoutesEnabled = true;
            gMapControl1.NegativeMode = false;
            gMapControl1.MapProvider = YandexHybridMapProvider.Instance;
            GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
            GMapProvider.WebProxy = System.Net.WebRequest.GetSystemWebProxy();
            GMapProvider.WebProxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
        }

        private void расстояниеМежду2ТочкамиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both distance menu items go through ExportToExcel and differ only in the argument, 1
            // or 0.
            ExportToExcel(1);;                      
        }
        private void расстояниеОтНачальнойТочкиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportToExcel(0);
        }

        /// <summary>
        /// Writes a table of the points for Excel: with 1 each row holds the distance in metres
        /// from the previous point (0 for the first), with 0 the distance from the first point. The
        /// file is a semicolon-separated .csv, which Excel opens as it is, named after the track
        /// with "TSR" replaced by "csv", in the current directory.
        /// </summary>
        private void ExportToExcel(int mode)
        {
            if (IsFileLoad && !Compare)
            {
                saveXl = pashGet.Replace("TSR", "csv");
                using (StreamWriter sw = new StreamWriter(Environment.CurrentDirectory + "/" + saveXl, false, Encoding.UTF8))
                {
                    sw.WriteLine("Точка;Широта;Долгота;Глубина, м;Ток, мА;H поле;Расстояние, м");
                    for (int i = 0; i < latitude_sr.Length; i++)
                    {
                        double dist = 0;
                        if (mode == 1 && i > 0) dist = Dlinna(latitude_sr[i - 1], longitude_sr[i - 1], latitude_sr[i], longitude_sr[i]);
                        if (mode == 0) dist = Dlinna(latitude_sr[0], longitude_sr[0], latitude_sr[i], longitude_sr[i]);
                        sw.WriteLine((i + 1) + ";" + latitude_sr[i] + ";" + longitude_sr[i] + ";" + Glub_sr[i] + ";" + Tok_sr[i] + ";" + H_Pole[i] + ";" + dist);
                    }
                }
                MessageBox.Show("Файл сохранен! Путь к файлу " + saveXl);
            }
            else MessageBox.Show("Файл с трассой не открыт, либо включено сравнение файлов!", "Экспорт в Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ToolStripExportExcel_Click(object sender, EventArgs e)
        {
       
        }

        private void chGrafik_MouseMove(object sender, MouseEventArgs e)
        {
            // The chart's context menu is enabled only while the pointer is over a series; HitTest
            // returns a null Series over empty space and axes.
            var result = chGrafik.HitTest(e.X, e.Y);
            if (result.Series != null)
            {  
                menuMouseClick.Enabled = true;
            }
            else menuMouseClick.Enabled = false;
        }

        private void показатьНаКартеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Centers the map on the point last stored in latitudeMouseClick and
            // longitudeMouseClick.
            gMapControl1.Position =new PointLatLng(latitudeMouseClick, longitudeMouseClick);
        }

        private void chGrafik_MouseDown(object sender, MouseEventArgs e)
        {
            // In analysis mode, the pixel X of the press becomes an X-axis value, and Math.Round
            // sends .5 to the even neighbour: 12.6 becomes 13 and 12.5 becomes 12.
            if (analizGraf)
            {
                StartP = Math.Round(chGrafik.ChartAreas[0].AxisX.PixelPositionToValue(e.X));
            }
        }

        private void предпросмотрСтраницыToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The preview dialog is modal, so pd is disposed only after the preview window closes.
            printPreviewDialog1.Document = pd;
            printPreviewDialog1.ShowDialog();
            pd.Dispose();
        }

        private void MenuRoutes_Click(object sender, EventArgs e)
        {
            // Checked is flipped here by hand, and only when at least one route exists; with no
            // routes the item keeps its state. Checked on entry shows the routes and clears the
            // mark, unchecked hides them and sets it. Each route is touched only if it is not
            // null.
            if (MenuRoutes.Checked)
            {
                if (route1 != null || route2 !=null)
                {
                    MenuRoutes.Checked = false;
                }
                if (route1 != null)
                {
                    route1.IsVisible = true;
                }
                if (route2 != null)
                {
                    route2.IsVisible = true;
                }
            }
            else
            {
                if (route1 != null || route2 !=null)
                {
                    MenuRoutes.Checked = true;
                }
                if (route1 != null)
                {
                    route1.IsVisible = false;
                }
                if (route2 != null)
                {
                    route2.IsVisible = false;
                }
            }
        }

        private void SaveControl(string Name)
        {
            // Saves the map control as an image named like Name, with every "TSR" replaced by
            // "jpg". If that file already exists, it is left as it is and nothing is written; any
            // exception shows a message.
            try
            {
                Name = Name.Replace("TSR", "jpg");
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(gMapControl1.ClientRectangle.Width, gMapControl1.ClientRectangle.Height);
                gMapControl1.DrawToBitmap(bmp, gMapControl1.ClientRectangle);
                if (System.IO.File.Exists(Name)) //Если существует файл
                {
                }
                else
                {
                    bmp.Save(Name);
                }
                bmp.Dispose();
            }
            catch
            {
                MessageBox.Show("Ошибка файла печати!");
            }
        }

        private void SaveControlPrint(string Name)
        {
            // Captures the whole client area of the form. An existing file is deleted first, so
            // the new image always replaces it.
            try
            {
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
                this.DrawToBitmap(bmp, this.ClientRectangle);
                if (System.IO.File.Exists(Name)) //Если существует файл
                {
                    System.IO.File.Delete(Name); //Удаляем файл
                }
                bmp.Save(Name);
                bmp.Dispose();
            }
            catch
            {
                MessageBox.Show("Ошибка сохранения файла печати!");
            }
        }
        private double MaxFour(double a, double b, double c, double d)
        {
            // Returns the largest of the four values by comparing two pairs.
            return Math.Max(Math.Max(a, b), Math.Max(c, d));
        }

        private void MaxChart()
        {

            // The Y-axis maximum is the largest maximum among the checked series, with unchecked
            // ones counting as 0 and maxE taken at its current value. Depth is multiplied by 10
            // first: H 35, I 20 and depth 2.5 (giving 25) yield 35. Max on an empty array throws
            // InvalidOperationException, and these calls sit outside the try.
            if (ToolStripHpole.Checked) maxH = H_Pole.Max();
            else maxH = 0;
            if (ToolStripTok.Checked) maxT = Tok_sr.Max();
            else maxT = 0;
            if (ToolStripGlub.Checked) maxG = Glub_sr.Max() * 10;
            else maxG = 0;
            try
            {
                chGrafik.ChartAreas[0].AxisY.Maximum = (MaxFour(maxE, maxH, maxG, maxT));
            }
            catch
            { MessageBox.Show("1"); }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true and it exists; the
            // base form is disposed in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
