namespace DraroRo
{
    public partial class FormData2
    {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormData2));
            this.numJS2PH = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.numCS2PH = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.rad_UrlType1_AllDayPH = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rad_CreateFile_PLPH = new System.Windows.Forms.RadioButton();
            this.Rad_Upload_Dispatch_JX_CekPH = new System.Windows.Forms.RadioButton();
            this.button27 = new System.Windows.Forms.Button();
            this.button28 = new System.Windows.Forms.Button();
            this.txtKeywordPH = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cek_NOClassPH = new System.Windows.Forms.CheckBox();
            this.phPrice2PH = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.phPrice1PH = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.numFileProductCountPH = new System.Windows.Forms.NumericUpDown();
            this.label53 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.numUrlPH = new System.Windows.Forms.NumericUpDown();
            this.label52 = new System.Windows.Forms.Label();
            this.datetimeUrlPH = new System.Windows.Forms.DateTimePicker();
            this.radType_UrlType1PH = new System.Windows.Forms.RadioButton();
            this.radType_Url0PH = new System.Windows.Forms.RadioButton();
            this.numSJ_URLPH = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numCS_URLPH = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.txtUrlForUpload_MesPH = new System.Windows.Forms.TextBox();
            this.backgroundWorker_Url_UploadPH = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar_UploadPH = new System.Windows.Forms.ProgressBar();
            this.txtPath_TU_JXPH = new System.Windows.Forms.TextBox();
            this.dataGridViewProduct_JXPH = new System.Windows.Forms.DataGridView();
            this.cekID = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.id1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.price1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.id2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.price2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.coltitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1PH = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button60 = new System.Windows.Forms.Button();
            this.txtNick_ForTaskSearchPH = new System.Windows.Forms.TextBox();
            this.radCKValue2PH = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numJS2PH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS2PH)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.phPrice2PH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.phPrice1PH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFileProductCountPH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUrlPH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URLPH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URLPH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JXPH)).BeginInit();
            this.contextMenuStrip1PH.SuspendLayout();
            this.SuspendLayout();
            // 
            // numJS2PH
            // 
            this.numJS2PH.DecimalPlaces = 1;
            this.numJS2PH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numJS2PH.Location = new System.Drawing.Point(562, 473);
            this.numJS2PH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numJS2PH.Name = "numJS2PH";
            this.numJS2PH.Size = new System.Drawing.Size(60, 23);
            this.numJS2PH.TabIndex = 200;
            this.numJS2PH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(531, 479);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(32, 17);
            this.label11.TabIndex = 199;
            this.label11.Text = "加上";
            // 
            // numCS2PH
            // 
            this.numCS2PH.DecimalPlaces = 1;
            this.numCS2PH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCS2PH.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCS2PH.Location = new System.Drawing.Point(481, 474);
            this.numCS2PH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCS2PH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCS2PH.Name = "numCS2PH";
            this.numCS2PH.Size = new System.Drawing.Size(51, 23);
            this.numCS2PH.TabIndex = 198;
            this.numCS2PH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCS2PH.Value = new decimal(new int[] {
            29,
            0,
            0,
            65536});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(450, 479);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 17);
            this.label12.TabIndex = 197;
            this.label12.Text = "乘以";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(377, 479);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(80, 17);
            this.label13.TabIndex = 196;
            this.label13.Text = "同产品价格：";
            // 
            // rad_UrlType1_AllDayPH
            // 
            this.rad_UrlType1_AllDayPH.AutoSize = true;
            this.rad_UrlType1_AllDayPH.Location = new System.Drawing.Point(151, 441);
            this.rad_UrlType1_AllDayPH.Name = "rad_UrlType1_AllDayPH";
            this.rad_UrlType1_AllDayPH.Size = new System.Drawing.Size(74, 21);
            this.rad_UrlType1_AllDayPH.TabIndex = 177;
            this.rad_UrlType1_AllDayPH.Text = "全天分布";
            this.rad_UrlType1_AllDayPH.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rad_CreateFile_PLPH);
            this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX_CekPH);
            this.groupBox3.Controls.Add(this.button27);
            this.groupBox3.Controls.Add(this.button28);
            this.groupBox3.Location = new System.Drawing.Point(21, 509);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(901, 55);
            this.groupBox3.TabIndex = 143;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "操作";
            // 
            // rad_CreateFile_PLPH
            // 
            this.rad_CreateFile_PLPH.AutoSize = true;
            this.rad_CreateFile_PLPH.Checked = true;
            this.rad_CreateFile_PLPH.Location = new System.Drawing.Point(205, 24);
            this.rad_CreateFile_PLPH.Name = "rad_CreateFile_PLPH";
            this.rad_CreateFile_PLPH.Size = new System.Drawing.Size(105, 21);
            this.rad_CreateFile_PLPH.TabIndex = 154;
            this.rad_CreateFile_PLPH.TabStop = true;
            this.rad_CreateFile_PLPH.Text = "1、批量数据包";
            this.rad_CreateFile_PLPH.UseVisualStyleBackColor = true;
            this.rad_CreateFile_PLPH.CheckedChanged += new System.EventHandler(this.rad_CreateFile_PL_CheckedChanged);
            // 
            // Rad_Upload_Dispatch_JX_CekPH
            // 
            this.Rad_Upload_Dispatch_JX_CekPH.AutoSize = true;
            this.Rad_Upload_Dispatch_JX_CekPH.Location = new System.Drawing.Point(491, 24);
            this.Rad_Upload_Dispatch_JX_CekPH.Name = "Rad_Upload_Dispatch_JX_CekPH";
            this.Rad_Upload_Dispatch_JX_CekPH.Size = new System.Drawing.Size(93, 21);
            this.Rad_Upload_Dispatch_JX_CekPH.TabIndex = 153;
            this.Rad_Upload_Dispatch_JX_CekPH.Text = "2、检查产品";
            this.Rad_Upload_Dispatch_JX_CekPH.UseVisualStyleBackColor = true;
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(704, 17);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(53, 34);
            this.button27.TabIndex = 112;
            this.button27.Text = "开始";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(775, 17);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(47, 34);
            this.button28.TabIndex = 119;
            this.button28.Text = "清空";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // txtKeywordPH
            // 
            this.txtKeywordPH.Location = new System.Drawing.Point(439, 12);
            this.txtKeywordPH.Name = "txtKeywordPH";
            this.txtKeywordPH.Size = new System.Drawing.Size(91, 23);
            this.txtKeywordPH.TabIndex = 207;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(387, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 17);
            this.label2.TabIndex = 206;
            this.label2.Text = "关键词：";
            // 
            // cek_NOClassPH
            // 
            this.cek_NOClassPH.AutoSize = true;
            this.cek_NOClassPH.Location = new System.Drawing.Point(272, 14);
            this.cek_NOClassPH.Name = "cek_NOClassPH";
            this.cek_NOClassPH.Size = new System.Drawing.Size(99, 21);
            this.cek_NOClassPH.TabIndex = 205;
            this.cek_NOClassPH.Text = "忽略类目限制";
            this.cek_NOClassPH.UseVisualStyleBackColor = true;
            this.cek_NOClassPH.CheckedChanged += new System.EventHandler(this.cek_NOClass_CheckedChanged);
            // 
            // phPrice2PH
            // 
            this.phPrice2PH.Location = new System.Drawing.Point(624, 13);
            this.phPrice2PH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.phPrice2PH.Name = "phPrice2PH";
            this.phPrice2PH.Size = new System.Drawing.Size(45, 23);
            this.phPrice2PH.TabIndex = 204;
            this.phPrice2PH.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.phPrice2PH.ValueChanged += new System.EventHandler(this.phPrice2_ValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(610, 15);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(13, 17);
            this.label19.TabIndex = 203;
            this.label19.Text = "-";
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(532, 15);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(32, 17);
            this.label20.TabIndex = 202;
            this.label20.Text = "价格";
            this.label20.Click += new System.EventHandler(this.label20_Click);
            // 
            // phPrice1PH
            // 
            this.phPrice1PH.Location = new System.Drawing.Point(565, 13);
            this.phPrice1PH.Name = "phPrice1PH";
            this.phPrice1PH.Size = new System.Drawing.Size(45, 23);
            this.phPrice1PH.TabIndex = 201;
            this.phPrice1PH.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.phPrice1PH.ValueChanged += new System.EventHandler(this.phPrice1_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(685, 18);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 17);
            this.label14.TabIndex = 178;
            this.label14.Text = "产品数量";
            this.label14.Click += new System.EventHandler(this.label14_Click);
            // 
            // numFileProductCountPH
            // 
            this.numFileProductCountPH.Location = new System.Drawing.Point(742, 14);
            this.numFileProductCountPH.Name = "numFileProductCountPH";
            this.numFileProductCountPH.Size = new System.Drawing.Size(34, 23);
            this.numFileProductCountPH.TabIndex = 177;
            this.numFileProductCountPH.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numFileProductCountPH.ValueChanged += new System.EventHandler(this.numFileProductCount_ValueChanged);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(545, 16);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(0, 17);
            this.label53.TabIndex = 142;
            this.label53.Visible = false;
            this.label53.Click += new System.EventHandler(this.label53_Click);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(734, 444);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(44, 17);
            this.label49.TabIndex = 140;
            this.label49.Text = "秒上架";
            // 
            // numUrlPH
            // 
            this.numUrlPH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numUrlPH.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUrlPH.Location = new System.Drawing.Point(686, 442);
            this.numUrlPH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numUrlPH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUrlPH.Name = "numUrlPH";
            this.numUrlPH.Size = new System.Drawing.Size(48, 23);
            this.numUrlPH.TabIndex = 139;
            this.numUrlPH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUrlPH.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(650, 444);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(32, 17);
            this.label52.TabIndex = 138;
            this.label52.Text = "每隔";
            // 
            // datetimeUrlPH
            // 
            this.datetimeUrlPH.CustomFormat = "yyyy\'-\'MM\'-\'dd HH\':\'mm:ss";
            this.datetimeUrlPH.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimeUrlPH.Location = new System.Drawing.Point(494, 441);
            this.datetimeUrlPH.Name = "datetimeUrlPH";
            this.datetimeUrlPH.Size = new System.Drawing.Size(156, 23);
            this.datetimeUrlPH.TabIndex = 137;
            // 
            // radType_UrlType1PH
            // 
            this.radType_UrlType1PH.AutoSize = true;
            this.radType_UrlType1PH.Location = new System.Drawing.Point(417, 443);
            this.radType_UrlType1PH.Name = "radType_UrlType1PH";
            this.radType_UrlType1PH.Size = new System.Drawing.Size(74, 21);
            this.radType_UrlType1PH.TabIndex = 136;
            this.radType_UrlType1PH.Text = "定时上架";
            this.radType_UrlType1PH.UseVisualStyleBackColor = true;
            // 
            // radType_Url0PH
            // 
            this.radType_Url0PH.AutoSize = true;
            this.radType_Url0PH.Location = new System.Drawing.Point(71, 442);
            this.radType_Url0PH.Name = "radType_Url0PH";
            this.radType_Url0PH.Size = new System.Drawing.Size(74, 21);
            this.radType_Url0PH.TabIndex = 135;
            this.radType_Url0PH.Text = "立即上架";
            this.radType_Url0PH.UseVisualStyleBackColor = true;
            // 
            // numSJ_URLPH
            // 
            this.numSJ_URLPH.DecimalPlaces = 1;
            this.numSJ_URLPH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numSJ_URLPH.Location = new System.Drawing.Point(271, 470);
            this.numSJ_URLPH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numSJ_URLPH.Name = "numSJ_URLPH";
            this.numSJ_URLPH.Size = new System.Drawing.Size(61, 23);
            this.numSJ_URLPH.TabIndex = 118;
            this.numSJ_URLPH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(240, 476);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 17);
            this.label4.TabIndex = 117;
            this.label4.Text = "加上";
            // 
            // numCS_URLPH
            // 
            this.numCS_URLPH.DecimalPlaces = 1;
            this.numCS_URLPH.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCS_URLPH.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCS_URLPH.Location = new System.Drawing.Point(189, 470);
            this.numCS_URLPH.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCS_URLPH.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCS_URLPH.Name = "numCS_URLPH";
            this.numCS_URLPH.Size = new System.Drawing.Size(51, 23);
            this.numCS_URLPH.TabIndex = 116;
            this.numCS_URLPH.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCS_URLPH.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(158, 476);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 17);
            this.label15.TabIndex = 115;
            this.label15.Text = "乘以";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(76, 476);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(68, 17);
            this.label40.TabIndex = 114;
            this.label40.Text = "组合价格：";
            // 
            // txtUrlForUpload_MesPH
            // 
            this.txtUrlForUpload_MesPH.BackColor = System.Drawing.Color.White;
            this.txtUrlForUpload_MesPH.Location = new System.Drawing.Point(21, 359);
            this.txtUrlForUpload_MesPH.Multiline = true;
            this.txtUrlForUpload_MesPH.Name = "txtUrlForUpload_MesPH";
            this.txtUrlForUpload_MesPH.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUrlForUpload_MesPH.Size = new System.Drawing.Size(901, 66);
            this.txtUrlForUpload_MesPH.TabIndex = 111;
            this.txtUrlForUpload_MesPH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // backgroundWorker_Url_UploadPH
            // 
            this.backgroundWorker_Url_UploadPH.WorkerReportsProgress = true;
            this.backgroundWorker_Url_UploadPH.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Url_Upload_DoWork);
            this.backgroundWorker_Url_UploadPH.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Url_Upload_ProgressChanged);
            this.backgroundWorker_Url_UploadPH.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Url_Upload_RunWorkerCompleted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 339);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 201;
            this.label1.Text = "消息提示：";
            // 
            // progressBar_UploadPH
            // 
            this.progressBar_UploadPH.Location = new System.Drawing.Point(131, 284);
            this.progressBar_UploadPH.Name = "progressBar_UploadPH";
            this.progressBar_UploadPH.Size = new System.Drawing.Size(647, 24);
            this.progressBar_UploadPH.TabIndex = 202;
            this.progressBar_UploadPH.Visible = false;
            // 
            // txtPath_TU_JXPH
            // 
            this.txtPath_TU_JXPH.Location = new System.Drawing.Point(737, 476);
            this.txtPath_TU_JXPH.Name = "txtPath_TU_JXPH";
            this.txtPath_TU_JXPH.Size = new System.Drawing.Size(36, 23);
            this.txtPath_TU_JXPH.TabIndex = 203;
            this.txtPath_TU_JXPH.Visible = false;
            // 
            // dataGridViewProduct_JXPH
            // 
            this.dataGridViewProduct_JXPH.AllowUserToAddRows = false;
            this.dataGridViewProduct_JXPH.AllowUserToDeleteRows = false;
            this.dataGridViewProduct_JXPH.AllowUserToResizeColumns = false;
            this.dataGridViewProduct_JXPH.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewProduct_JXPH.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewProduct_JXPH.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cekID,
            this.id1,
            this.price1,
            this.id2,
            this.price2,
            this.coltitle,
            this.colKword});
            this.dataGridViewProduct_JXPH.ContextMenuStrip = this.contextMenuStrip1PH;
            this.dataGridViewProduct_JXPH.Location = new System.Drawing.Point(21, 45);
            this.dataGridViewProduct_JXPH.Name = "dataGridViewProduct_JXPH";
            this.dataGridViewProduct_JXPH.RowTemplate.Height = 23;
            this.dataGridViewProduct_JXPH.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewProduct_JXPH.Size = new System.Drawing.Size(901, 281);
            this.dataGridViewProduct_JXPH.TabIndex = 204;
            // 
            // cekID
            // 
            this.cekID.HeaderText = "选择";
            this.cekID.Name = "cekID";
            this.cekID.Width = 50;
            // 
            // id1
            // 
            this.id1.HeaderText = "产品1";
            this.id1.Name = "id1";
            this.id1.Width = 80;
            // 
            // price1
            // 
            this.price1.HeaderText = "价格1";
            this.price1.Name = "price1";
            this.price1.Width = 80;
            // 
            // id2
            // 
            this.id2.HeaderText = "产品2";
            this.id2.Name = "id2";
            this.id2.Width = 80;
            // 
            // price2
            // 
            this.price2.HeaderText = "价格2";
            this.price2.Name = "price2";
            this.price2.Width = 80;
            // 
            // coltitle
            // 
            this.coltitle.HeaderText = "标题";
            this.coltitle.Name = "coltitle";
            this.coltitle.Width = 300;
            // 
            // colKword
            // 
            this.colKword.HeaderText = "id";
            this.colKword.Name = "colKword";
            this.colKword.Visible = false;
            this.colKword.Width = 250;
            // 
            // contextMenuStrip1PH
            // 
            this.contextMenuStrip1PH.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1PH.Name = "contextMenuTaskList";
            this.contextMenuStrip1PH.Size = new System.Drawing.Size(101, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem1.Text = "删除";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 17);
            this.label3.TabIndex = 205;
            this.label3.Text = "待上传列表：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(796, 13);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 208;
            this.button1.Text = "查询";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button60
            // 
            this.button60.Location = new System.Drawing.Point(105, 8);
            this.button60.Name = "button60";
            this.button60.Size = new System.Drawing.Size(61, 26);
            this.button60.TabIndex = 210;
            this.button60.Text = "选店铺";
            this.button60.UseVisualStyleBackColor = true;
            this.button60.Click += new System.EventHandler(this.button60_Click);
            // 
            // txtNick_ForTaskSearchPH
            // 
            this.txtNick_ForTaskSearchPH.BackColor = System.Drawing.Color.Silver;
            this.txtNick_ForTaskSearchPH.Enabled = false;
            this.txtNick_ForTaskSearchPH.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtNick_ForTaskSearchPH.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtNick_ForTaskSearchPH.Location = new System.Drawing.Point(172, 9);
            this.txtNick_ForTaskSearchPH.Name = "txtNick_ForTaskSearchPH";
            this.txtNick_ForTaskSearchPH.Size = new System.Drawing.Size(94, 25);
            this.txtNick_ForTaskSearchPH.TabIndex = 209;
            // 
            // radCKValue2PH
            // 
            this.radCKValue2PH.AutoSize = true;
            this.radCKValue2PH.Checked = true;
            this.radCKValue2PH.Location = new System.Drawing.Point(258, 442);
            this.radCKValue2PH.Name = "radCKValue2PH";
            this.radCKValue2PH.Size = new System.Drawing.Size(74, 21);
            this.radCKValue2PH.TabIndex = 211;
            this.radCKValue2PH.TabStop = true;
            this.radCKValue2PH.Text = "进入仓库";
            this.radCKValue2PH.UseVisualStyleBackColor = true;
            // 
            // FormData2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 568);
            this.Controls.Add(this.radCKValue2PH);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.numFileProductCountPH);
            this.Controls.Add(this.cek_NOClassPH);
            this.Controls.Add(this.button60);
            this.Controls.Add(this.txtNick_ForTaskSearchPH);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.phPrice2PH);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtKeywordPH);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.phPrice1PH);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtPath_TU_JXPH);
            this.Controls.Add(this.progressBar_UploadPH);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numJS2PH);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.numCS2PH);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtUrlForUpload_MesPH);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.numCS_URLPH);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numSJ_URLPH);
            this.Controls.Add(this.radType_Url0PH);
            this.Controls.Add(this.radType_UrlType1PH);
            this.Controls.Add(this.datetimeUrlPH);
            this.Controls.Add(this.label52);
            this.Controls.Add(this.numUrlPH);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.rad_UrlType1_AllDayPH);
            this.Controls.Add(this.label53);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.dataGridViewProduct_JXPH);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(800, 550);
            this.Name = "FormData2";
            this.Padding = new System.Windows.Forms.Padding(2, 2, 0, 1);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "精选铺货数据包制作";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.numJS2PH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS2PH)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.phPrice2PH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.phPrice1PH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numFileProductCountPH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUrlPH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URLPH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URLPH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JXPH)).EndInit();
            this.contextMenuStrip1PH.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
