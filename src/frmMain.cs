/*
 * Runs the main window of the survey tool. It holds the device link objects (serial port,
 * Bluetooth client and device list), the measurement arrays for two sets of survey points, the map
 * overlays, markers and routes, and the chart that plots the readings. On Load the form turns
 * relative marker paths into absolute ones and writes the assembly version to Version.txt. It then
 * styles eight chart series as four colour-and-marker pairs, picks a map provider from the menu
 * check state, and sets up map dragging, zoom and borderless landscape printing. Menu handlers
 * such as the H-field toggle later switch series pairs on and off and call MaxChart after each
 * change.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using static System.Windows.Forms.DataVisualization.Charting.Axis;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Diagnostics.Eventing.Reader;
using InTheHand.Net;
using InTheHand.Net.Sockets;
using InTheHand.Net.Bluetooth;
using System.Drawing.Printing;
using System.Net.Mail;

namespace WindowsFormsApplication1
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The three child dialogs are created once, when the form is built, rather than each time
        /// they are shown.
        /// </summary>
        private FormLoadFile frLoadFile = new FormLoadFile();
        private frConnectPort frCon = new frConnectPort();
        private frBLE frble = new frBLE();
        /// <summary>
        /// The port is public so other forms can reach it, and ComPort holds a default name until
        /// something assigns another.
        /// </summary>
        public SerialPort sp = new SerialPort();
        public string ComPort = "COM18";
        private int lastPacket = 0;
        private bool Connect = false;
        List<Byte[]> data = new List<Byte[]>();
        List<Byte[]> packets = new List<Byte[]>();
        /// <summary>
        /// These are fixed 64-byte command buffers, allocated once and zero-filled by the runtime.
        /// </summary>
        byte[] bufWriteCMD = new byte[64];
        byte[] bufReadCMD = new byte[64];
        private double longitudeMouseClick = 0, latitudeMouseClick = 0;
        /// <summary>
        /// None of the measurement arrays has an initializer, so each stays null until code assigns
        /// it, and readers must expect null before any data is loaded.
        /// </summary>
        private double[] longitude, longitude_sr;
        private double[] latitude, latitude_sr;
        private double[] Glub, Tok, H_Pole, Glub_sr, Tok_sr, Chastota;
        private double[] longitudeC, longitudeC_sr;
        private double[] latitudeC, latitudeC_sr;
        /// <summary>
        /// The C-suffixed arrays form a second set that mirrors the first, and they add E_PoleC and
        /// PromC, which have no counterpart there.
        /// </summary>
        private double[] E_PoleC, GlubC, TokC, H_PoleC, Glub_srC, Tok_srC, ChastotaC, PromC;
        /// <summary>
        /// The two route point lists start empty rather than null, so adding points needs no setup.
        /// </summary>
        List<PointLatLng> pointsRout1 = new List<PointLatLng>();
        List<PointLatLng> pointsRout2 = new List<PointLatLng>();
        private int markerindeks = 0;
        private bool IsFileLoad = false;
        private string openfilename;
        private string pashGet = "";
        double posClick = 0,
            posClickOld = 0,
            posClickC = 0,
            posClickOldC = 0,
            posClickM1 = 0,
            posClickM2 = 0;
        private bool focGrafik = false;
        /// <summary>
        /// The overlays, markers and routes start null and are not created in Load.
        /// </summary>
        private GMapOverlay markers;
        private GMapOverlay markers2;
        private GMapOverlay markersC;
        private GMapOverlay markersErorr;
        private GMapMarker marker;
        private GMapMarker marker2;
        private GMapMarker markerC;
        private GMapMarker markerErorr;
        private GMapRoute route1;
        private GMapRoute route2;
        private bool Compare = false;
        private bool analizGraf = false;
        /// <summary>
        /// CurDir is read once, when the field initializers run at construction, so later changes
        /// to the process working directory do not move the resource paths built from it.
        /// </summary>
        string CurDir = Environment.CurrentDirectory;
        private InTheHand.Net.Sockets.BluetoothClient _cli;        
        InTheHand.Net.Sockets.BluetoothDeviceInfo device = null;
        private BluetoothDeviceInfo[] bluetoothDeviceInfos;
        private List<BluetoothDeviceInfo> deviceInfos = new List<BluetoothDeviceInfo>();
        private BluetoothEndPoint ep;
        /// <summary>
        /// BluetoothService.SerialPort is the standard Serial Port Profile service class, the one
        /// used for serial-style RFCOMM links.
        /// </summary>
        private Guid serviceClass = BluetoothService.SerialPort;
        /// <summary>
        /// The marker paths are relative until Load prepends CurDir. For example, a CurDir of
        /// C:\App turns blueMarkerFile into C:\App/Marker/BlueMarker.png. Forward slashes, which
        /// Windows reads too, because GDI+ under Mono reads no backslash.
        /// </summary>
        string blueMarkerFile = @"/Marker/BlueMarker.png";
        string redMarkerFile = @"/Marker/RedMarker.png";
        string greenMarkerFile = @"/Marker/GreenMarker.png";
        string saveXl = "";
        string path = "";
        private int i = 0;
        /// <summary>
        /// Serial number, software version and file count of the instrument, filled by the INFO
        /// handshake.
        /// </summary>
        string SNumber = "";
        string VersionPO = "";
        string CountFile = "";
        /// <summary>
        /// The maxima start at zero, so any maximum search that begins from them ignores
        /// all-negative data.
        /// </summary>
        private double maxE = 0;
        private double maxH = 0;
        private double maxG = 0;
        private double maxT = 0;
        private double StartP = 0;
        private double EndP = 0;
        /// <summary>
        /// The print document is created here, but its page settings and PrintPage handler are
        /// attached only in Load.
        /// </summary>
        PrintDocument pd = new PrintDocument();
        private System.ComponentModel.IContainer components = null;

        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolProgressBar;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem картаToolStripMenuItem;
        private ToolStripMenuItem googleMapToolStripMenuItem;
        private ToolStripMenuItem yandexMapToolStripMenuItem;
        private ToolStripMenuItem графикToolStripMenuItem;
        private ToolStripMenuItem ToolStripHpole;
        private ToolStripMenuItem ToolStripTok;
        private ToolStripStatusLabel lbStatusAllDot;
        private ToolStripStatusLabel lbStatusNowDot;
        private ToolStripMenuItem данныеToolStripMenuItem;
        private ToolStripMenuItem ReadToPCToolStripMenuItem;
        private ToolStripMenuItem ToolStripExportExcel;
        private ToolStripMenuItem соединениеToolStripMenuItem;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolSNumber;
        private ToolStripStatusLabel toolVPO;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolSerNumber;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel toolCountFile;
        private ToolStripMenuItem окноToolStripMenuItem;
        private ToolStripMenuItem mapOnlyToolStripMenuItem;
        private ToolStripMenuItem chartOnlyToolStripMenuItem;
        private ToolStripMenuItem mapBesideChartToolStripMenuItem;
        private ToolStripMenuItem ToolStripLoadF;
        private OpenFileDialog openFileDialog;
        private ToolStripMenuItem openStreetMapToolStripMenuItem;
        private ToolStripMenuItem ToolStripGlub;
        private Panel panel1;
        private GMapControl gMapControl1;
        private Panel panel2;
        private ToolStripMenuItem ToolStripСompare;
        private ToolStripMenuItem выходToolStripMenuItem;
        private ToolStripMenuItem ToolStripLegenda;
        private ToolStripMenuItem mapOverChartToolStripMenuItem;
        private ToolStripMenuItem справкаToolStripMenuItem;
        private ToolStripMenuItem опрограммеToolStripMenuItem;
        private ToolStripMenuItem помощьToolStripMenuItem;
        private ToolStripMenuItem googleSatelliteToolStripMenuItem;
        private ToolStripMenuItem печатьToolStripMenuItem;
        private ToolStripMenuItem печатьToolStripMenuItem1;
        private ToolStripMenuItem настройкаToolStripMenuItem;
        private ToolStripMenuItem предпросмотрСтраницыToolStripMenuItem;
        private PageSetupDialog pageSetupDialog1;
        private PrintDialog printDialog1;
        private PrintPreviewDialog printPreviewDialog1;
        private PageSetupDialog pageSetupDialog2;
        private ToolStripMenuItem MenuRoutes;
        private ToolStripMenuItem Menudel;
        private ToolStripMenuItem анализГрафикаToolStripMenuItem;
        private ToolStripMenuItem analizeAnable;
        private ToolStripMenuItem максимальныйМасштабToolStripMenuItem;
        private ToolStripMenuItem масштабПоУмолчаниюToolStripMenuItem1;
        private ToolStripMenuItem grSetkaMenuItem;
        private ToolStripMenuItem googleHybridToolStripMenuItem;
        private ToolStripMenuItem yandexHybridToolStripMenuItem;
        private SerialPort serialPort1;
        private ToolStripStatusLabel toolCountFilePak;
        private ToolStripMenuItem проверитьОбновлениеToolStripMenuItem;
        private Chart chGrafik;
        private ToolStripMenuItem ToolStripEpole;
        private ToolStripMenuItem newBluetoothToolStripMenuItem;
        private ToolStripMenuItem экспортВgdbToolStripMenuItem;
        private ToolStripMenuItem kMLToolStripMenuItem;
        private ToolStripMenuItem расстояниеМежду2ТочкамиToolStripMenuItem;
        private ToolStripMenuItem расстояниеОтНачальнойТочкиToolStripMenuItem;
        private ContextMenuStrip menuMouseClick;
        private ToolStripMenuItem показатьНаКартеToolStripMenuItem;

        /// <summary>
        /// InitializeComponent must run first, because it creates every designer control that Load
        /// and the menu handlers use.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load runs once, before the form is first shown, and prepares paths, the version file,
        /// chart styling, the map and printing in that order.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // Each path is prefixed exactly once here, so running this handler a second time would
            // prepend CurDir twice.
            path = CurDir + path;
            blueMarkerFile = CurDir + blueMarkerFile;
            redMarkerFile = CurDir + redMarkerFile;
            greenMarkerFile = CurDir + greenMarkerFile;
            // A failure while reading the version or writing the file only shows a message, and
            // the rest of Load still runs.
            try
            {
                string version = typeof(frmMain).Assembly.GetName().Version.ToString();
                this.Text = "Работа с картами онлайн К3 V " + version;

                // The relative name resolves against the current directory, which is the same
                // folder the writer below uses, so the old file is removed before the new one is
                // written.
                if (File.Exists("Version.txt"))
                {
                    File.Delete("Version.txt");
                }
                // Passing false for append overwrites any existing file. Encoding.Default is the
                // system ANSI code page, so the version text is written in that encoding.
                using (StreamWriter fileSave = new StreamWriter(Environment.CurrentDirectory + "\\Version.txt", false, System.Text.Encoding.Default))
                {
                    fileSave.WriteLine(version);
                    fileSave.Close();
                }
            }
            catch
            {
                MessageBox.Show("Ошибка определения версии программы.");
            }
            // The status strip starts red before any connection is made, since Connect is still
            // false.
            statusStrip1.BackColor = Color.Red;
            // chGrafik_MouseEnter runs when the pointer enters the chart.
            chGrafik.MouseEnter += new EventHandler(chGrafik_MouseEnter);
            // Wheel events are routed through the form, so this_MouseWheel receives them wherever
            // the form has focus.
            this.MouseWheel += new MouseEventHandler(this_MouseWheel);
            toolVPO.Text = "Версия ПО: 0.00";
            toolSerNumber.Text = "Серийный номер: 000000000";
            toolCountFile.Text = "Файлы в приборе: 000000";
            toolCountFilePak.Text = "Пакеты фала: 0";
            // All three quantity menu items start checked, matching the series that are shown by
            // default.
            ToolStripHpole.Checked = true;
            ToolStripGlub.Checked = true;
            ToolStripTok.Checked = true;
            ToolStripLegenda.Checked = true;
            // The items are checked but disabled at start, so the user cannot toggle them until
            // other code enables them. The E-field item is hidden entirely.
            ToolStripHpole.Enabled = false;
            ToolStripTok.Enabled = false;
            ToolStripGlub.Enabled = false;
            ToolStripEpole.Visible = false;
            // Series 0 to 3 are the main quantities: depth in metres (black), current in milliamps
            // (blue), E field (red, kept out of the legend) and H field (green).
            chGrafik.Series[0].LegendText = "Глубина, м";
            chGrafik.Series[0].Color = Color.Black;
            chGrafik.Series[0].BorderWidth = 3;
            chGrafik.Series[1].LegendText = "Ток, мА";
            chGrafik.Series[1].Color = Color.Blue;
            chGrafik.Series[1].BorderWidth = 3;
            chGrafik.Series[2].LegendText = "Е поле";
            chGrafik.Series[2].Color = Color.Red;
            chGrafik.Series[2].BorderWidth = 3;
            chGrafik.Series[2].IsVisibleInLegend = false;
            chGrafik.Series[3].LegendText = "H поле";
            chGrafik.Series[3].Color = Color.Green;
            chGrafik.Series[3].BorderWidth = 3;
            // Series 4 to 7 reuse the colours of series 2, 3, 0 and 1 with a thicker border of 6.
            // They start disabled, and series 4 is also kept out of the legend.
            chGrafik.Series[4].Color = Color.Red;
            chGrafik.Series[4].Enabled = false;
            chGrafik.Series[4].IsVisibleInLegend = false;
            chGrafik.Series[4].BorderWidth = 6;
            chGrafik.Series[4].IsVisibleInLegend = false;
            chGrafik.Series[5].Color = Color.Green;
            chGrafik.Series[5].Enabled = false;
            chGrafik.Series[5].BorderWidth = 6;
            chGrafik.Series[6].Color = Color.Black;
            chGrafik.Series[6].Enabled = false;
            chGrafik.Series[6].BorderWidth = 6;
            chGrafik.Series[7].Color = Color.Blue;
            chGrafik.Series[7].Enabled = false;
            chGrafik.Series[7].BorderWidth = 6;
            chGrafik.ChartAreas[0].CursorX.AutoScroll = true;
            chGrafik.ChartAreas[0].AxisX.ScrollBar.Enabled = true;
            // Each pair of series gets the same marker: circles for 0 and 6, triangles for 1 and
            // 7, squares for 2 and 4, and diamonds for 3 and 5. MarkerColor copies the series
            // colour set above, so the colour must be assigned before this block.
            chGrafik.Series[0].IsValueShownAsLabel = false;
            chGrafik.Series[0].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            chGrafik.Series[0].MarkerSize = 12;
            chGrafik.Series[0].MarkerColor = chGrafik.Series[0].Color;
            chGrafik.Series[0].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[6].IsValueShownAsLabel = false;
            chGrafik.Series[6].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
            chGrafik.Series[6].MarkerSize = 12;
            chGrafik.Series[6].MarkerColor = chGrafik.Series[6].Color;
            chGrafik.Series[6].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[1].IsValueShownAsLabel = false;
            chGrafik.Series[1].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Triangle;
            chGrafik.Series[1].MarkerSize = 12;
            chGrafik.Series[1].MarkerColor = chGrafik.Series[1].Color;
            chGrafik.Series[1].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[7].IsValueShownAsLabel = false;
            chGrafik.Series[7].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Triangle;
            chGrafik.Series[7].MarkerSize = 12;
            chGrafik.Series[7].MarkerColor = chGrafik.Series[7].Color;
            chGrafik.Series[7].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[2].IsValueShownAsLabel = false;
            chGrafik.Series[2].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
            chGrafik.Series[2].MarkerSize = 12;
            chGrafik.Series[2].MarkerColor = chGrafik.Series[2].Color;
            chGrafik.Series[2].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[4].IsValueShownAsLabel = false;
            chGrafik.Series[4].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Square;
            chGrafik.Series[4].MarkerSize = 12;
            chGrafik.Series[4].MarkerColor = chGrafik.Series[4].Color;
            chGrafik.Series[4].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[3].IsValueShownAsLabel = false;
            chGrafik.Series[3].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
            chGrafik.Series[3].MarkerSize = 12;
            chGrafik.Series[3].MarkerColor = chGrafik.Series[3].Color;
            chGrafik.Series[3].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            chGrafik.Series[5].IsValueShownAsLabel = false;
            chGrafik.Series[5].MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Diamond;
            chGrafik.Series[5].MarkerSize = 12;
            chGrafik.Series[5].MarkerColor = chGrafik.Series[5].Color;
            chGrafik.Series[5].Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            // The user cursor and drag-selection are turned off while the X axis stays zoomable,
            // so zooming is left to code rather than mouse selection.
            this.chGrafik.ChartAreas[0].CursorX.IsUserEnabled = false;
            this.chGrafik.ChartAreas[0].CursorX.IsUserSelectionEnabled = false;
            this.chGrafik.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            this.chGrafik.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
            this.chGrafik.ChartAreas[0].AxisX.ScrollBar.Axis.ScaleView.Zoomable = true;
            // The provider follows the designer check state of the Yandex item, and Google is the
            // fallback whenever that item is unchecked.
            if (yandexMapToolStripMenuItem.Checked)
            {
                yandexMapToolStripMenuItem_Click(sender, e);
            }
            else
            {
                googleMapToolStripMenuItem_Click(sender, e);
            }
            // The check is set before its click handler is called, so the handler sees the item as
            // already checked.
            mapBesideChartToolStripMenuItem.Checked = true;
            mapBesideChartToolStripMenuItem_Click(sender, e);
            // The map is dragged with the left button.
            gMapControl1.CanDragMap = true;
            gMapControl1.DragButton = MouseButtons.Left;
            // Tiles are drawn in grayscale, which lets the coloured markers and routes stand out.
            gMapControl1.GrayScaleMode = true;
            gMapControl1.MarkersEnabled = true;
            // The wheel zooms at the mouse position and re-centres the map there.
            gMapControl1.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            gMapControl1.NegativeMode = false;
            gMapControl1.PolygonsEnabled = true;
            gMapControl1.RoutesEnabled = true;
            // The default page is landscape with all four margins at zero, so PD_PrintPage
            // receives the full page area.
            pd.DefaultPageSettings.Landscape = true;
            pd.DefaultPageSettings.Margins.Bottom = 0;
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.DefaultPageSettings.Margins.Right = 0;
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.PrintPage += PD_PrintPage;
            // Routes start enabled, while the chart grid item and all chart grid lines start off.
            MenuRoutes.Checked = true;
            grSetkaMenuItem.Checked = false;
            chGrafik.ChartAreas[0].AxisY.MinorGrid.Enabled = false;
            // The minor Y grid gets an interval of 1, but it is disabled here, so the interval
            // only matters once other code enables the grid.
            chGrafik.ChartAreas[0].AxisY.MinorGrid.Interval = 1;
            chGrafik.ChartAreas[0].AxisY.MajorGrid.Enabled = false;
            chGrafik.ChartAreas[0].AxisX.MajorGrid.Enabled = false;
        }

        /// <summary>
        /// Toggles the H-field pair, series 3 and its partner series 5, using the menu item's own
        /// Checked flag as the current state.
        /// </summary>
        private void ToolStripHpole_Click(object sender, EventArgs e)
        {
            // A checked item means the pair is showing, so this branch unchecks the item and hides
            // both series and their legend entries.
            if (ToolStripHpole.Checked)
            {
                ToolStripHpole.Checked = false;
                chGrafik.Series[3].IsVisibleInLegend = false;
                chGrafik.Series[3].Enabled = false;
                chGrafik.Series[5].IsVisibleInLegend = false;
                chGrafik.Series[5].Enabled = false;
                // MaxChart runs after the Enabled flags change, so it works with the reduced set
                // of series.
                MaxChart();
            }
            else
            {
                ToolStripHpole.Checked = true;
                chGrafik.Series[3].IsVisibleInLegend = true;
                chGrafik.Series[3].Enabled = true;
                // Series 5 is switched on but kept out of the legend, so only series 3 labels the
                // H field.
                chGrafik.Series[5].Enabled = true;
                chGrafik.Series[5].IsVisibleInLegend = false;
                MaxChart();
                // Only the show path forces the chart area visible and refreshes the chart, so a
                // chart area that other code has hidden becomes visible again when the H field is
                // switched back on.
                chGrafik.ChartAreas[0].Visible = true;
                chGrafik.Refresh();
            }
        }
    }
}
