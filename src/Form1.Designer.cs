using System.Windows.Forms;

namespace Microreader_Demo_Software
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tIOnlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.AutoComPortSearch_checkBox = new System.Windows.Forms.CheckBox();
            this.ComPort_comboBox = new System.Windows.Forms.ComboBox();
            this.OwnComPort = new System.Windows.Forms.ComboBox();
            this.NewComPorts = new System.Windows.Forms.ListBox();
            this.ComProgress = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.TimComPort = new System.Windows.Forms.Timer(this.components);
            this.TimContDST80 = new System.Windows.Forms.Timer(this.components);
            this.Textboxdata_Timer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.Transpotype = new System.Windows.Forms.Button();
            this.txtTRtype = new System.Windows.Forms.TextBox();
            this.btnReadPage = new System.Windows.Forms.Button();
            this.btnWritePage = new System.Windows.Forms.Button();
            this.btnrefresh = new System.Windows.Forms.Button();
            this.chkContinuous = new System.Windows.Forms.CheckBox();
            this.WriteAll = new System.Windows.Forms.CheckBox();
            this.Auto_Inc = new System.Windows.Forms.CheckBox();
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.Status_textbox = new System.Windows.Forms.TextBox();
            this.listBox3 = new System.Windows.Forms.ListBox();
            this.listBox4 = new System.Windows.Forms.ListBox();
            this.reader_data = new System.Windows.Forms.DataGridView();
            this.Hdx_readmemory = new System.Windows.Forms.DataGridView();
            this.Transpondertype1 = new System.Windows.Forms.Button();
            this.txtTRtype1 = new System.Windows.Forms.TextBox();
            this.btnReadId = new System.Windows.Forms.Button();
            this.writeid_hdx = new System.Windows.Forms.Button();
            this.HDXProgramId = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.applicationdata = new System.Windows.Forms.ComboBox();
            this.pictureBox19 = new System.Windows.Forms.PictureBox();
            this.lbl_countrycode = new System.Windows.Forms.Label();
            this.txt_countrycode = new System.Windows.Forms.TextBox();
            this.lbl_nationalid = new System.Windows.Forms.Label();
            this.txt_nationalID = new System.Windows.Forms.TextBox();
            this.lbl_iso_dec = new System.Windows.Forms.Label();
            this.setfreq = new System.Windows.Forms.CheckBox();
            this.FREQ_text = new System.Windows.Forms.TextBox();
            this.read_freq = new System.Windows.Forms.Button();
            this.highq = new System.Windows.Forms.RadioButton();
            this.lowq = new System.Windows.Forms.RadioButton();
            this.chksubcont = new System.Windows.Forms.CheckBox();
            this.autoincid = new System.Windows.Forms.CheckBox();
            this.inv_continuous = new System.Windows.Forms.CheckBox();
            this.Status_textbox1 = new System.Windows.Forms.TextBox();
            this.btnLoadXls = new System.Windows.Forms.Button();
            this.xlstatus = new System.Windows.Forms.TextBox();
            this.Xls_ID = new System.Windows.Forms.DataGridView();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.btnInventory = new System.Windows.Forms.Button();
            this.progressBar3 = new System.Windows.Forms.ProgressBar();
            this.inventory_status = new System.Windows.Forms.TextBox();
            this.listBox7 = new System.Windows.Forms.ListBox();
            this.listBox9 = new System.Windows.Forms.ListBox();
            this.listBox8 = new System.Windows.Forms.ListBox();
            this.page_num = new System.Windows.Forms.ComboBox();
            this.btnPalfiRead = new System.Windows.Forms.Button();
            this.btnPalfiWrite = new System.Windows.Forms.Button();
            this.btnLockPage = new System.Windows.Forms.Button();
            this.btnBattery = new System.Windows.Forms.Button();
            this.palfi_status = new System.Windows.Forms.TextBox();
            this.battery_info = new System.Windows.Forms.TextBox();
            this.palfi_grid = new System.Windows.Forms.DataGridView();
            this.listBox6 = new System.Windows.Forms.ListBox();
            this.listBox5 = new System.Windows.Forms.ListBox();
            this.lblAbout = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.reader_data)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Hdx_readmemory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HDXProgramId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Xls_ID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.palfi_grid)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.ComProgress.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(804, 24);
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.closeToolStripMenuItem });
            this.fileToolStripMenuItem.Text = "File";
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.aboutToolStripMenuItem, this.tIOnlineHelpToolStripMenuItem });
            this.helpToolStripMenuItem.Text = "Help";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.tIOnlineHelpToolStripMenuItem.Text = "Online Help";
            this.tIOnlineHelpToolStripMenuItem.Click += new System.EventHandler(this.tIOnlineHelpToolStripMenuItem_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1 });
            this.statusStrip1.Name = "statusStrip1";
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Text = "No COM Port available";
            //
            // COM port controls
            //
            this.AutoComPortSearch_checkBox.Location = new System.Drawing.Point(200, 2);
            this.AutoComPortSearch_checkBox.Size = new System.Drawing.Size(95, 20);
            this.AutoComPortSearch_checkBox.Text = "Auto search";
            this.ComPort_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComPort_comboBox.Location = new System.Drawing.Point(300, 1);
            this.ComPort_comboBox.Size = new System.Drawing.Size(120, 21);
            this.ComPort_comboBox.SelectedIndexChanged += new System.EventHandler(this.ComPort_comboBox_SelectedIndexChanged);
            this.OwnComPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OwnComPort.Location = new System.Drawing.Point(430, 1);
            this.OwnComPort.Size = new System.Drawing.Size(120, 21);
            this.NewComPorts.Location = new System.Drawing.Point(560, 1);
            this.NewComPorts.Size = new System.Drawing.Size(20, 20);
            this.NewComPorts.Visible = false;
            this.ComProgress.Controls.Add(this.progressBar1);
            this.ComProgress.Location = new System.Drawing.Point(590, 2);
            this.ComProgress.Size = new System.Drawing.Size(200, 20);
            this.ComProgress.Visible = false;
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBar1.Maximum = 10;
            //
            // serialPort1 and timers
            //
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            this.TimComPort.Enabled = true;
            this.TimComPort.Interval = 1000;
            this.TimComPort.Tag = "0";
            this.TimComPort.Tick += new System.EventHandler(this.TimComPort_Tick);
            this.TimContDST80.Interval = 1000;
            this.TimContDST80.Tick += new System.EventHandler(this.TimContDST80_Tick);
            this.Textboxdata_Timer.Interval = 3000;
            this.Textboxdata_Timer.Tick += new System.EventHandler(this.Textboxdata_Timer_Tick);
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(5, 26);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(780, 335);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged_1);
            //
            // tabPage1: LF read/write
            //
            this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] { this.Transpotype, this.txtTRtype, this.btnReadPage, this.btnWritePage, this.btnrefresh, this.chkContinuous, this.WriteAll, this.Auto_Inc, this.progressBar2, this.Status_textbox, this.reader_data, this.Hdx_readmemory, this.vScrollBar1, this.listBox3, this.listBox4 });
            this.tabPage1.Text = "LF Read/Write";
            this.Transpotype.Location = new System.Drawing.Point(6, 6);
            this.Transpotype.Size = new System.Drawing.Size(80, 23);
            this.Transpotype.Text = "Identify";
            this.Transpotype.Click += new System.EventHandler(this.Transpotype_Click_1);
            this.txtTRtype.Location = new System.Drawing.Point(92, 7);
            this.txtTRtype.ReadOnly = true;
            this.txtTRtype.Size = new System.Drawing.Size(260, 20);
            this.btnReadPage.Location = new System.Drawing.Point(360, 6);
            this.btnReadPage.Size = new System.Drawing.Size(70, 23);
            this.btnReadPage.Text = "Read";
            this.btnReadPage.Click += new System.EventHandler(this.btnReadPage_Click_1);
            this.btnWritePage.Location = new System.Drawing.Point(436, 6);
            this.btnWritePage.Size = new System.Drawing.Size(70, 23);
            this.btnWritePage.Text = "Write";
            this.btnWritePage.Click += new System.EventHandler(this.btnWritePage_Click_1);
            this.btnrefresh.Location = new System.Drawing.Point(512, 6);
            this.btnrefresh.Size = new System.Drawing.Size(70, 23);
            this.btnrefresh.Text = "Refresh";
            this.btnrefresh.Click += new System.EventHandler(this.btnrefresh_Click_1);
            this.chkContinuous.Location = new System.Drawing.Point(590, 8);
            this.chkContinuous.Size = new System.Drawing.Size(90, 20);
            this.chkContinuous.Text = "Continuous";
            this.WriteAll.Location = new System.Drawing.Point(6, 34);
            this.WriteAll.Size = new System.Drawing.Size(80, 20);
            this.WriteAll.Text = "Write all";
            this.Auto_Inc.Location = new System.Drawing.Point(92, 34);
            this.Auto_Inc.Size = new System.Drawing.Size(110, 20);
            this.Auto_Inc.Text = "Auto increment";
            this.progressBar2.Location = new System.Drawing.Point(210, 34);
            this.progressBar2.Maximum = 17;
            this.progressBar2.Size = new System.Drawing.Size(200, 18);
            this.progressBar2.Step = 1;
            this.Status_textbox.Location = new System.Drawing.Point(420, 33);
            this.Status_textbox.ReadOnly = true;
            this.Status_textbox.Size = new System.Drawing.Size(162, 20);
            this.reader_data.AllowUserToAddRows = false;
            this.reader_data.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { HeaderText = "Byte0", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte1", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte2", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte3", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte4", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte5", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte6", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte7", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte8", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte9", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Page", Width = 40, ReadOnly = true }, new DataGridViewCheckBoxColumn { Name = "CRC_Cal", HeaderText = "CRC", Width = 40 },
                new DataGridViewCheckBoxColumn { HeaderText = "Lock", Width = 40 } });
            this.reader_data.Location = new System.Drawing.Point(6, 60);
            this.reader_data.RowHeadersVisible = false;
            this.reader_data.Size = new System.Drawing.Size(560, 240);
            this.reader_data.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.reader_data_EditingControlShowing);
            this.reader_data.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.reader_data_CellValidated);
            this.reader_data.MouseClick += new System.Windows.Forms.MouseEventHandler(this.reader_data_MouseClick);
            this.reader_data.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.reader_data_ColumnHeaderMouseClick);
            this.Hdx_readmemory.AllowUserToAddRows = false;
            this.Hdx_readmemory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { HeaderText = "Block", Width = 45, ReadOnly = true },
                new DataGridViewTextBoxColumn { HeaderText = "Byte0", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte1", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte2", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte3", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte4", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte5", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte6", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte7", Width = 40, MaxInputLength = 2 },
                new DataGridViewCheckBoxColumn { HeaderText = "Lock", Width = 40, ReadOnly = true } });
            this.Hdx_readmemory.Location = new System.Drawing.Point(6, 60);
            this.Hdx_readmemory.RowHeadersVisible = false;
            this.Hdx_readmemory.Size = new System.Drawing.Size(560, 240);
            this.Hdx_readmemory.Visible = false;
            this.Hdx_readmemory.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Hdx_readmemory_CellMouseClick);
            this.Hdx_readmemory.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.reader_data_EditingControlShowing);
            this.vScrollBar1.Location = new System.Drawing.Point(566, 60);
            this.vScrollBar1.Size = new System.Drawing.Size(17, 240);
            this.listBox3.HorizontalScrollbar = true;
            this.listBox3.Location = new System.Drawing.Point(590, 34);
            this.listBox3.Size = new System.Drawing.Size(176, 134);
            this.listBox4.HorizontalScrollbar = true;
            this.listBox4.Location = new System.Drawing.Point(590, 172);
            this.listBox4.Size = new System.Drawing.Size(176, 134);
            //
            // tabPage2: HDX ID
            //
            this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] { this.Transpondertype1, this.txtTRtype1, this.btnReadId, this.writeid_hdx, this.inv_continuous, this.HDXProgramId, this.tableLayoutPanel1, this.setfreq, this.FREQ_text, this.read_freq, this.highq, this.lowq, this.chksubcont, this.autoincid, this.Status_textbox1, this.btnLoadXls, this.xlstatus, this.Xls_ID, this.listBox1, this.listBox2 });
            this.tabPage2.Text = "HDX ID";
            this.Transpondertype1.Location = new System.Drawing.Point(6, 6);
            this.Transpondertype1.Size = new System.Drawing.Size(80, 23);
            this.Transpondertype1.Text = "Identify";
            this.Transpondertype1.Click += new System.EventHandler(this.Transpondertype1_Click);
            this.txtTRtype1.Location = new System.Drawing.Point(92, 7);
            this.txtTRtype1.ReadOnly = true;
            this.txtTRtype1.Size = new System.Drawing.Size(260, 20);
            this.btnReadId.Location = new System.Drawing.Point(360, 6);
            this.btnReadId.Size = new System.Drawing.Size(70, 23);
            this.btnReadId.Text = "Read";
            this.btnReadId.Click += new System.EventHandler(this.btnReadPage_Click_1);
            this.writeid_hdx.Location = new System.Drawing.Point(436, 6);
            this.writeid_hdx.Size = new System.Drawing.Size(70, 23);
            this.writeid_hdx.Text = "Write ID";
            this.writeid_hdx.Click += new System.EventHandler(this.writeid_hdx_Click);
            this.inv_continuous.Location = new System.Drawing.Point(512, 8);
            this.inv_continuous.Size = new System.Drawing.Size(90, 20);
            this.inv_continuous.Text = "Continuous";
            this.HDXProgramId.AllowUserToAddRows = false;
            this.HDXProgramId.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { HeaderText = "Byte0", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte1", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte2", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte3", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte4", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte5", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte6", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte7", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Ext0", Width = 40, MaxInputLength = 2, ReadOnly = true }, new DataGridViewTextBoxColumn { HeaderText = "Ext1", Width = 40, MaxInputLength = 2, ReadOnly = true },
                new DataGridViewTextBoxColumn { HeaderText = "Page", Width = 40, ReadOnly = true }, new DataGridViewCheckBoxColumn { HeaderText = "CRC", Width = 40 },
                new DataGridViewCheckBoxColumn { HeaderText = "Lock", Width = 40 } });
            this.HDXProgramId.Location = new System.Drawing.Point(6, 34);
            this.HDXProgramId.RowHeadersVisible = false;
            this.HDXProgramId.Size = new System.Drawing.Size(560, 62);
            this.HDXProgramId.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.HDXProgramId_EditingControlShowing);
            this.HDXProgramId.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.HDXProgramId_CellValidated);
            this.HDXProgramId.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HDXProgramId_MouseClick);
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 123F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 97F));
            this.tableLayoutPanel1.Controls.Add(this.applicationdata, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pictureBox19, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_countrycode, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_countrycode, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_nationalid, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.txt_nationalID, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_iso_dec, 6, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 100);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(645, 30);
            this.applicationdata.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.applicationdata.Items.AddRange(new object[] { "Animal", "Industrial" });
            this.applicationdata.Size = new System.Drawing.Size(94, 21);
            this.applicationdata.SelectedIndexChanged += new System.EventHandler(this.applicationdata_SelectedIndexChanged);
            this.pictureBox19.BackColor = System.Drawing.Color.LightGray;
            this.pictureBox19.Size = new System.Drawing.Size(20, 20);
            this.pictureBox19.Click += new System.EventHandler(this.pictureBox19_Click);
            this.lbl_countrycode.AutoSize = true;
            this.lbl_countrycode.Text = "Country --> Code";
            this.txt_countrycode.MaxLength = 3;
            this.txt_countrycode.Size = new System.Drawing.Size(43, 20);
            this.txt_countrycode.TextChanged += new System.EventHandler(this.countrycode_TextChanged);
            this.txt_countrycode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.countrycode_KeyPress);
            this.lbl_nationalid.AutoSize = true;
            this.lbl_nationalid.Text = "National Id -->";
            this.txt_nationalID.MaxLength = 15;
            this.txt_nationalID.Size = new System.Drawing.Size(117, 20);
            this.txt_nationalID.TextChanged += new System.EventHandler(this.nationalID_TextChanged);
            this.txt_nationalID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nationalID_KeyPress);
            this.lbl_iso_dec.AutoSize = true;
            this.lbl_iso_dec.Text = "<- ISO 11785      Standard";
            //
            // frequency, Q and ID options
            //
            this.setfreq.Location = new System.Drawing.Point(6, 136);
            this.setfreq.Size = new System.Drawing.Size(112, 20);
            this.setfreq.Text = "Set frequency";
            this.FREQ_text.Location = new System.Drawing.Point(120, 136);
            this.FREQ_text.Size = new System.Drawing.Size(62, 20);
            this.read_freq.Location = new System.Drawing.Point(184, 134);
            this.read_freq.Size = new System.Drawing.Size(80, 23);
            this.read_freq.Text = "Read freq";
            this.read_freq.Click += new System.EventHandler(this.read_freq_Click);
            this.highq.Location = new System.Drawing.Point(272, 136);
            this.highq.Size = new System.Drawing.Size(65, 20);
            this.highq.Text = "High Q";
            this.lowq.Location = new System.Drawing.Point(340, 136);
            this.lowq.Size = new System.Drawing.Size(65, 20);
            this.lowq.Text = "Low Q";
            this.chksubcont.Location = new System.Drawing.Point(410, 136);
            this.chksubcont.Size = new System.Drawing.Size(140, 20);
            this.chksubcont.Text = "Subcontractor config";
            this.autoincid.Location = new System.Drawing.Point(6, 162);
            this.autoincid.Size = new System.Drawing.Size(125, 20);
            this.autoincid.Text = "Auto increment ID";
            this.btnLoadXls.Location = new System.Drawing.Point(136, 160);
            this.btnLoadXls.Size = new System.Drawing.Size(80, 23);
            this.btnLoadXls.Text = "Load IDs";
            this.btnLoadXls.Click += new System.EventHandler(this.btnLoadXls_Click);
            this.xlstatus.Location = new System.Drawing.Point(222, 162);
            this.xlstatus.ReadOnly = true;
            this.xlstatus.Size = new System.Drawing.Size(160, 20);
            this.Status_textbox1.Location = new System.Drawing.Point(390, 162);
            this.Status_textbox1.ReadOnly = true;
            this.Status_textbox1.Size = new System.Drawing.Size(176, 20);
            this.Xls_ID.AllowUserToAddRows = false;
            this.Xls_ID.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { HeaderText = "Byte0", Width = 40 }, new DataGridViewTextBoxColumn { HeaderText = "Byte1", Width = 40 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte2", Width = 40 }, new DataGridViewTextBoxColumn { HeaderText = "Byte3", Width = 40 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte4", Width = 40 }, new DataGridViewTextBoxColumn { HeaderText = "Byte5", Width = 40 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte6", Width = 40 }, new DataGridViewTextBoxColumn { HeaderText = "Byte7", Width = 40 } });
            this.Xls_ID.Location = new System.Drawing.Point(6, 188);
            this.Xls_ID.ReadOnly = true;
            this.Xls_ID.Size = new System.Drawing.Size(560, 115);
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(572, 136);
            this.listBox1.Size = new System.Drawing.Size(194, 82);
            this.listBox2.HorizontalScrollbar = true;
            this.listBox2.Location = new System.Drawing.Point(572, 222);
            this.listBox2.Size = new System.Drawing.Size(194, 82);
            //
            // tabPage3: inventory
            //
            this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnInventory, this.progressBar3, this.inventory_status, this.listBox7, this.listBox9, this.listBox8 });
            this.tabPage3.Text = "Inventory";
            this.btnInventory.Location = new System.Drawing.Point(6, 6);
            this.btnInventory.Size = new System.Drawing.Size(80, 23);
            this.btnInventory.Text = "Inventory";
            this.btnInventory.Click += new System.EventHandler(this.btnInventory_Click);
            this.progressBar3.Location = new System.Drawing.Point(92, 8);
            this.progressBar3.Maximum = 20;
            this.progressBar3.Size = new System.Drawing.Size(200, 18);
            this.progressBar3.Step = 1;
            this.inventory_status.Location = new System.Drawing.Point(300, 7);
            this.inventory_status.ReadOnly = true;
            this.inventory_status.Size = new System.Drawing.Size(200, 20);
            this.listBox7.Location = new System.Drawing.Point(6, 36);
            this.listBox7.Size = new System.Drawing.Size(200, 264);
            this.listBox7.SelectedIndexChanged += new System.EventHandler(this.listBox7_SelectedIndexChanged);
            this.listBox9.HorizontalScrollbar = true;
            this.listBox9.Location = new System.Drawing.Point(212, 36);
            this.listBox9.Size = new System.Drawing.Size(275, 264);
            this.listBox8.HorizontalScrollbar = true;
            this.listBox8.Location = new System.Drawing.Point(492, 36);
            this.listBox8.Size = new System.Drawing.Size(275, 264);
            //
            // tabPage4: PaLFI
            //
            this.tabPage4.Controls.AddRange(new System.Windows.Forms.Control[] { this.page_num, this.btnPalfiRead, this.btnPalfiWrite, this.btnLockPage, this.btnBattery, this.palfi_status, this.battery_info, this.palfi_grid, this.listBox6, this.listBox5 });
            this.tabPage4.Text = "PaLFI";
            this.page_num.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.page_num.Items.AddRange(new object[] { "Page", "1", "2", "3", "4", "5", "6", "7", "8" });
            this.page_num.Location = new System.Drawing.Point(6, 7);
            this.page_num.Size = new System.Drawing.Size(70, 21);
            this.btnPalfiRead.Location = new System.Drawing.Point(82, 6);
            this.btnPalfiRead.Size = new System.Drawing.Size(70, 23);
            this.btnPalfiRead.Text = "Read";
            this.btnPalfiRead.Click += new System.EventHandler(this.btnReadPage_Click_1);
            this.btnPalfiWrite.Location = new System.Drawing.Point(158, 6);
            this.btnPalfiWrite.Size = new System.Drawing.Size(70, 23);
            this.btnPalfiWrite.Text = "Write";
            this.btnPalfiWrite.Click += new System.EventHandler(this.btnWritePage_Click_1);
            this.btnLockPage.Location = new System.Drawing.Point(234, 6);
            this.btnLockPage.Size = new System.Drawing.Size(70, 23);
            this.btnLockPage.Text = "Lock";
            this.btnLockPage.Click += new System.EventHandler(this.btnLockPage_Click);
            this.btnBattery.Location = new System.Drawing.Point(310, 6);
            this.btnBattery.Size = new System.Drawing.Size(70, 23);
            this.btnBattery.Text = "Battery";
            this.btnBattery.Click += new System.EventHandler(this.btnBattery_Click);
            this.palfi_status.Location = new System.Drawing.Point(6, 36);
            this.palfi_status.ReadOnly = true;
            this.palfi_status.Size = new System.Drawing.Size(180, 20);
            this.battery_info.Location = new System.Drawing.Point(192, 36);
            this.battery_info.ReadOnly = true;
            this.battery_info.Size = new System.Drawing.Size(188, 20);
            this.palfi_grid.AllowUserToAddRows = false;
            this.palfi_grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                new DataGridViewTextBoxColumn { HeaderText = "Byte0", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte1", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte2", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte3", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Byte4", Width = 40, MaxInputLength = 2 }, new DataGridViewTextBoxColumn { HeaderText = "Byte5", Width = 40, MaxInputLength = 2 },
                new DataGridViewTextBoxColumn { HeaderText = "Page", Width = 40, ReadOnly = true }, new DataGridViewCheckBoxColumn { HeaderText = "Lock", Width = 40, ReadOnly = true } });
            this.palfi_grid.Location = new System.Drawing.Point(6, 62);
            this.palfi_grid.RowHeadersVisible = false;
            this.palfi_grid.Size = new System.Drawing.Size(374, 62);
            this.listBox6.HorizontalScrollbar = true;
            this.listBox6.Location = new System.Drawing.Point(390, 6);
            this.listBox6.Size = new System.Drawing.Size(376, 147);
            this.listBox5.HorizontalScrollbar = true;
            this.listBox5.Location = new System.Drawing.Point(390, 157);
            this.listBox5.Size = new System.Drawing.Size(376, 147);
            //
            // tabPage5: About
            //
            this.tabPage5.Controls.Add(this.lblAbout);
            this.tabPage5.Text = "About";
            this.lblAbout.Location = new System.Drawing.Point(12, 12);
            this.lblAbout.Size = new System.Drawing.Size(600, 60);
            this.lblAbout.Text = "Reader Demo Software\r\nReads and programs LF transponders through a serial RFID reader.";
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(804, 391);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.AutoComPortSearch_checkBox);
            this.Controls.Add(this.ComPort_comboBox);
            this.Controls.Add(this.OwnComPort);
            this.Controls.Add(this.NewComPorts);
            this.Controls.Add(this.ComProgress);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Reader Demo Software";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.reader_data)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Hdx_readmemory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HDXProgramId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Xls_ID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.palfi_grid)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ComProgress.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tIOnlineHelpToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.CheckBox AutoComPortSearch_checkBox;
        private System.Windows.Forms.ComboBox ComPort_comboBox;
        private System.Windows.Forms.ComboBox OwnComPort;
        private System.Windows.Forms.ListBox NewComPorts;
        private System.Windows.Forms.Panel ComProgress;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Timer TimComPort;
        private System.Windows.Forms.Timer TimContDST80;
        private System.Windows.Forms.Timer Textboxdata_Timer;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Button Transpotype;
        private System.Windows.Forms.TextBox txtTRtype;
        private System.Windows.Forms.Button btnReadPage;
        private System.Windows.Forms.Button btnWritePage;
        private System.Windows.Forms.Button btnrefresh;
        private System.Windows.Forms.CheckBox chkContinuous;
        private System.Windows.Forms.CheckBox WriteAll;
        private System.Windows.Forms.CheckBox Auto_Inc;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.TextBox Status_textbox;
        private System.Windows.Forms.ListBox listBox3;
        private System.Windows.Forms.ListBox listBox4;
        private System.Windows.Forms.DataGridView reader_data;
        private System.Windows.Forms.DataGridView Hdx_readmemory;
        private System.Windows.Forms.Button Transpondertype1;
        private System.Windows.Forms.TextBox txtTRtype1;
        private System.Windows.Forms.Button btnReadId;
        private System.Windows.Forms.Button writeid_hdx;
        private System.Windows.Forms.DataGridView HDXProgramId;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox applicationdata;
        private System.Windows.Forms.PictureBox pictureBox19;
        private System.Windows.Forms.Label lbl_countrycode;
        private System.Windows.Forms.TextBox txt_countrycode;
        private System.Windows.Forms.Label lbl_nationalid;
        private System.Windows.Forms.TextBox txt_nationalID;
        private System.Windows.Forms.Label lbl_iso_dec;
        private System.Windows.Forms.CheckBox setfreq;
        private System.Windows.Forms.TextBox FREQ_text;
        private System.Windows.Forms.Button read_freq;
        private System.Windows.Forms.RadioButton highq;
        private System.Windows.Forms.RadioButton lowq;
        private System.Windows.Forms.CheckBox chksubcont;
        private System.Windows.Forms.CheckBox autoincid;
        private System.Windows.Forms.CheckBox inv_continuous;
        private System.Windows.Forms.TextBox Status_textbox1;
        private System.Windows.Forms.Button btnLoadXls;
        private System.Windows.Forms.TextBox xlstatus;
        private System.Windows.Forms.DataGridView Xls_ID;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Button btnInventory;
        private System.Windows.Forms.ProgressBar progressBar3;
        private System.Windows.Forms.TextBox inventory_status;
        private System.Windows.Forms.ListBox listBox7;
        private System.Windows.Forms.ListBox listBox9;
        private System.Windows.Forms.ListBox listBox8;
        private System.Windows.Forms.ComboBox page_num;
        private System.Windows.Forms.Button btnPalfiRead;
        private System.Windows.Forms.Button btnPalfiWrite;
        private System.Windows.Forms.Button btnLockPage;
        private System.Windows.Forms.Button btnBattery;
        private System.Windows.Forms.TextBox palfi_status;
        private System.Windows.Forms.TextBox battery_info;
        private System.Windows.Forms.DataGridView palfi_grid;
        private System.Windows.Forms.ListBox listBox6;
        private System.Windows.Forms.ListBox listBox5;
        private System.Windows.Forms.Label lblAbout;

        // Reader state shared by the partial files
        private int command_inc_Tx;
        private int command_inc_Rx;
        private string[] Command_array_tx = new string[20];
        private string[] Command_array_rx = new string[20];
        private string[] comports_main;
        private bool FirstTimerEvent = true;
        private string ActiveComPort;
        private int ComNum;
        private int ComMax;
        private string[] oPortsToMap;
        private int bytes_to_write;
        private int uid_count;
        private int Continuous_DST80_Cmd;
        private string active_uid = "";
        private string Trp_Type = "";
        private string Config_BYTE1 = "";
        private string Config_BYTE2 = "";
        private bool Locked_HDX;
        private int PAGE_COUNT = 1;
        private int[] PAGE_WRITE = new int[18];
        private int Autoinc_count;
        private bool text_value_changed;
        private bool cell_value_changed;
        private int country_lsb;
        private int[] col = new int[7];
    }
}
