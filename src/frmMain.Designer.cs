namespace WindowsFormsApplication1
{
    partial class frmMain
    {
        #region Код, автоматически созданный конструктором форм Windows Forms

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.lbStatusAllDot = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbStatusNowDot = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolVPO = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolSerNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolCountFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolSNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolCountFilePak = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.данныеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLoadF = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripСompare = new System.Windows.Forms.ToolStripMenuItem();
            this.ReadToPCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripExportExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.расстояниеМежду2ТочкамиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.расстояниеОтНачальнойТочкиToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.экспортВgdbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.печатьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.печатьToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.настройкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.предпросмотрСтраницыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.картаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleSatelliteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleHybridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yandexMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.yandexHybridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openStreetMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRoutes = new System.Windows.Forms.ToolStripMenuItem();
            this.Menudel = new System.Windows.Forms.ToolStripMenuItem();
            this.графикToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripGlub = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripTok = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripHpole = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripEpole = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripLegenda = new System.Windows.Forms.ToolStripMenuItem();
            this.grSetkaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.анализГрафикаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analizeAnable = new System.Windows.Forms.ToolStripMenuItem();
            this.максимальныйМасштабToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.масштабПоУмолчаниюToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.соединениеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newBluetoothToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.окноToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chartOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapBesideChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mapOverChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.справкаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.помощьToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.проверитьОбновлениеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.опрограммеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gMapControl1 = new GMap.NET.WindowsForms.GMapControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chGrafik = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.menuMouseClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.показатьНаКартеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.pageSetupDialog2 = new System.Windows.Forms.PageSetupDialog();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.menuMouseClick.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolProgressBar,
            this.lbStatusAllDot,
            this.lbStatusNowDot,
            this.toolStripStatusLabel1,
            this.toolVPO,
            this.toolStripStatusLabel3,
            this.toolSerNumber,
            this.toolStripStatusLabel4,
            this.toolCountFile,
            this.toolSNumber,
            this.toolCountFilePak});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolProgressBar
            // 
            this.toolProgressBar.Name = "toolProgressBar";
            this.toolProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // lbStatusAllDot
            // 
            this.lbStatusAllDot.Name = "lbStatusAllDot";
            this.lbStatusAllDot.Text = "Точек всего: 0";
            // 
            // lbStatusNowDot
            // 
            this.lbStatusNowDot.Name = "lbStatusNowDot";
            this.lbStatusNowDot.Text = "Точек построено: 0";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "|";
            // 
            // toolVPO
            // 
            this.toolVPO.Name = "toolVPO";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Text = "|";
            // 
            // toolSerNumber
            // 
            this.toolSerNumber.Name = "toolSerNumber";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Text = "|";
            // 
            // toolCountFile
            // 
            this.toolCountFile.Name = "toolCountFile";
            // 
            // toolSNumber
            // 
            this.toolSNumber.Name = "toolSNumber";
            // 
            // toolCountFilePak
            // 
            this.toolCountFilePak.Name = "toolCountFilePak";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.данныеToolStripMenuItem,
            this.печатьToolStripMenuItem,
            this.картаToolStripMenuItem,
            this.графикToolStripMenuItem,
            this.соединениеToolStripMenuItem,
            this.окноToolStripMenuItem,
            this.справкаToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // данныеToolStripMenuItem
            // 
            this.данныеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripLoadF,
            this.ToolStripСompare,
            this.ReadToPCToolStripMenuItem,
            this.ToolStripExportExcel,
            this.экспортВgdbToolStripMenuItem,
            this.kMLToolStripMenuItem,
            this.выходToolStripMenuItem});
            this.данныеToolStripMenuItem.Name = "данныеToolStripMenuItem";
            this.данныеToolStripMenuItem.Text = "Данные";
            // 
            // ToolStripLoadF
            // 
            this.ToolStripLoadF.Name = "ToolStripLoadF";
            this.ToolStripLoadF.Text = "Работа с файлом";
            this.ToolStripLoadF.Click += new System.EventHandler(this.ToolStripLoadF_Click);
            // 
            // ToolStripСompare
            // 
            this.ToolStripСompare.Name = "ToolStripСompare";
            this.ToolStripСompare.Text = "Сравнение";
            this.ToolStripСompare.Click += new System.EventHandler(this.ToolStripСompare_Click);
            // 
            // ReadToPCToolStripMenuItem
            // 
            this.ReadToPCToolStripMenuItem.Name = "ReadToPCToolStripMenuItem";
            this.ReadToPCToolStripMenuItem.Text = "Считать файлы с прибора";
            this.ReadToPCToolStripMenuItem.Click += new System.EventHandler(this.ReadToPCToolStripMenuItem_Click_1);
            // 
            // ToolStripExportExcel
            // 
            this.ToolStripExportExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.расстояниеМежду2ТочкамиToolStripMenuItem,
            this.расстояниеОтНачальнойТочкиToolStripMenuItem});
            this.ToolStripExportExcel.Name = "ToolStripExportExcel";
            this.ToolStripExportExcel.Text = "Экспорт в Excel";
            this.ToolStripExportExcel.Click += new System.EventHandler(this.ToolStripExportExcel_Click);
            // 
            // расстояниеМежду2ТочкамиToolStripMenuItem
            // 
            this.расстояниеМежду2ТочкамиToolStripMenuItem.Name = "расстояниеМежду2ТочкамиToolStripMenuItem";
            this.расстояниеМежду2ТочкамиToolStripMenuItem.Text = "Расстояние между 2 точками";
            this.расстояниеМежду2ТочкамиToolStripMenuItem.Click += new System.EventHandler(this.расстояниеМежду2ТочкамиToolStripMenuItem_Click);
            // 
            // расстояниеОтНачальнойТочкиToolStripMenuItem
            // 
            this.расстояниеОтНачальнойТочкиToolStripMenuItem.Name = "расстояниеОтНачальнойТочкиToolStripMenuItem";
            this.расстояниеОтНачальнойТочкиToolStripMenuItem.Text = "Расстояние от начальной точки";
            this.расстояниеОтНачальнойТочкиToolStripMenuItem.Click += new System.EventHandler(this.расстояниеОтНачальнойТочкиToolStripMenuItem_Click);
            // 
            // экспортВgdbToolStripMenuItem
            // 
            this.экспортВgdbToolStripMenuItem.Name = "экспортВgdbToolStripMenuItem";
            this.экспортВgdbToolStripMenuItem.Text = "Экспорт в gdb";
            this.экспортВgdbToolStripMenuItem.Click += new System.EventHandler(this.экспортВgdbToolStripMenuItem_Click);
            // 
            // kMLToolStripMenuItem
            // 
            this.kMLToolStripMenuItem.Name = "kMLToolStripMenuItem";
            this.kMLToolStripMenuItem.Text = "Экспорт в KML";
            this.kMLToolStripMenuItem.Click += new System.EventHandler(this.kMLToolStripMenuItem_Click);
            // 
            // выходToolStripMenuItem
            // 
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            this.выходToolStripMenuItem.Text = "Выход";
            this.выходToolStripMenuItem.Click += new System.EventHandler(this.выходToolStripMenuItem_Click);
            // 
            // печатьToolStripMenuItem
            // 
            this.печатьToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.печатьToolStripMenuItem1,
            this.настройкаToolStripMenuItem,
            this.предпросмотрСтраницыToolStripMenuItem});
            this.печатьToolStripMenuItem.Name = "печатьToolStripMenuItem";
            this.печатьToolStripMenuItem.Text = "Печать";
            // 
            // печатьToolStripMenuItem1
            // 
            this.печатьToolStripMenuItem1.Name = "печатьToolStripMenuItem1";
            this.печатьToolStripMenuItem1.Text = "Печать";
            this.печатьToolStripMenuItem1.Click += new System.EventHandler(this.печатьToolStripMenuItem1_Click);
            // 
            // настройкаToolStripMenuItem
            // 
            this.настройкаToolStripMenuItem.Name = "настройкаToolStripMenuItem";
            this.настройкаToolStripMenuItem.Text = "Настройка";
            this.настройкаToolStripMenuItem.Click += new System.EventHandler(this.настройкаToolStripMenuItem_Click);
            // 
            // предпросмотрСтраницыToolStripMenuItem
            // 
            this.предпросмотрСтраницыToolStripMenuItem.Name = "предпросмотрСтраницыToolStripMenuItem";
            this.предпросмотрСтраницыToolStripMenuItem.Text = "Предпросмотр страницы";
            this.предпросмотрСтраницыToolStripMenuItem.Click += new System.EventHandler(this.предпросмотрСтраницыToolStripMenuItem_Click);
            // 
            // картаToolStripMenuItem
            // 
            this.картаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.googleMapToolStripMenuItem,
            this.googleSatelliteToolStripMenuItem,
            this.googleHybridToolStripMenuItem,
            this.yandexMapToolStripMenuItem,
            this.yandexHybridToolStripMenuItem,
            this.openStreetMapToolStripMenuItem,
            this.MenuRoutes,
            this.Menudel});
            this.картаToolStripMenuItem.Name = "картаToolStripMenuItem";
            this.картаToolStripMenuItem.Text = "Карта";
            // 
            // googleMapToolStripMenuItem
            // 
            this.googleMapToolStripMenuItem.Name = "googleMapToolStripMenuItem";
            this.googleMapToolStripMenuItem.Text = "Google карта";
            this.googleMapToolStripMenuItem.Click += new System.EventHandler(this.googleMapToolStripMenuItem_Click);
            // 
            // googleSatelliteToolStripMenuItem
            // 
            this.googleSatelliteToolStripMenuItem.Name = "googleSatelliteToolStripMenuItem";
            this.googleSatelliteToolStripMenuItem.Text = "Google спутник";
            this.googleSatelliteToolStripMenuItem.Click += new System.EventHandler(this.googleSatelliteToolStripMenuItem_Click);
            // 
            // googleHybridToolStripMenuItem
            // 
            this.googleHybridToolStripMenuItem.Name = "googleHybridToolStripMenuItem";
            this.googleHybridToolStripMenuItem.Text = "Google гибрид";
            this.googleHybridToolStripMenuItem.Click += new System.EventHandler(this.googleHybridToolStripMenuItem_Click);
            // 
            // yandexMapToolStripMenuItem
            // 
            this.yandexMapToolStripMenuItem.Name = "yandexMapToolStripMenuItem";
            this.yandexMapToolStripMenuItem.Text = "Яндекс карта";
            this.yandexMapToolStripMenuItem.Click += new System.EventHandler(this.yandexMapToolStripMenuItem_Click);
            // 
            // yandexHybridToolStripMenuItem
            // 
            this.yandexHybridToolStripMenuItem.Name = "yandexHybridToolStripMenuItem";
            this.yandexHybridToolStripMenuItem.Text = "Яндекс гибрид";
            this.yandexHybridToolStripMenuItem.Click += new System.EventHandler(this.yandexHybridToolStripMenuItem_Click);
            // 
            // openStreetMapToolStripMenuItem
            // 
            this.openStreetMapToolStripMenuItem.Name = "openStreetMapToolStripMenuItem";
            this.openStreetMapToolStripMenuItem.Text = "OpenStreetMap";
            this.openStreetMapToolStripMenuItem.Click += new System.EventHandler(this.openStreetMapToolStripMenuItem_Click);
            // 
            // MenuRoutes
            // 
            this.MenuRoutes.Name = "MenuRoutes";
            this.MenuRoutes.Text = "Маршруты";
            this.MenuRoutes.Click += new System.EventHandler(this.MenuRoutes_Click);
            // 
            // Menudel
            // 
            this.Menudel.Name = "Menudel";
            this.Menudel.Text = "Удалить отметки";
            this.Menudel.Click += new System.EventHandler(this.Menudel_Click);
            // 
            // графикToolStripMenuItem
            // 
            this.графикToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripGlub,
            this.ToolStripTok,
            this.ToolStripHpole,
            this.ToolStripEpole,
            this.ToolStripLegenda,
            this.grSetkaMenuItem,
            this.анализГрафикаToolStripMenuItem});
            this.графикToolStripMenuItem.Name = "графикToolStripMenuItem";
            this.графикToolStripMenuItem.Text = "График";
            // 
            // ToolStripGlub
            // 
            this.ToolStripGlub.Name = "ToolStripGlub";
            this.ToolStripGlub.Text = "Глубина";
            this.ToolStripGlub.Click += new System.EventHandler(this.ToolStripGlub_Click);
            // 
            // ToolStripTok
            // 
            this.ToolStripTok.Name = "ToolStripTok";
            this.ToolStripTok.Text = "Ток";
            this.ToolStripTok.Click += new System.EventHandler(this.ToolStripTok_Click);
            // 
            // ToolStripHpole
            // 
            this.ToolStripHpole.Name = "ToolStripHpole";
            this.ToolStripHpole.Text = "H поле";
            this.ToolStripHpole.Click += new System.EventHandler(this.ToolStripHpole_Click);
            // 
            // ToolStripEpole
            // 
            this.ToolStripEpole.Name = "ToolStripEpole";
            this.ToolStripEpole.Text = "E поле";
            // 
            // ToolStripLegenda
            // 
            this.ToolStripLegenda.Name = "ToolStripLegenda";
            this.ToolStripLegenda.Text = "Легенда";
            this.ToolStripLegenda.Click += new System.EventHandler(this.ToolStripLegenda_Click);
            // 
            // grSetkaMenuItem
            // 
            this.grSetkaMenuItem.Name = "grSetkaMenuItem";
            this.grSetkaMenuItem.Text = "Сетка";
            this.grSetkaMenuItem.Click += new System.EventHandler(this.grSetkaMenuItem_Click);
            // 
            // анализГрафикаToolStripMenuItem
            // 
            this.анализГрафикаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.analizeAnable,
            this.максимальныйМасштабToolStripMenuItem,
            this.масштабПоУмолчаниюToolStripMenuItem1});
            this.анализГрафикаToolStripMenuItem.Name = "анализГрафикаToolStripMenuItem";
            this.анализГрафикаToolStripMenuItem.Text = "Анализ графика";
            // 
            // analizeAnable
            // 
            this.analizeAnable.Name = "analizeAnable";
            this.analizeAnable.Text = "Выделение диапазона";
            this.analizeAnable.Click += new System.EventHandler(this.analizeAnable_Click);
            // 
            // максимальныйМасштабToolStripMenuItem
            // 
            this.максимальныйМасштабToolStripMenuItem.Name = "максимальныйМасштабToolStripMenuItem";
            this.максимальныйМасштабToolStripMenuItem.Text = "Максимальный масштаб";
            this.максимальныйМасштабToolStripMenuItem.Click += new System.EventHandler(this.максимальныйМасштабToolStripMenuItem_Click);
            // 
            // масштабПоУмолчаниюToolStripMenuItem1
            // 
            this.масштабПоУмолчаниюToolStripMenuItem1.Name = "масштабПоУмолчаниюToolStripMenuItem1";
            this.масштабПоУмолчаниюToolStripMenuItem1.Text = "Масштаб по умолчанию";
            this.масштабПоУмолчаниюToolStripMenuItem1.Click += new System.EventHandler(this.масштабПоУмолчаниюToolStripMenuItem1_Click);
            // 
            // соединениеToolStripMenuItem
            // 
            this.соединениеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newBluetoothToolStripMenuItem});
            this.соединениеToolStripMenuItem.Name = "соединениеToolStripMenuItem";
            this.соединениеToolStripMenuItem.Text = "Соединение";
            // 
            // newBluetoothToolStripMenuItem
            // 
            this.newBluetoothToolStripMenuItem.Name = "newBluetoothToolStripMenuItem";
            this.newBluetoothToolStripMenuItem.Text = "Bluetooth";
            this.newBluetoothToolStripMenuItem.Click += new System.EventHandler(this.newBluetoothToolStripMenuItem_Click);
            // 
            // окноToolStripMenuItem
            // 
            this.окноToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mapOnlyToolStripMenuItem,
            this.chartOnlyToolStripMenuItem,
            this.mapBesideChartToolStripMenuItem,
            this.mapOverChartToolStripMenuItem});
            this.окноToolStripMenuItem.Name = "окноToolStripMenuItem";
            this.окноToolStripMenuItem.Text = "Окно";
            // 
            // mapOnlyToolStripMenuItem
            // 
            this.mapOnlyToolStripMenuItem.Name = "mapOnlyToolStripMenuItem";
            this.mapOnlyToolStripMenuItem.Text = "Карта";
            this.mapOnlyToolStripMenuItem.Click += new System.EventHandler(this.mapOnlyToolStripMenuItem_Click);
            // 
            // chartOnlyToolStripMenuItem
            // 
            this.chartOnlyToolStripMenuItem.Name = "chartOnlyToolStripMenuItem";
            this.chartOnlyToolStripMenuItem.Text = "График";
            this.chartOnlyToolStripMenuItem.Click += new System.EventHandler(this.chartOnlyToolStripMenuItem_Click);
            // 
            // mapBesideChartToolStripMenuItem
            // 
            this.mapBesideChartToolStripMenuItem.Name = "mapBesideChartToolStripMenuItem";
            this.mapBesideChartToolStripMenuItem.Text = "Карта и график рядом";
            this.mapBesideChartToolStripMenuItem.Click += new System.EventHandler(this.mapBesideChartToolStripMenuItem_Click);
            // 
            // mapOverChartToolStripMenuItem
            // 
            this.mapOverChartToolStripMenuItem.Name = "mapOverChartToolStripMenuItem";
            this.mapOverChartToolStripMenuItem.Text = "Карта над графиком";
            this.mapOverChartToolStripMenuItem.Click += new System.EventHandler(this.mapOverChartToolStripMenuItem_Click);
            // 
            // справкаToolStripMenuItem
            // 
            this.справкаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.помощьToolStripMenuItem,
            this.проверитьОбновлениеToolStripMenuItem,
            this.опрограммеToolStripMenuItem});
            this.справкаToolStripMenuItem.Name = "справкаToolStripMenuItem";
            this.справкаToolStripMenuItem.Text = "Справка";
            // 
            // помощьToolStripMenuItem
            // 
            this.помощьToolStripMenuItem.Name = "помощьToolStripMenuItem";
            this.помощьToolStripMenuItem.Text = "Помощь";
            this.помощьToolStripMenuItem.Click += new System.EventHandler(this.помощьToolStripMenuItem_Click);
            // 
            // проверитьОбновлениеToolStripMenuItem
            // 
            this.проверитьОбновлениеToolStripMenuItem.Name = "проверитьОбновлениеToolStripMenuItem";
            this.проверитьОбновлениеToolStripMenuItem.Text = "Проверить обновление";
            this.проверитьОбновлениеToolStripMenuItem.Click += new System.EventHandler(this.проверитьОбновлениеToolStripMenuItem_Click);
            // 
            // опрограммеToolStripMenuItem
            // 
            this.опрограммеToolStripMenuItem.Name = "опрограммеToolStripMenuItem";
            this.опрограммеToolStripMenuItem.Text = "О программе";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gMapControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 654);
            this.panel1.TabIndex = 2;
            // 
            // gMapControl1
            // 
            this.gMapControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gMapControl1.Location = new System.Drawing.Point(0, 0);
            this.gMapControl1.MaxZoom = 21;
            this.gMapControl1.MinZoom = 1;
            this.gMapControl1.Name = "gMapControl1";
            this.gMapControl1.Size = new System.Drawing.Size(592, 654);
            this.gMapControl1.TabIndex = 0;
            this.gMapControl1.Zoom = 10;
            this.gMapControl1.OnMarkerClick += this.gMapControl1_OnMarkerClick_1;
            this.gMapControl1.OnMarkerLeave += this.gMapControl1_OnMarkerLeave;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chGrafik);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(592, 24);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(592, 654);
            this.panel2.TabIndex = 3;
            // 
            // chGrafik
            // 
            chartArea1.Name = "ChartArea1";
            this.chGrafik.ChartAreas.Add(chartArea1);
            this.chGrafik.ContextMenuStrip = this.menuMouseClick;
            this.chGrafik.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chGrafik.Legends.Add(legend1);
            this.chGrafik.Location = new System.Drawing.Point(0, 0);
            this.chGrafik.Name = "chGrafik";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series1.Name = "Series1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series2.Name = "Series2";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series3.Name = "Series3";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series4.Name = "Series4";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series5.Name = "Series7";
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series6.Name = "Series5";
            series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series7.Name = "Series6";
            series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series8.Name = "Series8";
            this.chGrafik.Series.Add(series1);
            this.chGrafik.Series.Add(series2);
            this.chGrafik.Series.Add(series3);
            this.chGrafik.Series.Add(series4);
            this.chGrafik.Series.Add(series5);
            this.chGrafik.Series.Add(series6);
            this.chGrafik.Series.Add(series7);
            this.chGrafik.Series.Add(series8);
            this.chGrafik.Size = new System.Drawing.Size(592, 654);
            this.chGrafik.TabIndex = 0;
            this.chGrafik.Titles.Add(title1);
            this.chGrafik.Titles.Add(title2);
            this.chGrafik.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chGrafik_MouseClick);
            this.chGrafik.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chGrafik_MouseDown);
            this.chGrafik.MouseLeave += new System.EventHandler(this.chGrafik_MouseLeave);
            this.chGrafik.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chGrafik_MouseMove);
            this.chGrafik.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chGrafik_MouseUp);
            // 
            // menuMouseClick
            // 
            this.menuMouseClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.показатьНаКартеToolStripMenuItem});
            this.menuMouseClick.Name = "menuMouseClick";
            // 
            // показатьНаКартеToolStripMenuItem
            // 
            this.показатьНаКартеToolStripMenuItem.Name = "показатьНаКартеToolStripMenuItem";
            this.показатьНаКартеToolStripMenuItem.Text = "Показать на карте";
            this.показатьНаКартеToolStripMenuItem.Click += new System.EventHandler(this.показатьНаКартеToolStripMenuItem_Click);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            // 
            // serialPort1
            // 
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 700);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = "Работа с картами онлайн К3";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.menuMouseClick.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
