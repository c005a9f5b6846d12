/*
 * Builds the upload panel's tabs, sets control defaults, and connects buttons and background
 * workers to their handlers. The third tab holds the options the upload code reads that had no
 * control here (brand, item and model codes, SKU codes, price decimals, custom shop category,
 * picture tweaks, upload threads).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraroRo.UC
{
    public partial class UC_UploadLB : UserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label15 = new System.Windows.Forms.Label();
            this.numCS_URL = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numSJ_URL = new System.Windows.Forms.NumericUpDown();
            this.txtPath_TU_JX = new System.Windows.Forms.TextBox();
            this.backgroundWorker_Url_Upload = new System.ComponentModel.BackgroundWorker();
            this.radType_Url0 = new System.Windows.Forms.RadioButton();
            this.radType_UrlType1 = new System.Windows.Forms.RadioButton();
            this.datetimeUrl = new System.Windows.Forms.DateTimePicker();
            this.label52 = new System.Windows.Forms.Label();
            this.numUrl = new System.Windows.Forms.NumericUpDown();
            this.label49 = new System.Windows.Forms.Label();
            this.rad_UrlType1_AllDay = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labZH = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.txtJX_UPloadMessage = new System.Windows.Forms.TextBox();
            this.radCKValue2ND = new System.Windows.Forms.RadioButton();
            this.txtTimeUp = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.txtFHD = new System.Windows.Forms.TextBox();
            this.btnFHD = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.dateTimePickerAllDay = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.numCha = new System.Windows.Forms.NumericUpDown();
            this.cekDescImageSUIJI = new System.Windows.Forms.CheckBox();
            this.cekDesc_Delete_SJ = new System.Windows.Forms.CheckBox();
            this.cekSJBM = new System.Windows.Forms.CheckBox();
            this.cekDesc_OnlyM = new System.Windows.Forms.CheckBox();
            this.cekSKU_Delete_SJ = new System.Windows.Forms.CheckBox();
            this.button7 = new System.Windows.Forms.Button();
            this.backgroundWorker_Url_UploadCLImg = new System.ComponentModel.BackgroundWorker();
            this.button8 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cekSaveInt = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.button9 = new System.Windows.Forms.Button();
            this.txtFHD2 = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.numYF1 = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radFHD_Check = new System.Windows.Forms.RadioButton();
            this.radFHD_SJ = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtPicMess = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.txtTitles = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cekSkuMain = new System.Windows.Forms.CheckBox();
            this.cekLink = new System.Windows.Forms.CheckBox();
            this.cekOnSaleTitle = new System.Windows.Forms.CheckBox();
            this.cekStockTitle = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.numFHSC = new System.Windows.Forms.NumericUpDown();
            this.cekFHSC = new System.Windows.Forms.CheckBox();
            this.cekBrand = new System.Windows.Forms.CheckBox();
            this.txtdesc = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.labSuccess = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.rad美国 = new System.Windows.Forms.RadioButton();
            this.rad日本 = new System.Windows.Forms.RadioButton();
            this.rad韩国 = new System.Windows.Forms.RadioButton();
            this.rad台湾 = new System.Windows.Forms.RadioButton();
            this.ra香港 = new System.Windows.Forms.RadioButton();
            this.rad中国 = new System.Windows.Forms.RadioButton();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.cekMin = new System.Windows.Forms.CheckBox();
            this.numJS_Min = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.numCS_Min = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.button11 = new System.Windows.Forms.Button();
            this.button14 = new System.Windows.Forms.Button();
            this.txtVideo = new System.Windows.Forms.TextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.txtFL = new System.Windows.Forms.TextBox();
            this.button13 = new System.Windows.Forms.Button();
            this.comFL = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.txtGDHH = new System.Windows.Forms.TextBox();
            this.radGDHH = new System.Windows.Forms.RadioButton();
            this.radSJHH = new System.Windows.Forms.RadioButton();
            this.button12 = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.numSpan = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.radEmptyDes = new System.Windows.Forms.RadioButton();
            this.radDifferentPic = new System.Windows.Forms.RadioButton();
            this.radSamePic = new System.Windows.Forms.RadioButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.button15 = new System.Windows.Forms.Button();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.cekBrand1 = new System.Windows.Forms.CheckBox();
            this.cekBrand2 = new System.Windows.Forms.CheckBox();
            this.cekBrand3 = new System.Windows.Forms.CheckBox();
            this.txtBrand3 = new System.Windows.Forms.TextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.cekSKU_SJM = new System.Windows.Forms.CheckBox();
            this.radFront = new System.Windows.Forms.RadioButton();
            this.rad_Back = new System.Windows.Forms.RadioButton();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.radBInt0 = new System.Windows.Forms.RadioButton();
            this.radBInt1 = new System.Windows.Forms.RadioButton();
            this.radBInt2 = new System.Windows.Forms.RadioButton();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.radFLSelect = new System.Windows.Forms.RadioButton();
            this.radFLCustom = new System.Windows.Forms.RadioButton();
            this.txtFLName = new System.Windows.Forms.TextBox();
            this.cekSJHH = new System.Windows.Forms.CheckBox();
            this.cekSJXH = new System.Windows.Forms.CheckBox();
            this.cekMain = new System.Windows.Forms.CheckBox();
            this.numMain = new System.Windows.Forms.NumericUpDown();
            this.cekDesc = new System.Windows.Forms.CheckBox();
            this.numDescImg_height1 = new System.Windows.Forms.NumericUpDown();
            this.numDescImg_hight2 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.numThread = new System.Windows.Forms.NumericUpDown();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCha)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numYF1)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFHSC)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numJS_Min)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_Min)).BeginInit();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpan)).BeginInit();
            this.SuspendLayout();
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(1, 28);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 12);
            this.label15.TabIndex = 246;
            this.label15.Text = "促销价乘";
            // 
            // numCS_URL
            // 
            this.numCS_URL.DecimalPlaces = 2;
            this.numCS_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCS_URL.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numCS_URL.Location = new System.Drawing.Point(59, 23);
            this.numCS_URL.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCS_URL.Name = "numCS_URL";
            this.numCS_URL.Size = new System.Drawing.Size(50, 21);
            this.numCS_URL.TabIndex = 247;
            this.numCS_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCS_URL.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(114, 28);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 248;
            this.label4.Text = "加";
            // 
            // numSJ_URL
            // 
            this.numSJ_URL.DecimalPlaces = 2;
            this.numSJ_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numSJ_URL.Location = new System.Drawing.Point(131, 22);
            this.numSJ_URL.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numSJ_URL.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numSJ_URL.Name = "numSJ_URL";
            this.numSJ_URL.Size = new System.Drawing.Size(68, 21);
            this.numSJ_URL.TabIndex = 249;
            this.numSJ_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtPath_TU_JX
            // 
            this.txtPath_TU_JX.Location = new System.Drawing.Point(698, 453);
            this.txtPath_TU_JX.Name = "txtPath_TU_JX";
            this.txtPath_TU_JX.Size = new System.Drawing.Size(36, 21);
            this.txtPath_TU_JX.TabIndex = 244;
            this.txtPath_TU_JX.Visible = false;
            // 
            // backgroundWorker_Url_Upload
            // 
            this.backgroundWorker_Url_Upload.WorkerReportsProgress = true;
            this.backgroundWorker_Url_Upload.WorkerSupportsCancellation = true;
            this.backgroundWorker_Url_Upload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Url_Upload_DoWork);
            this.backgroundWorker_Url_Upload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Url_Upload_ProgressChanged);
            this.backgroundWorker_Url_Upload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Url_Upload_RunWorkerCompleted);
            // 
            // radType_Url0
            // 
            this.radType_Url0.AutoSize = true;
            this.radType_Url0.Location = new System.Drawing.Point(18, 21);
            this.radType_Url0.Name = "radType_Url0";
            this.radType_Url0.Size = new System.Drawing.Size(71, 16);
            this.radType_Url0.TabIndex = 232;
            this.radType_Url0.Text = "立即上架";
            this.radType_Url0.UseVisualStyleBackColor = true;
            // 
            // radType_UrlType1
            // 
            this.radType_UrlType1.AutoSize = true;
            this.radType_UrlType1.Location = new System.Drawing.Point(18, 54);
            this.radType_UrlType1.Name = "radType_UrlType1";
            this.radType_UrlType1.Size = new System.Drawing.Size(71, 16);
            this.radType_UrlType1.TabIndex = 233;
            this.radType_UrlType1.Text = "定时上架";
            this.radType_UrlType1.UseVisualStyleBackColor = true;
            // 
            // datetimeUrl
            // 
            this.datetimeUrl.CustomFormat = "yyyy\'-\'MM\'-\'dd HH\':\'mm:ss";
            this.datetimeUrl.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimeUrl.Location = new System.Drawing.Point(92, 52);
            this.datetimeUrl.Name = "datetimeUrl";
            this.datetimeUrl.Size = new System.Drawing.Size(132, 21);
            this.datetimeUrl.TabIndex = 234;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(224, 56);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(29, 12);
            this.label52.TabIndex = 235;
            this.label52.Text = "每隔";
            // 
            // numUrl
            // 
            this.numUrl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numUrl.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUrl.Location = new System.Drawing.Point(260, 52);
            this.numUrl.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numUrl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numUrl.Name = "numUrl";
            this.numUrl.Size = new System.Drawing.Size(48, 21);
            this.numUrl.TabIndex = 236;
            this.numUrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUrl.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(308, 56);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(41, 12);
            this.label49.TabIndex = 237;
            this.label49.Text = "秒上架";
            // 
            // rad_UrlType1_AllDay
            // 
            this.rad_UrlType1_AllDay.AutoSize = true;
            this.rad_UrlType1_AllDay.Checked = true;
            this.rad_UrlType1_AllDay.Location = new System.Drawing.Point(18, 95);
            this.rad_UrlType1_AllDay.Name = "rad_UrlType1_AllDay";
            this.rad_UrlType1_AllDay.Size = new System.Drawing.Size(71, 16);
            this.rad_UrlType1_AllDay.TabIndex = 238;
            this.rad_UrlType1_AllDay.TabStop = true;
            this.rad_UrlType1_AllDay.Text = "时段分布";
            this.rad_UrlType1_AllDay.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(826, 588);
            this.panel1.TabIndex = 230;
            // 
            // labZH
            // 
            this.labZH.AutoSize = true;
            this.labZH.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labZH.Location = new System.Drawing.Point(169, 14);
            this.labZH.Name = "labZH";
            this.labZH.Size = new System.Drawing.Size(184, 16);
            this.labZH.TabIndex = 0;
            this.labZH.Text = "本数据包是组合数据包！";
            this.labZH.Visible = false;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(316, 392);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(124, 23);
            this.button6.TabIndex = 228;
            this.button6.Text = "获取验证结果并删除";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(185, 392);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(124, 23);
            this.button4.TabIndex = 227;
            this.button4.Text = "上传八截验证图盾";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(592, 392);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(152, 23);
            this.button5.TabIndex = 226;
            this.button5.Text = "上传产品";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // txtJX_UPloadMessage
            // 
            this.txtJX_UPloadMessage.BackColor = System.Drawing.Color.White;
            this.txtJX_UPloadMessage.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtJX_UPloadMessage.Location = new System.Drawing.Point(67, 421);
            this.txtJX_UPloadMessage.Multiline = true;
            this.txtJX_UPloadMessage.Name = "txtJX_UPloadMessage";
            this.txtJX_UPloadMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtJX_UPloadMessage.Size = new System.Drawing.Size(756, 53);
            this.txtJX_UPloadMessage.TabIndex = 225;
            this.txtJX_UPloadMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // radCKValue2ND
            // 
            this.radCKValue2ND.AutoSize = true;
            this.radCKValue2ND.Location = new System.Drawing.Point(112, 21);
            this.radCKValue2ND.Name = "radCKValue2ND";
            this.radCKValue2ND.Size = new System.Drawing.Size(71, 16);
            this.radCKValue2ND.TabIndex = 250;
            this.radCKValue2ND.Text = "进入仓库";
            this.radCKValue2ND.UseVisualStyleBackColor = true;
            // 
            // txtTimeUp
            // 
            this.txtTimeUp.Location = new System.Drawing.Point(226, 79);
            this.txtTimeUp.Multiline = true;
            this.txtTimeUp.Name = "txtTimeUp";
            this.txtTimeUp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTimeUp.Size = new System.Drawing.Size(123, 42);
            this.txtTimeUp.TabIndex = 269;
            this.txtTimeUp.Text = "9:00-12:00\r\n14:00-17:30\r\n19:00-23:00";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(711, 7);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 23);
            this.button2.TabIndex = 270;
            this.button2.Text = "导入数据包";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtFHD
            // 
            this.txtFHD.Enabled = false;
            this.txtFHD.Location = new System.Drawing.Point(112, 15);
            this.txtFHD.Name = "txtFHD";
            this.txtFHD.Size = new System.Drawing.Size(56, 21);
            this.txtFHD.TabIndex = 272;
            // 
            // btnFHD
            // 
            this.btnFHD.Location = new System.Drawing.Point(178, 15);
            this.btnFHD.Name = "btnFHD";
            this.btnFHD.Size = new System.Drawing.Size(49, 23);
            this.btnFHD.TabIndex = 273;
            this.btnFHD.Text = "浏览";
            this.btnFHD.UseVisualStyleBackColor = true;
            this.btnFHD.Click += new System.EventHandler(this.btnFHD_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(233, 17);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(56, 22);
            this.button3.TabIndex = 274;
            this.button3.Text = "清空";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // dateTimePickerAllDay
            // 
            this.dateTimePickerAllDay.CustomFormat = "yyyy\'-\'MM\'-\'dd";
            this.dateTimePickerAllDay.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerAllDay.Location = new System.Drawing.Point(95, 93);
            this.dateTimePickerAllDay.Name = "dateTimePickerAllDay";
            this.dateTimePickerAllDay.Size = new System.Drawing.Size(125, 21);
            this.dateTimePickerAllDay.TabIndex = 275;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 276;
            this.label2.Text = "随机加减";
            // 
            // numCha
            // 
            this.numCha.DecimalPlaces = 2;
            this.numCha.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCha.Location = new System.Drawing.Point(72, 58);
            this.numCha.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCha.Name = "numCha";
            this.numCha.Size = new System.Drawing.Size(55, 21);
            this.numCha.TabIndex = 277;
            this.numCha.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCha.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // cekDescImageSUIJI
            // 
            this.cekDescImageSUIJI.AutoSize = true;
            this.cekDescImageSUIJI.Location = new System.Drawing.Point(9, 20);
            this.cekDescImageSUIJI.Name = "cekDescImageSUIJI";
            this.cekDescImageSUIJI.Size = new System.Drawing.Size(120, 16);
            this.cekDescImageSUIJI.TabIndex = 281;
            this.cekDescImageSUIJI.Text = "详情头五张图乱序";
            this.cekDescImageSUIJI.UseVisualStyleBackColor = true;
            // 
            // cekDesc_Delete_SJ
            // 
            this.cekDesc_Delete_SJ.AutoSize = true;
            this.cekDesc_Delete_SJ.Location = new System.Drawing.Point(134, 19);
            this.cekDesc_Delete_SJ.Name = "cekDesc_Delete_SJ";
            this.cekDesc_Delete_SJ.Size = new System.Drawing.Size(108, 16);
            this.cekDesc_Delete_SJ.TabIndex = 282;
            this.cekDesc_Delete_SJ.Text = "随机删除描述图";
            this.cekDesc_Delete_SJ.UseVisualStyleBackColor = true;
            // 
            // cekSJBM
            // 
            this.cekSJBM.AutoSize = true;
            this.cekSJBM.Checked = true;
            this.cekSJBM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekSJBM.Location = new System.Drawing.Point(134, 61);
            this.cekSJBM.Name = "cekSJBM";
            this.cekSJBM.Size = new System.Drawing.Size(108, 16);
            this.cekSJBM.TabIndex = 283;
            this.cekSJBM.Text = "商家编码随机码";
            this.cekSJBM.UseVisualStyleBackColor = true;
            // 
            // cekDesc_OnlyM
            // 
            this.cekDesc_OnlyM.AutoSize = true;
            this.cekDesc_OnlyM.Checked = true;
            this.cekDesc_OnlyM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekDesc_OnlyM.Enabled = false;
            this.cekDesc_OnlyM.Location = new System.Drawing.Point(9, 41);
            this.cekDesc_OnlyM.Name = "cekDesc_OnlyM";
            this.cekDesc_OnlyM.Size = new System.Drawing.Size(96, 16);
            this.cekDesc_OnlyM.TabIndex = 284;
            this.cekDesc_OnlyM.Text = "描述加唯一码";
            this.cekDesc_OnlyM.UseVisualStyleBackColor = true;
            // 
            // cekSKU_Delete_SJ
            // 
            this.cekSKU_Delete_SJ.AutoSize = true;
            this.cekSKU_Delete_SJ.Location = new System.Drawing.Point(9, 62);
            this.cekSKU_Delete_SJ.Name = "cekSKU_Delete_SJ";
            this.cekSKU_Delete_SJ.Size = new System.Drawing.Size(78, 16);
            this.cekSKU_Delete_SJ.TabIndex = 286;
            this.cekSKU_Delete_SJ.Text = "随机去SKU";
            this.cekSKU_Delete_SJ.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(472, 7);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(112, 23);
            this.button7.TabIndex = 287;
            this.button7.Text = "制作数据草稿";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // backgroundWorker_Url_UploadCLImg
            // 
            this.backgroundWorker_Url_UploadCLImg.WorkerReportsProgress = true;
            this.backgroundWorker_Url_UploadCLImg.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Url_UploadCLImg_DoWork);
            this.backgroundWorker_Url_UploadCLImg.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Url_UploadCLImg_ProgressChanged);
            this.backgroundWorker_Url_UploadCLImg.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Url_UploadCLImg_RunWorkerCompleted);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(593, 7);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(112, 23);
            this.button8.TabIndex = 288;
            this.button8.Text = "编辑草稿";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Visible = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cekSaveInt);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numSJ_URL);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numCS_URL);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.numCha);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(9, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 133);
            this.groupBox1.TabIndex = 289;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "价格策略";
            // 
            // cekSaveInt
            // 
            this.cekSaveInt.AutoSize = true;
            this.cekSaveInt.Location = new System.Drawing.Point(20, 103);
            this.cekSaveInt.Name = "cekSaveInt";
            this.cekSaveInt.Size = new System.Drawing.Size(144, 16);
            this.cekSaveInt.TabIndex = 287;
            this.cekSaveInt.Text = "价格去分角，只留整数";
            this.cekSaveInt.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(147, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 278;
            this.label3.Text = "以内";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.cekDesc_Delete_SJ);
            this.groupBox2.Controls.Add(this.cekDescImageSUIJI);
            this.groupBox2.Controls.Add(this.cekDesc_OnlyM);
            this.groupBox2.Controls.Add(this.cekSJBM);
            this.groupBox2.Controls.Add(this.cekSKU_Delete_SJ);
            this.groupBox2.Location = new System.Drawing.Point(220, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(246, 87);
            this.groupBox2.TabIndex = 290;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "随机策略";
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(134, 41);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 287;
            this.checkBox1.Text = "随机货号";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtTemplate);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.button9);
            this.groupBox3.Controls.Add(this.txtFHD2);
            this.groupBox3.Controls.Add(this.button10);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.numYF1);
            this.groupBox3.Controls.Add(this.button1);
            this.groupBox3.Controls.Add(this.radioButton1);
            this.groupBox3.Controls.Add(this.radFHD_Check);
            this.groupBox3.Controls.Add(this.radFHD_SJ);
            this.groupBox3.Controls.Add(this.btnFHD);
            this.groupBox3.Controls.Add(this.txtFHD);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Location = new System.Drawing.Point(7, 204);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(636, 79);
            this.groupBox3.TabIndex = 291;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "运费策略";
            // 
            // txtTemplate
            // 
            this.txtTemplate.Enabled = false;
            this.txtTemplate.Location = new System.Drawing.Point(113, 52);
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(108, 21);
            this.txtTemplate.TabIndex = 287;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(403, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 283;
            this.label6.Text = "偏远地区";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(524, 17);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(49, 23);
            this.button9.TabIndex = 281;
            this.button9.Text = "浏览";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // txtFHD2
            // 
            this.txtFHD2.Enabled = false;
            this.txtFHD2.Location = new System.Drawing.Point(462, 18);
            this.txtFHD2.Name = "txtFHD2";
            this.txtFHD2.Size = new System.Drawing.Size(56, 21);
            this.txtFHD2.TabIndex = 280;
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(577, 18);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(49, 22);
            this.button10.TabIndex = 282;
            this.button10.Text = "清空";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(295, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 279;
            this.label5.Text = "运费";
            // 
            // numYF1
            // 
            this.numYF1.DecimalPlaces = 1;
            this.numYF1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numYF1.Location = new System.Drawing.Point(330, 18);
            this.numYF1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numYF1.Name = "numYF1";
            this.numYF1.Size = new System.Drawing.Size(61, 21);
            this.numYF1.TabIndex = 279;
            this.numYF1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(239, 51);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(49, 23);
            this.button1.TabIndex = 279;
            this.button1.Text = "加载";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(338, 52);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(95, 16);
            this.radioButton1.TabIndex = 277;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "软件自动添加";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radFHD_Check
            // 
            this.radFHD_Check.AutoSize = true;
            this.radFHD_Check.Location = new System.Drawing.Point(12, 53);
            this.radFHD_Check.Name = "radFHD_Check";
            this.radFHD_Check.Size = new System.Drawing.Size(95, 16);
            this.radFHD_Check.TabIndex = 276;
            this.radFHD_Check.Text = "选择店铺模板";
            this.radFHD_Check.UseVisualStyleBackColor = true;
            // 
            // radFHD_SJ
            // 
            this.radFHD_SJ.AutoSize = true;
            this.radFHD_SJ.Location = new System.Drawing.Point(12, 20);
            this.radFHD_SJ.Name = "radFHD_SJ";
            this.radFHD_SJ.Size = new System.Drawing.Size(83, 16);
            this.radFHD_SJ.TabIndex = 275;
            this.radFHD_SJ.Text = "随机发货地";
            this.radFHD_SJ.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radType_Url0);
            this.groupBox4.Controls.Add(this.txtTimeUp);
            this.groupBox4.Controls.Add(this.rad_UrlType1_AllDay);
            this.groupBox4.Controls.Add(this.dateTimePickerAllDay);
            this.groupBox4.Controls.Add(this.radCKValue2ND);
            this.groupBox4.Controls.Add(this.label49);
            this.groupBox4.Controls.Add(this.numUrl);
            this.groupBox4.Controls.Add(this.label52);
            this.groupBox4.Controls.Add(this.radType_UrlType1);
            this.groupBox4.Controls.Add(this.datetimeUrl);
            this.groupBox4.Location = new System.Drawing.Point(472, 7);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(356, 135);
            this.groupBox4.TabIndex = 292;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "上架策略";
            // 
            // txtPicMess
            // 
            this.txtPicMess.BackColor = System.Drawing.Color.White;
            this.txtPicMess.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPicMess.Location = new System.Drawing.Point(70, 480);
            this.txtPicMess.Multiline = true;
            this.txtPicMess.Name = "txtPicMess";
            this.txtPicMess.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPicMess.Size = new System.Drawing.Size(756, 56);
            this.txtPicMess.TabIndex = 293;
            this.txtPicMess.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 494);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 294;
            this.label8.Text = "图片信息";
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(751, 392);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(68, 23);
            this.btnStop.TabIndex = 286;
            this.btnStop.Text = "停止上传";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // txtTitles
            // 
            this.txtTitles.BackColor = System.Drawing.Color.White;
            this.txtTitles.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTitles.Location = new System.Drawing.Point(70, 542);
            this.txtTitles.Multiline = true;
            this.txtTitles.Name = "txtTitles";
            this.txtTitles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTitles.Size = new System.Drawing.Size(756, 40);
            this.txtTitles.TabIndex = 295;
            this.txtTitles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(-1, 542);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 296;
            this.label9.Text = "成功的标题";
            this.label9.Click += new System.EventHandler(this.label9_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 437);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 297;
            this.label10.Text = "上传提示";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cekSkuMain);
            this.groupBox5.Controls.Add(this.cekLink);
            this.groupBox5.Controls.Add(this.cekOnSaleTitle);
            this.groupBox5.Controls.Add(this.cekStockTitle);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.numFHSC);
            this.groupBox5.Controls.Add(this.cekFHSC);
            this.groupBox5.Controls.Add(this.cekBrand);
            this.groupBox5.Location = new System.Drawing.Point(6, 342);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(819, 45);
            this.groupBox5.TabIndex = 298;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "其他";
            // 
            // cekSkuMain
            // 
            this.cekSkuMain.AutoSize = true;
            this.cekSkuMain.Checked = true;
            this.cekSkuMain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekSkuMain.Location = new System.Drawing.Point(689, 18);
            this.cekSkuMain.Name = "cekSkuMain";
            this.cekSkuMain.Size = new System.Drawing.Size(126, 16);
            this.cekSkuMain.TabIndex = 304;
            this.cekSkuMain.Text = "SKU图用作主图轮换";
            this.cekSkuMain.UseVisualStyleBackColor = true;
            // 
            // cekLink
            // 
            this.cekLink.AutoSize = true;
            this.cekLink.Location = new System.Drawing.Point(522, 18);
            this.cekLink.Name = "cekLink";
            this.cekLink.Size = new System.Drawing.Size(168, 16);
            this.cekLink.TabIndex = 303;
            this.cekLink.Text = "电脑详情底部加入上家链接";
            this.cekLink.UseVisualStyleBackColor = true;
            // 
            // cekOnSaleTitle
            // 
            this.cekOnSaleTitle.AutoSize = true;
            this.cekOnSaleTitle.Checked = true;
            this.cekOnSaleTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekOnSaleTitle.Location = new System.Drawing.Point(413, 18);
            this.cekOnSaleTitle.Name = "cekOnSaleTitle";
            this.cekOnSaleTitle.Size = new System.Drawing.Size(96, 16);
            this.cekOnSaleTitle.TabIndex = 302;
            this.cekOnSaleTitle.Text = "验证在线标题";
            this.cekOnSaleTitle.UseVisualStyleBackColor = true;
            // 
            // cekStockTitle
            // 
            this.cekStockTitle.AutoSize = true;
            this.cekStockTitle.Checked = true;
            this.cekStockTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekStockTitle.Location = new System.Drawing.Point(289, 18);
            this.cekStockTitle.Name = "cekStockTitle";
            this.cekStockTitle.Size = new System.Drawing.Size(120, 16);
            this.cekStockTitle.TabIndex = 301;
            this.cekStockTitle.Text = "验证本地历史标题";
            this.cekStockTitle.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(237, 17);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 286;
            this.label13.Text = "小时内";
            // 
            // numFHSC
            // 
            this.numFHSC.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numFHSC.Location = new System.Drawing.Point(179, 13);
            this.numFHSC.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numFHSC.Name = "numFHSC";
            this.numFHSC.Size = new System.Drawing.Size(49, 21);
            this.numFHSC.TabIndex = 279;
            this.numFHSC.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numFHSC.Value = new decimal(new int[] {
            72,
            0,
            0,
            0});
            // 
            // cekFHSC
            // 
            this.cekFHSC.AutoSize = true;
            this.cekFHSC.Checked = true;
            this.cekFHSC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekFHSC.Location = new System.Drawing.Point(110, 17);
            this.cekFHSC.Name = "cekFHSC";
            this.cekFHSC.Size = new System.Drawing.Size(72, 16);
            this.cekFHSC.TabIndex = 300;
            this.cekFHSC.Text = "发货时长";
            this.cekFHSC.UseVisualStyleBackColor = true;
            // 
            // cekBrand
            // 
            this.cekBrand.AutoSize = true;
            this.cekBrand.Checked = true;
            this.cekBrand.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cekBrand.Location = new System.Drawing.Point(13, 18);
            this.cekBrand.Name = "cekBrand";
            this.cekBrand.Size = new System.Drawing.Size(96, 16);
            this.cekBrand.TabIndex = 299;
            this.cekBrand.Text = "品牌改为其他";
            this.cekBrand.UseVisualStyleBackColor = true;
            // 
            // txtdesc
            // 
            this.txtdesc.Location = new System.Drawing.Point(132, 22);
            this.txtdesc.Name = "txtdesc";
            this.txtdesc.Size = new System.Drawing.Size(156, 21);
            this.txtdesc.TabIndex = 305;
            this.txtdesc.Text = "详情正在加载中，请稍候...";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(3, 14);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(840, 620);
            this.tabControl1.TabIndex = 299;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(832, 594);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "产品列表";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labSuccess);
            this.tabPage2.Controls.Add(this.groupBox11);
            this.tabPage2.Controls.Add(this.groupBox10);
            this.tabPage2.Controls.Add(this.groupBox9);
            this.tabPage2.Controls.Add(this.groupBox8);
            this.tabPage2.Controls.Add(this.groupBox7);
            this.tabPage2.Controls.Add(this.button12);
            this.tabPage2.Controls.Add(this.txtPath_TU_JX);
            this.tabPage2.Controls.Add(this.groupBox6);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Controls.Add(this.txtJX_UPloadMessage);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.txtTitles);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.btnStop);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.txtPicMess);
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(832, 594);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "裂变配置";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // labSuccess
            // 
            this.labSuccess.AutoSize = true;
            this.labSuccess.Location = new System.Drawing.Point(55, 397);
            this.labSuccess.Name = "labSuccess";
            this.labSuccess.Size = new System.Drawing.Size(47, 12);
            this.labSuccess.TabIndex = 306;
            this.labSuccess.Text = "成功0个";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.rad美国);
            this.groupBox11.Controls.Add(this.rad日本);
            this.groupBox11.Controls.Add(this.rad韩国);
            this.groupBox11.Controls.Add(this.rad台湾);
            this.groupBox11.Controls.Add(this.ra香港);
            this.groupBox11.Controls.Add(this.rad中国);
            this.groupBox11.Location = new System.Drawing.Point(649, 208);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(176, 75);
            this.groupBox11.TabIndex = 305;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "采购地区（不懂勿改）";
            // 
            // rad美国
            // 
            this.rad美国.AutoSize = true;
            this.rad美国.Location = new System.Drawing.Point(112, 47);
            this.rad美国.Name = "rad美国";
            this.rad美国.Size = new System.Drawing.Size(47, 16);
            this.rad美国.TabIndex = 283;
            this.rad美国.Text = "美国";
            this.rad美国.UseVisualStyleBackColor = true;
            // 
            // rad日本
            // 
            this.rad日本.AutoSize = true;
            this.rad日本.Location = new System.Drawing.Point(59, 47);
            this.rad日本.Name = "rad日本";
            this.rad日本.Size = new System.Drawing.Size(47, 16);
            this.rad日本.TabIndex = 282;
            this.rad日本.Text = "日本";
            this.rad日本.UseVisualStyleBackColor = true;
            // 
            // rad韩国
            // 
            this.rad韩国.AutoSize = true;
            this.rad韩国.Location = new System.Drawing.Point(6, 47);
            this.rad韩国.Name = "rad韩国";
            this.rad韩国.Size = new System.Drawing.Size(47, 16);
            this.rad韩国.TabIndex = 281;
            this.rad韩国.Text = "韩国";
            this.rad韩国.UseVisualStyleBackColor = true;
            // 
            // rad台湾
            // 
            this.rad台湾.AutoSize = true;
            this.rad台湾.Location = new System.Drawing.Point(114, 20);
            this.rad台湾.Name = "rad台湾";
            this.rad台湾.Size = new System.Drawing.Size(47, 16);
            this.rad台湾.TabIndex = 280;
            this.rad台湾.Text = "台湾";
            this.rad台湾.UseVisualStyleBackColor = true;
            // 
            // ra香港
            // 
            this.ra香港.AutoSize = true;
            this.ra香港.Location = new System.Drawing.Point(61, 20);
            this.ra香港.Name = "ra香港";
            this.ra香港.Size = new System.Drawing.Size(47, 16);
            this.ra香港.TabIndex = 279;
            this.ra香港.Text = "香港";
            this.ra香港.UseVisualStyleBackColor = true;
            // 
            // rad中国
            // 
            this.rad中国.AutoSize = true;
            this.rad中国.Checked = true;
            this.rad中国.Location = new System.Drawing.Point(6, 20);
            this.rad中国.Name = "rad中国";
            this.rad中国.Size = new System.Drawing.Size(47, 16);
            this.rad中国.TabIndex = 278;
            this.rad中国.TabStop = true;
            this.rad中国.Text = "中国";
            this.rad中国.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.cekMin);
            this.groupBox10.Controls.Add(this.numJS_Min);
            this.groupBox10.Controls.Add(this.label14);
            this.groupBox10.Controls.Add(this.numCS_Min);
            this.groupBox10.Controls.Add(this.label16);
            this.groupBox10.Location = new System.Drawing.Point(220, 101);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(246, 46);
            this.groupBox10.TabIndex = 304;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "最低SKU价格";
            // 
            // cekMin
            // 
            this.cekMin.AutoSize = true;
            this.cekMin.Location = new System.Drawing.Point(32, 18);
            this.cekMin.Name = "cekMin";
            this.cekMin.Size = new System.Drawing.Size(15, 14);
            this.cekMin.TabIndex = 254;
            this.cekMin.UseVisualStyleBackColor = true;
            // 
            // numJS_Min
            // 
            this.numJS_Min.DecimalPlaces = 1;
            this.numJS_Min.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numJS_Min.Location = new System.Drawing.Point(173, 13);
            this.numJS_Min.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numJS_Min.Name = "numJS_Min";
            this.numJS_Min.Size = new System.Drawing.Size(50, 21);
            this.numJS_Min.TabIndex = 253;
            this.numJS_Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(142, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 12);
            this.label14.TabIndex = 252;
            this.label14.Text = "加上";
            // 
            // numCS_Min
            // 
            this.numCS_Min.DecimalPlaces = 1;
            this.numCS_Min.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCS_Min.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCS_Min.Location = new System.Drawing.Point(84, 14);
            this.numCS_Min.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCS_Min.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCS_Min.Name = "numCS_Min";
            this.numCS_Min.Size = new System.Drawing.Size(52, 21);
            this.numCS_Min.TabIndex = 251;
            this.numCS_Min.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCS_Min.Value = new decimal(new int[] {
            11,
            0,
            0,
            65536});
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(53, 19);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 12);
            this.label16.TabIndex = 250;
            this.label16.Text = "乘以";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.button11);
            this.groupBox9.Controls.Add(this.button14);
            this.groupBox9.Controls.Add(this.txtVideo);
            this.groupBox9.Location = new System.Drawing.Point(600, 153);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(225, 45);
            this.groupBox9.TabIndex = 303;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "视频";
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(167, 14);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(49, 23);
            this.button11.TabIndex = 293;
            this.button11.Text = "清空";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button14
            // 
            this.button14.Location = new System.Drawing.Point(114, 14);
            this.button14.Name = "button14";
            this.button14.Size = new System.Drawing.Size(49, 23);
            this.button14.TabIndex = 292;
            this.button14.Text = "加载";
            this.button14.UseVisualStyleBackColor = true;
            this.button14.Click += new System.EventHandler(this.button14_Click);
            // 
            // txtVideo
            // 
            this.txtVideo.Enabled = false;
            this.txtVideo.Location = new System.Drawing.Point(6, 16);
            this.txtVideo.Name = "txtVideo";
            this.txtVideo.Size = new System.Drawing.Size(102, 21);
            this.txtVideo.TabIndex = 292;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.txtFL);
            this.groupBox8.Controls.Add(this.button13);
            this.groupBox8.Controls.Add(this.comFL);
            this.groupBox8.Location = new System.Drawing.Point(323, 153);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(271, 44);
            this.groupBox8.TabIndex = 302;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "店铺分类";
            // 
            // txtFL
            // 
            this.txtFL.Enabled = false;
            this.txtFL.Location = new System.Drawing.Point(11, 16);
            this.txtFL.Name = "txtFL";
            this.txtFL.Size = new System.Drawing.Size(78, 21);
            this.txtFL.TabIndex = 291;
            // 
            // button13
            // 
            this.button13.Location = new System.Drawing.Point(199, 14);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(49, 23);
            this.button13.TabIndex = 281;
            this.button13.Text = "加载";
            this.button13.UseVisualStyleBackColor = true;
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // comFL
            // 
            this.comFL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comFL.FormattingEnabled = true;
            this.comFL.Location = new System.Drawing.Point(96, 16);
            this.comFL.Name = "comFL";
            this.comFL.Size = new System.Drawing.Size(96, 20);
            this.comFL.TabIndex = 280;
            this.comFL.SelectedIndexChanged += new System.EventHandler(this.comFL_SelectedIndexChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.txtGDHH);
            this.groupBox7.Controls.Add(this.radGDHH);
            this.groupBox7.Controls.Add(this.radSJHH);
            this.groupBox7.Location = new System.Drawing.Point(9, 148);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(308, 49);
            this.groupBox7.TabIndex = 301;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "商家编码选项";
            // 
            // txtGDHH
            // 
            this.txtGDHH.Location = new System.Drawing.Point(220, 19);
            this.txtGDHH.Name = "txtGDHH";
            this.txtGDHH.Size = new System.Drawing.Size(81, 21);
            this.txtGDHH.TabIndex = 288;
            // 
            // radGDHH
            // 
            this.radGDHH.AutoSize = true;
            this.radGDHH.Location = new System.Drawing.Point(172, 21);
            this.radGDHH.Name = "radGDHH";
            this.radGDHH.Size = new System.Drawing.Size(47, 16);
            this.radGDHH.TabIndex = 1;
            this.radGDHH.Text = "固定";
            this.radGDHH.UseVisualStyleBackColor = true;
            // 
            // radSJHH
            // 
            this.radSJHH.AutoSize = true;
            this.radSJHH.Checked = true;
            this.radSJHH.Location = new System.Drawing.Point(11, 21);
            this.radSJHH.Name = "radSJHH";
            this.radSJHH.Size = new System.Drawing.Size(155, 16);
            this.radSJHH.TabIndex = 0;
            this.radSJHH.TabStop = true;
            this.radSJHH.Text = "tb-原商品ID_原商品价格";
            this.radSJHH.UseVisualStyleBackColor = true;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(448, 392);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(138, 23);
            this.button12.TabIndex = 300;
            this.button12.Text = "导出淘宝助理csv";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label11);
            this.groupBox6.Controls.Add(this.numSpan);
            this.groupBox6.Controls.Add(this.label1);
            this.groupBox6.Controls.Add(this.radEmptyDes);
            this.groupBox6.Controls.Add(this.radDifferentPic);
            this.groupBox6.Controls.Add(this.radSamePic);
            this.groupBox6.Controls.Add(this.txtdesc);
            this.groupBox6.Location = new System.Drawing.Point(7, 292);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(819, 49);
            this.groupBox6.TabIndex = 299;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "详情选项";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(720, 26);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 311;
            this.label11.Text = "毫秒";
            // 
            // numSpan
            // 
            this.numSpan.Location = new System.Drawing.Point(656, 22);
            this.numSpan.Maximum = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.numSpan.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numSpan.Name = "numSpan";
            this.numSpan.Size = new System.Drawing.Size(61, 21);
            this.numSpan.TabIndex = 310;
            this.numSpan.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(597, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 309;
            this.label1.Text = "上传间隔";
            // 
            // radEmptyDes
            // 
            this.radEmptyDes.AutoSize = true;
            this.radEmptyDes.Location = new System.Drawing.Point(22, 24);
            this.radEmptyDes.Name = "radEmptyDes";
            this.radEmptyDes.Size = new System.Drawing.Size(107, 16);
            this.radEmptyDes.TabIndex = 308;
            this.radEmptyDes.Text = "电脑用以下文字";
            this.radEmptyDes.UseVisualStyleBackColor = true;
            // 
            // radDifferentPic
            // 
            this.radDifferentPic.AutoSize = true;
            this.radDifferentPic.Location = new System.Drawing.Point(446, 24);
            this.radDifferentPic.Name = "radDifferentPic";
            this.radDifferentPic.Size = new System.Drawing.Size(143, 16);
            this.radDifferentPic.TabIndex = 307;
            this.radDifferentPic.Text = "电脑手机图片分别上传";
            this.radDifferentPic.UseVisualStyleBackColor = true;
            // 
            // radSamePic
            // 
            this.radSamePic.AutoSize = true;
            this.radSamePic.Checked = true;
            this.radSamePic.Location = new System.Drawing.Point(309, 24);
            this.radSamePic.Name = "radSamePic";
            this.radSamePic.Size = new System.Drawing.Size(131, 16);
            this.radSamePic.TabIndex = 306;
            this.radSamePic.TabStop = true;
            this.radSamePic.Text = "电脑手机共用一套图";
            this.radSamePic.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button15
            // 
            this.button15.ForeColor = System.Drawing.Color.Red;
            this.button15.Location = new System.Drawing.Point(336, 8);
            this.button15.Name = "button15";
            this.button15.Size = new System.Drawing.Size(122, 23);
            this.button15.TabIndex = 300;
            this.button15.Text = "视频截图(VIP公测)";
            this.button15.UseVisualStyleBackColor = true;
            this.button15.Visible = false;
            this.button15.Click += new System.EventHandler(this.button15_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox12);
            this.tabPage3.Controls.Add(this.groupBox13);
            this.tabPage3.Controls.Add(this.groupBox14);
            this.tabPage3.Controls.Add(this.groupBox15);
            this.tabPage3.Controls.Add(this.cekSJHH);
            this.tabPage3.Controls.Add(this.cekSJXH);
            this.tabPage3.Controls.Add(this.cekMain);
            this.tabPage3.Controls.Add(this.numMain);
            this.tabPage3.Controls.Add(this.cekDesc);
            this.tabPage3.Controls.Add(this.numDescImg_height1);
            this.tabPage3.Controls.Add(this.numDescImg_hight2);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.numThread);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(832, 594);
            this.tabPage3.Text = "其他配置";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.groupBox12.Controls.Add(this.cekBrand1);
            this.groupBox12.Controls.Add(this.cekBrand2);
            this.groupBox12.Controls.Add(this.cekBrand3);
            this.groupBox12.Controls.Add(this.txtBrand3);
            this.groupBox12.Location = new System.Drawing.Point(9, 9);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(400, 50);
            this.groupBox12.Text = "品牌";
            this.cekBrand1.AutoSize = true;
            this.cekBrand1.Checked = true;
            this.cekBrand1.Location = new System.Drawing.Point(12, 20);
            this.cekBrand1.Name = "cekBrand1";
            this.cekBrand1.Text = "无品牌/其他";
            this.cekBrand2.AutoSize = true;
            this.cekBrand2.Location = new System.Drawing.Point(120, 20);
            this.cekBrand2.Name = "cekBrand2";
            this.cekBrand2.Text = "原品牌";
            this.cekBrand3.AutoSize = true;
            this.cekBrand3.Location = new System.Drawing.Point(200, 20);
            this.cekBrand3.Name = "cekBrand3";
            this.cekBrand3.Text = "指定品牌";
            this.txtBrand3.Location = new System.Drawing.Point(280, 18);
            this.txtBrand3.Name = "txtBrand3";
            this.txtBrand3.Size = new System.Drawing.Size(110, 21);
            this.groupBox13.Controls.Add(this.cekSKU_SJM);
            this.groupBox13.Controls.Add(this.radFront);
            this.groupBox13.Controls.Add(this.rad_Back);
            this.groupBox13.Location = new System.Drawing.Point(420, 9);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(400, 50);
            this.groupBox13.Text = "SKU名随机码";
            this.cekSKU_SJM.AutoSize = true;
            this.cekSKU_SJM.Location = new System.Drawing.Point(12, 20);
            this.cekSKU_SJM.Name = "cekSKU_SJM";
            this.cekSKU_SJM.Text = "SKU名加随机码";
            this.radFront.AutoSize = true;
            this.radFront.Checked = true;
            this.radFront.Location = new System.Drawing.Point(150, 20);
            this.radFront.Name = "radFront";
            this.radFront.Text = "前置";
            this.rad_Back.AutoSize = true;
            this.rad_Back.Location = new System.Drawing.Point(220, 20);
            this.rad_Back.Name = "rad_Back";
            this.rad_Back.Text = "后置";
            this.groupBox14.Controls.Add(this.radBInt0);
            this.groupBox14.Controls.Add(this.radBInt1);
            this.groupBox14.Controls.Add(this.radBInt2);
            this.groupBox14.Location = new System.Drawing.Point(9, 65);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(400, 50);
            this.groupBox14.Text = "价格小数";
            this.radBInt0.AutoSize = true;
            this.radBInt0.Location = new System.Drawing.Point(12, 20);
            this.radBInt0.Name = "radBInt0";
            this.radBInt0.Text = "取整";
            this.radBInt1.AutoSize = true;
            this.radBInt1.Location = new System.Drawing.Point(90, 20);
            this.radBInt1.Name = "radBInt1";
            this.radBInt1.Text = "保留1位";
            this.radBInt2.AutoSize = true;
            this.radBInt2.Checked = true;
            this.radBInt2.Location = new System.Drawing.Point(180, 20);
            this.radBInt2.Name = "radBInt2";
            this.radBInt2.Text = "保留2位";
            this.groupBox15.Controls.Add(this.radFLSelect);
            this.groupBox15.Controls.Add(this.radFLCustom);
            this.groupBox15.Controls.Add(this.txtFLName);
            this.groupBox15.Location = new System.Drawing.Point(420, 65);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(400, 50);
            this.groupBox15.Text = "店铺分类";
            this.radFLSelect.AutoSize = true;
            this.radFLSelect.Checked = true;
            this.radFLSelect.Location = new System.Drawing.Point(12, 20);
            this.radFLSelect.Name = "radFLSelect";
            this.radFLSelect.Text = "用所选分类";
            this.radFLCustom.AutoSize = true;
            this.radFLCustom.Location = new System.Drawing.Point(120, 20);
            this.radFLCustom.Name = "radFLCustom";
            this.radFLCustom.Text = "自定义分类";
            this.txtFLName.Location = new System.Drawing.Point(220, 18);
            this.txtFLName.Name = "txtFLName";
            this.txtFLName.Size = new System.Drawing.Size(160, 21);
            this.cekSJHH.AutoSize = true;
            this.cekSJHH.Checked = true;
            this.cekSJHH.Location = new System.Drawing.Point(15, 125);
            this.cekSJHH.Name = "cekSJHH";
            this.cekSJHH.Text = "随机货号";
            this.cekSJXH.AutoSize = true;
            this.cekSJXH.Location = new System.Drawing.Point(110, 125);
            this.cekSJXH.Name = "cekSJXH";
            this.cekSJXH.Text = "随机型号";
            this.cekMain.AutoSize = true;
            this.cekMain.Location = new System.Drawing.Point(15, 157);
            this.cekMain.Name = "cekMain";
            this.cekMain.Text = "主图随机微调";
            this.numMain.Location = new System.Drawing.Point(140, 153);
            this.numMain.Maximum = new decimal(new int[] { 100, 0, 0, 0});
            this.numMain.Minimum = new decimal(new int[] { 2, 0, 0, 0});
            this.numMain.Name = "numMain";
            this.numMain.Size = new System.Drawing.Size(55, 21);
            this.numMain.Value = new decimal(new int[] { 10, 0, 0, 0});
            this.cekDesc.AutoSize = true;
            this.cekDesc.Location = new System.Drawing.Point(15, 189);
            this.cekDesc.Name = "cekDesc";
            this.cekDesc.Text = "详情图随机切高";
            this.numDescImg_height1.Location = new System.Drawing.Point(140, 185);
            this.numDescImg_height1.Maximum = new decimal(new int[] { 10000, 0, 0, 0});
            this.numDescImg_height1.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numDescImg_height1.Name = "numDescImg_height1";
            this.numDescImg_height1.Size = new System.Drawing.Size(55, 21);
            this.numDescImg_height1.Value = new decimal(new int[] { 800, 0, 0, 0});
            this.numDescImg_hight2.Location = new System.Drawing.Point(200, 185);
            this.numDescImg_hight2.Maximum = new decimal(new int[] { 10000, 0, 0, 0});
            this.numDescImg_hight2.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numDescImg_hight2.Name = "numDescImg_hight2";
            this.numDescImg_hight2.Size = new System.Drawing.Size(55, 21);
            this.numDescImg_hight2.Value = new decimal(new int[] { 1000, 0, 0, 0});
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 221);
            this.label7.Name = "label7";
            this.label7.Text = "上传线程";
            this.numThread.Location = new System.Drawing.Point(140, 217);
            this.numThread.Maximum = new decimal(new int[] { 10, 0, 0, 0});
            this.numThread.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numThread.Name = "numThread";
            this.numThread.Size = new System.Drawing.Size(55, 21);
            this.numThread.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // UC_UploadLB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labZH);
            this.Controls.Add(this.button15);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Name = "UC_UploadLB";
            this.Size = new System.Drawing.Size(850, 637);
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCha)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numYF1)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFHSC)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numJS_Min)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_Min)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSpan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numCS_URL;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numSJ_URL;
        private System.Windows.Forms.TextBox txtPath_TU_JX;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Url_Upload;
        private System.Windows.Forms.RadioButton radType_Url0;
        private System.Windows.Forms.RadioButton radType_UrlType1;
        private System.Windows.Forms.DateTimePicker datetimeUrl;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.NumericUpDown numUrl;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.RadioButton rad_UrlType1_AllDay;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labZH;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox txtJX_UPloadMessage;
        private System.Windows.Forms.RadioButton radCKValue2ND;
        private System.Windows.Forms.TextBox txtTimeUp;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox txtFHD;
        private System.Windows.Forms.Button btnFHD;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.DateTimePicker dateTimePickerAllDay;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numCha;
        private System.Windows.Forms.CheckBox cekDescImageSUIJI;
        private System.Windows.Forms.CheckBox cekDesc_Delete_SJ;
        private System.Windows.Forms.CheckBox cekSJBM;
        private System.Windows.Forms.CheckBox cekDesc_OnlyM;
        private System.Windows.Forms.CheckBox cekSKU_Delete_SJ;
        private System.Windows.Forms.Button button7;
        private System.ComponentModel.BackgroundWorker backgroundWorker_Url_UploadCLImg;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox cekSaveInt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtTemplate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.TextBox txtFHD2;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numYF1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radFHD_Check;
        private System.Windows.Forms.RadioButton radFHD_SJ;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox txtPicMess;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox txtTitles;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox cekSkuMain;
        private System.Windows.Forms.CheckBox cekLink;
        private System.Windows.Forms.CheckBox cekOnSaleTitle;
        private System.Windows.Forms.CheckBox cekStockTitle;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numFHSC;
        private System.Windows.Forms.CheckBox cekFHSC;
        private System.Windows.Forms.CheckBox cekBrand;
        private System.Windows.Forms.TextBox txtdesc;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label labSuccess;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.RadioButton rad美国;
        private System.Windows.Forms.RadioButton rad日本;
        private System.Windows.Forms.RadioButton rad韩国;
        private System.Windows.Forms.RadioButton rad台湾;
        private System.Windows.Forms.RadioButton ra香港;
        private System.Windows.Forms.RadioButton rad中国;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.CheckBox cekMin;
        private System.Windows.Forms.NumericUpDown numJS_Min;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numCS_Min;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.TextBox txtVideo;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.TextBox txtFL;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.ComboBox comFL;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox txtGDHH;
        private System.Windows.Forms.RadioButton radGDHH;
        private System.Windows.Forms.RadioButton radSJHH;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.NumericUpDown numSpan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radEmptyDes;
        private System.Windows.Forms.RadioButton radDifferentPic;
        private System.Windows.Forms.RadioButton radSamePic;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.CheckBox cekBrand1;
        private System.Windows.Forms.CheckBox cekBrand2;
        private System.Windows.Forms.CheckBox cekBrand3;
        private System.Windows.Forms.TextBox txtBrand3;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.CheckBox cekSKU_SJM;
        private System.Windows.Forms.RadioButton radFront;
        private System.Windows.Forms.RadioButton rad_Back;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.RadioButton radBInt0;
        private System.Windows.Forms.RadioButton radBInt1;
        private System.Windows.Forms.RadioButton radBInt2;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.RadioButton radFLSelect;
        private System.Windows.Forms.RadioButton radFLCustom;
        private System.Windows.Forms.TextBox txtFLName;
        private System.Windows.Forms.CheckBox cekSJHH;
        private System.Windows.Forms.CheckBox cekSJXH;
        private System.Windows.Forms.CheckBox cekMain;
        private System.Windows.Forms.NumericUpDown numMain;
        private System.Windows.Forms.CheckBox cekDesc;
        private System.Windows.Forms.NumericUpDown numDescImg_height1;
        private System.Windows.Forms.NumericUpDown numDescImg_hight2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown numThread;
        private System.Windows.Forms.TabPage tabPage3;
    }
}
