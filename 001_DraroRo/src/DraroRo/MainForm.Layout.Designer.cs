using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DraroRo
{
	public partial class MainForm : Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage16 = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.button4 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.button59 = new System.Windows.Forms.Button();
			this.button58 = new System.Windows.Forms.Button();
			this.labProductCountFromKeyword = new System.Windows.Forms.Label();
			this.button57 = new System.Windows.Forms.Button();
			this.label96 = new System.Windows.Forms.Label();
			this.txtProductCountKeyword = new System.Windows.Forms.TextBox();
			this.button56 = new System.Windows.Forms.Button();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.panelproduct1 = new System.Windows.Forms.Panel();
			this.numericUpDown_JX_Cha = new System.Windows.Forms.NumericUpDown();
			this.label81 = new System.Windows.Forms.Label();
			this.numericUpDownSingleSaleCount_JX1 = new System.Windows.Forms.NumericUpDown();
			this.label82 = new System.Windows.Forms.Label();
			this.numericUpDownPrice_JX = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.label85 = new System.Windows.Forms.Label();
			this.numericUpDownMaxPrice_JX = new System.Windows.Forms.NumericUpDown();
			this.radType3 = new System.Windows.Forms.RadioButton();
			this.radType1 = new System.Windows.Forms.RadioButton();
			this.label16 = new System.Windows.Forms.Label();
			this.numDRS = new System.Windows.Forms.NumericUpDown();
			this.num_totalp2 = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.num_totalp = new System.Windows.Forms.NumericUpDown();
			this.cek_totalp = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numericUpDownPrice_JX2 = new System.Windows.Forms.NumericUpDown();
			this.txtNotContain = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.cekKeyWord_Out = new System.Windows.Forms.CheckBox();
			this.label84 = new System.Windows.Forms.Label();
			this.label83 = new System.Windows.Forms.Label();
			this.numericUpDownPageCount_JX = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownSingleSaleCount_JX2 = new System.Windows.Forms.NumericUpDown();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.button48 = new System.Windows.Forms.Button();
			this.label79 = new System.Windows.Forms.Label();
			this.label80 = new System.Windows.Forms.Label();
			this.txtOnlineLongNot = new System.Windows.Forms.TextBox();
			this.txtOnlineLong = new System.Windows.Forms.TextBox();
			this.button49 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.button45 = new System.Windows.Forms.Button();
			this.txtAutoSaveWW = new System.Windows.Forms.TextBox();
			this.label64 = new System.Windows.Forms.Label();
			this.num_salecount1_today = new System.Windows.Forms.NumericUpDown();
			this.label62 = new System.Windows.Forms.Label();
			this.button40 = new System.Windows.Forms.Button();
			this.textBoxContainWW = new System.Windows.Forms.TextBox();
			this.button42 = new System.Windows.Forms.Button();
			this.label61 = new System.Windows.Forms.Label();
			this.textBoxMessageWW = new System.Windows.Forms.TextBox();
			this.textBoxResultWW = new System.Windows.Forms.TextBox();
			this.buttonCJWW = new System.Windows.Forms.Button();
			this.cek_Today = new System.Windows.Forms.CheckBox();
			this.tabPage12 = new System.Windows.Forms.TabPage();
			this.numJS2 = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.numCS2 = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.labGridCount = new System.Windows.Forms.Label();
			this.Nprice2 = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.NPrice1 = new System.Windows.Forms.NumericUpDown();
			this.progressBar_Upload = new System.Windows.Forms.ProgressBar();
			this.button1 = new System.Windows.Forms.Button();
			this.labCount = new System.Windows.Forms.Label();
			this.cek_RGCG_Search = new System.Windows.Forms.CheckBox();
			this.btnIn = new System.Windows.Forms.Button();
			this.btnOut = new System.Windows.Forms.Button();
			this.button60 = new System.Windows.Forms.Button();
			this.txtNick_ForTaskSearch = new System.Windows.Forms.TextBox();
			this.button55 = new System.Windows.Forms.Button();
			this.dataGridViewProduct_JX = new System.Windows.Forms.DataGridView();
			this.cekID = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.id1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.price1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.id2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.price2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.coltitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colKword = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.rad_UrlType1_AllDay = new System.Windows.Forms.RadioButton();
			this.button53 = new System.Windows.Forms.Button();
			this.button54 = new System.Windows.Forms.Button();
			this.button52 = new System.Windows.Forms.Button();
			this.button51 = new System.Windows.Forms.Button();
			this.button50 = new System.Windows.Forms.Button();
			this.label91 = new System.Windows.Forms.Label();
			this.txtsale2 = new System.Windows.Forms.TextBox();
			this.label92 = new System.Windows.Forms.Label();
			this.txtprice2 = new System.Windows.Forms.TextBox();
			this.label93 = new System.Windows.Forms.Label();
			this.txtid2 = new System.Windows.Forms.TextBox();
			this.label94 = new System.Windows.Forms.Label();
			this.txttitle2 = new System.Windows.Forms.TextBox();
			this.label95 = new System.Windows.Forms.Label();
			this.label90 = new System.Windows.Forms.Label();
			this.txtsale1 = new System.Windows.Forms.TextBox();
			this.label89 = new System.Windows.Forms.Label();
			this.txtprice1 = new System.Windows.Forms.TextBox();
			this.label88 = new System.Windows.Forms.Label();
			this.txtid1 = new System.Windows.Forms.TextBox();
			this.label87 = new System.Windows.Forms.Label();
			this.txttitle1 = new System.Windows.Forms.TextBox();
			this.label86 = new System.Windows.Forms.Label();
			this.button47 = new System.Windows.Forms.Button();
			this.txtPath_TU_JX = new System.Windows.Forms.TextBox();
			this.label78 = new System.Windows.Forms.Label();
			this.button46 = new System.Windows.Forms.Button();
			this.txtTaskName1 = new System.Windows.Forms.TextBox();
			this.label77 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.phPrice2 = new System.Windows.Forms.NumericUpDown();
			this.label19 = new System.Windows.Forms.Label();
			this.cek_Filter = new System.Windows.Forms.CheckBox();
			this.label20 = new System.Windows.Forms.Label();
			this.rad_Down_Bazai = new System.Windows.Forms.RadioButton();
			this.phPrice1 = new System.Windows.Forms.NumericUpDown();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.rad_Upload_Bazai = new System.Windows.Forms.RadioButton();
			this.label14 = new System.Windows.Forms.Label();
			this.numFileProductCount = new System.Windows.Forms.NumericUpDown();
			this.rad_CreateFile_PL = new System.Windows.Forms.RadioButton();
			this.Rad_Upload_Dispatch_JX_Cek = new System.Windows.Forms.RadioButton();
			this.Rad_Split_Files = new System.Windows.Forms.RadioButton();
			this.rad_createFile = new System.Windows.Forms.RadioButton();
			this.button27 = new System.Windows.Forms.Button();
			this.Rad_Upload_Dispatch_PL = new System.Windows.Forms.RadioButton();
			this.Rad_Upload_Dispatch_JX_CL = new System.Windows.Forms.RadioButton();
			this.Rad_Upload_Dispatch_JX = new System.Windows.Forms.RadioButton();
			this.rad_upload_DispatchCatName = new System.Windows.Forms.RadioButton();
			this.button28 = new System.Windows.Forms.Button();
			this.label53 = new System.Windows.Forms.Label();
			this.label49 = new System.Windows.Forms.Label();
			this.numUrl = new System.Windows.Forms.NumericUpDown();
			this.label52 = new System.Windows.Forms.Label();
			this.datetimeUrl = new System.Windows.Forms.DateTimePicker();
			this.radType_UrlType1 = new System.Windows.Forms.RadioButton();
			this.radType_Url0 = new System.Windows.Forms.RadioButton();
			this.numSJ_URL = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.numCS_URL = new System.Windows.Forms.NumericUpDown();
			this.label15 = new System.Windows.Forms.Label();
			this.label40 = new System.Windows.Forms.Label();
			this.txtUrlForUpload_Mes = new System.Windows.Forms.TextBox();
			this.txtUrlForUpload = new System.Windows.Forms.TextBox();
			this.txtIgronUrl = new System.Windows.Forms.TextBox();
			this.dataGridView2 = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.idlist = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage11 = new System.Windows.Forms.TabPage();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.contextMenu_Group = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.新建分组ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.新添店铺ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.编辑ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.重新分配类目ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.重新分配1688产品类目ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuTaskList = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.暂停ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.重新开始ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.backgroundWorker_Url_Upload = new System.ComponentModel.BackgroundWorker();
			this.timerPictures = new System.Windows.Forms.Timer(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.backgroundWorkerWW = new System.ComponentModel.BackgroundWorker();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1.SuspendLayout();
			this.tabPage16.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.panelproduct1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_JX_Cha)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSingleSaleCount_JX1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice_JX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxPrice_JX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDRS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_totalp2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num_totalp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice_JX2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPageCount_JX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSingleSaleCount_JX2)).BeginInit();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.num_salecount1_today)).BeginInit();
			this.tabPage12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numJS2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCS2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Nprice2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NPrice1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JX)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.phPrice2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.phPrice1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFileProductCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUrl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.tabPage11.SuspendLayout();
			this.contextMenu_Group.SuspendLayout();
			this.contextMenuTaskList.SuspendLayout();
			base.SuspendLayout();
			this.tabControl1.Controls.Add(this.tabPage16);
			this.tabControl1.Controls.Add(this.tabPage12);
			this.tabControl1.Controls.Add(this.tabPage11);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(2, 2);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(982, 603);
			this.tabControl1.TabIndex = 0;
			this.tabPage16.Controls.Add(this.label1);
			this.tabPage16.Controls.Add(this.button4);
			this.tabPage16.Controls.Add(this.button3);
			this.tabPage16.Controls.Add(this.groupBox6);
			this.tabPage16.Controls.Add(this.button56);
			this.tabPage16.Controls.Add(this.groupBox5);
			this.tabPage16.Controls.Add(this.groupBox4);
			this.tabPage16.Controls.Add(this.button45);
			this.tabPage16.Controls.Add(this.txtAutoSaveWW);
			this.tabPage16.Controls.Add(this.label64);
			this.tabPage16.Controls.Add(this.num_salecount1_today);
			this.tabPage16.Controls.Add(this.label62);
			this.tabPage16.Controls.Add(this.button40);
			this.tabPage16.Controls.Add(this.textBoxContainWW);
			this.tabPage16.Controls.Add(this.button42);
			this.tabPage16.Controls.Add(this.label61);
			this.tabPage16.Controls.Add(this.textBoxMessageWW);
			this.tabPage16.Controls.Add(this.textBoxResultWW);
			this.tabPage16.Controls.Add(this.buttonCJWW);
			this.tabPage16.Controls.Add(this.cek_Today);
			this.tabPage16.Location = new System.Drawing.Point(4, 26);
			this.tabPage16.Name = "tabPage16";
			this.tabPage16.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage16.Size = new System.Drawing.Size(974, 573);
			this.tabPage16.TabIndex = 18;
			this.tabPage16.Text = "采集产品";
			this.tabPage16.UseVisualStyleBackColor = true;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(848, 256);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(105, 17);
			this.label1.TabIndex = 176;
			this.label1.Text = "产品1今日销量>=";
			this.label1.Visible = false;
			this.button4.Location = new System.Drawing.Point(858, 136);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(76, 26);
			this.button4.TabIndex = 184;
			this.button4.Text = "重新登录";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Click += new System.EventHandler(this.button4_Click);
			this.button3.BackColor = System.Drawing.Color.Red;
			this.button3.ForeColor = System.Drawing.Color.White;
			this.button3.Location = new System.Drawing.Point(21, 541);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(183, 23);
			this.button3.TabIndex = 183;
			this.button3.Text = "以上关键词分配到店铺";
			this.button3.UseVisualStyleBackColor = false;
			this.button3.Click += new System.EventHandler(this.button3_Click_1);
			this.groupBox6.Controls.Add(this.button59);
			this.groupBox6.Controls.Add(this.button58);
			this.groupBox6.Controls.Add(this.labProductCountFromKeyword);
			this.groupBox6.Controls.Add(this.button57);
			this.groupBox6.Controls.Add(this.label96);
			this.groupBox6.Controls.Add(this.txtProductCountKeyword);
			this.groupBox6.Location = new System.Drawing.Point(231, 462);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(453, 100);
			this.groupBox6.TabIndex = 164;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "关键词产品数查看工具";
			this.button59.Location = new System.Drawing.Point(370, 77);
			this.button59.Name = "button59";
			this.button59.Size = new System.Drawing.Size(75, 23);
			this.button59.TabIndex = 167;
			this.button59.Text = "今日发现";
			this.button59.UseVisualStyleBackColor = true;
			this.button59.Click += new System.EventHandler(this.button59_Click);
			this.button58.Location = new System.Drawing.Point(4, 21);
			this.button58.Name = "button58";
			this.button58.Size = new System.Drawing.Size(52, 27);
			this.button58.TabIndex = 166;
			this.button58.Text = "<<";
			this.button58.UseVisualStyleBackColor = true;
			this.button58.Click += new System.EventHandler(this.button58_Click);
			this.labProductCountFromKeyword.AutoSize = true;
			this.labProductCountFromKeyword.Location = new System.Drawing.Point(7, 70);
			this.labProductCountFromKeyword.Name = "labProductCountFromKeyword";
			this.labProductCountFromKeyword.Size = new System.Drawing.Size(68, 17);
			this.labProductCountFromKeyword.TabIndex = 31;
			this.labProductCountFromKeyword.Text = "包含产品数";
			this.button57.Location = new System.Drawing.Point(370, 50);
			this.button57.Name = "button57";
			this.button57.Size = new System.Drawing.Size(75, 23);
			this.button57.TabIndex = 165;
			this.button57.Text = "全部总数";
			this.button57.UseVisualStyleBackColor = true;
			this.button57.Click += new System.EventHandler(this.button57_Click);
			this.label96.AutoSize = true;
			this.label96.Location = new System.Drawing.Point(67, 28);
			this.label96.Name = "label96";
			this.label96.Size = new System.Drawing.Size(56, 17);
			this.label96.TabIndex = 31;
			this.label96.Text = "关键词：";
			this.txtProductCountKeyword.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtProductCountKeyword.Location = new System.Drawing.Point(125, 25);
			this.txtProductCountKeyword.Name = "txtProductCountKeyword";
			this.txtProductCountKeyword.Size = new System.Drawing.Size(320, 23);
			this.txtProductCountKeyword.TabIndex = 32;
			this.button56.Location = new System.Drawing.Point(858, 175);
			this.button56.Name = "button56";
			this.button56.Size = new System.Drawing.Size(76, 26);
			this.button56.TabIndex = 163;
			this.button56.Text = "临时导入";
			this.button56.UseVisualStyleBackColor = true;
			this.button56.Visible = false;
			this.button56.Click += new System.EventHandler(this.button56_Click);
			this.groupBox5.Controls.Add(this.panelproduct1);
			this.groupBox5.Controls.Add(this.radType3);
			this.groupBox5.Controls.Add(this.radType1);
			this.groupBox5.Controls.Add(this.label16);
			this.groupBox5.Controls.Add(this.numDRS);
			this.groupBox5.Controls.Add(this.num_totalp2);
			this.groupBox5.Controls.Add(this.label9);
			this.groupBox5.Controls.Add(this.num_totalp);
			this.groupBox5.Controls.Add(this.cek_totalp);
			this.groupBox5.Controls.Add(this.label5);
			this.groupBox5.Controls.Add(this.numericUpDownPrice_JX2);
			this.groupBox5.Controls.Add(this.txtNotContain);
			this.groupBox5.Controls.Add(this.label3);
			this.groupBox5.Controls.Add(this.cekKeyWord_Out);
			this.groupBox5.Controls.Add(this.label84);
			this.groupBox5.Controls.Add(this.label83);
			this.groupBox5.Controls.Add(this.numericUpDownPageCount_JX);
			this.groupBox5.Controls.Add(this.numericUpDownSingleSaleCount_JX2);
			this.groupBox5.Location = new System.Drawing.Point(231, 5);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(620, 286);
			this.groupBox5.TabIndex = 161;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "采集条件";
			this.panelproduct1.Controls.Add(this.numericUpDown_JX_Cha);
			this.panelproduct1.Controls.Add(this.label81);
			this.panelproduct1.Controls.Add(this.numericUpDownSingleSaleCount_JX1);
			this.panelproduct1.Controls.Add(this.label82);
			this.panelproduct1.Controls.Add(this.numericUpDownPrice_JX);
			this.panelproduct1.Controls.Add(this.label10);
			this.panelproduct1.Controls.Add(this.label85);
			this.panelproduct1.Controls.Add(this.numericUpDownMaxPrice_JX);
			this.panelproduct1.Location = new System.Drawing.Point(6, 49);
			this.panelproduct1.Name = "panelproduct1";
			this.panelproduct1.Size = new System.Drawing.Size(375, 124);
			this.panelproduct1.TabIndex = 185;
			this.numericUpDown_JX_Cha.Location = new System.Drawing.Point(158, 87);
			this.numericUpDown_JX_Cha.Name = "numericUpDown_JX_Cha";
			this.numericUpDown_JX_Cha.Size = new System.Drawing.Size(68, 23);
			this.numericUpDown_JX_Cha.TabIndex = 159;
			this.numericUpDown_JX_Cha.Value = new decimal(new int[]
			{
				35,
				0,
				0,
				0
			});
			this.label81.AutoSize = true;
			this.label81.Location = new System.Drawing.Point(20, 80);
			this.label81.Name = "label81";
			this.label81.Size = new System.Drawing.Size(128, 34);
			this.label81.TabIndex = 160;
			this.label81.Text = "两店价格相差不小于%\r\n高价=低价+30%*低价";
			this.numericUpDownSingleSaleCount_JX1.Location = new System.Drawing.Point(121, 12);
			this.numericUpDownSingleSaleCount_JX1.Name = "numericUpDownSingleSaleCount_JX1";
			this.numericUpDownSingleSaleCount_JX1.Size = new System.Drawing.Size(60, 23);
			this.numericUpDownSingleSaleCount_JX1.TabIndex = 162;
			this.numericUpDownSingleSaleCount_JX1.Value = new decimal(new int[]
			{
				8,
				0,
				0,
				0
			});
			this.label82.AutoSize = true;
			this.label82.Location = new System.Drawing.Point(20, 15);
			this.label82.Name = "label82";
			this.label82.Size = new System.Drawing.Size(99, 17);
			this.label82.TabIndex = 163;
			this.label82.Text = "产品1销量不小于";
			this.numericUpDownPrice_JX.Location = new System.Drawing.Point(146, 41);
			this.numericUpDownPrice_JX.Name = "numericUpDownPrice_JX";
			this.numericUpDownPrice_JX.Size = new System.Drawing.Size(45, 23);
			this.numericUpDownPrice_JX.TabIndex = 162;
			this.numericUpDownPrice_JX.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(197, 45);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(44, 17);
			this.label10.TabIndex = 178;
			this.label10.Text = "不大于";
			this.label85.AutoSize = true;
			this.label85.Location = new System.Drawing.Point(19, 44);
			this.label85.Name = "label85";
			this.label85.Size = new System.Drawing.Size(123, 17);
			this.label85.TabIndex = 163;
			this.label85.Text = "产品1单品价格不小于";
			this.numericUpDownMaxPrice_JX.Location = new System.Drawing.Point(247, 42);
			this.numericUpDownMaxPrice_JX.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numericUpDownMaxPrice_JX.Name = "numericUpDownMaxPrice_JX";
			this.numericUpDownMaxPrice_JX.Size = new System.Drawing.Size(45, 23);
			this.numericUpDownMaxPrice_JX.TabIndex = 177;
			this.numericUpDownMaxPrice_JX.Value = new decimal(new int[]
			{
				210,
				0,
				0,
				0
			});
			this.radType3.AutoSize = true;
			this.radType3.Location = new System.Drawing.Point(253, 11);
			this.radType3.Name = "radType3";
			this.radType3.Size = new System.Drawing.Size(98, 21);
			this.radType3.TabIndex = 184;
			this.radType3.Text = "只找一款产品";
			this.radType3.UseVisualStyleBackColor = true;
			this.radType3.CheckedChanged += new System.EventHandler(this.radType1_CheckedChanged);
			this.radType1.AutoSize = true;
			this.radType1.Checked = true;
			this.radType1.Location = new System.Drawing.Point(85, 11);
			this.radType1.Name = "radType1";
			this.radType1.Size = new System.Drawing.Size(122, 21);
			this.radType1.TabIndex = 182;
			this.radType1.TabStop = true;
			this.radType1.Text = "采集两款组合产品";
			this.radType1.UseVisualStyleBackColor = true;
			this.radType1.CheckedChanged += new System.EventHandler(this.radType1_CheckedChanged);
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(28, 233);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(99, 17);
			this.label16.TabIndex = 181;
			this.label16.Text = "产品2DRS不小于";
			this.numDRS.Location = new System.Drawing.Point(127, 230);
			this.numDRS.Maximum = new decimal(new int[]
			{
				1500,
				0,
				0,
				0
			});
			this.numDRS.Minimum = new decimal(new int[]
			{
				1400,
				0,
				0,
				0
			});
			this.numDRS.Name = "numDRS";
			this.numDRS.Size = new System.Drawing.Size(60, 23);
			this.numDRS.TabIndex = 180;
			this.numDRS.Value = new decimal(new int[]
			{
				1400,
				0,
				0,
				0
			});
			this.num_totalp2.Location = new System.Drawing.Point(505, 150);
			this.num_totalp2.Maximum = new decimal(new int[]
			{
				100000,
				0,
				0,
				0
			});
			this.num_totalp2.Name = "num_totalp2";
			this.num_totalp2.Size = new System.Drawing.Size(52, 23);
			this.num_totalp2.TabIndex = 174;
			this.num_totalp2.Value = new decimal(new int[]
			{
				800,
				0,
				0,
				0
			});
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(455, 152);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(44, 17);
			this.label9.TabIndex = 173;
			this.label9.Text = "不低于";
			this.num_totalp.Location = new System.Drawing.Point(385, 148);
			this.num_totalp.Maximum = new decimal(new int[]
			{
				100000,
				0,
				0,
				0
			});
			this.num_totalp.Name = "num_totalp";
			this.num_totalp.Size = new System.Drawing.Size(64, 23);
			this.num_totalp.TabIndex = 172;
			this.num_totalp.Value = new decimal(new int[]
			{
				70000,
				0,
				0,
				0
			});
			this.cek_totalp.AutoSize = true;
			this.cek_totalp.Location = new System.Drawing.Point(385, 118);
			this.cek_totalp.Name = "cek_totalp";
			this.cek_totalp.Size = new System.Drawing.Size(159, 21);
			this.cek_totalp.TabIndex = 171;
			this.cek_totalp.Text = "关键词下的产品数不高于";
			this.cek_totalp.UseVisualStyleBackColor = true;
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(193, 198);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(123, 17);
			this.label5.TabIndex = 170;
			this.label5.Text = "产品2单品价格不小于";
			this.numericUpDownPrice_JX2.Location = new System.Drawing.Point(322, 194);
			this.numericUpDownPrice_JX2.Name = "numericUpDownPrice_JX2";
			this.numericUpDownPrice_JX2.Size = new System.Drawing.Size(45, 23);
			this.numericUpDownPrice_JX2.TabIndex = 169;
			this.numericUpDownPrice_JX2.Value = new decimal(new int[]
			{
				45,
				0,
				0,
				0
			});
			this.txtNotContain.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtNotContain.Location = new System.Drawing.Point(380, 202);
			this.txtNotContain.Multiline = true;
			this.txtNotContain.Name = "txtNotContain";
			this.txtNotContain.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtNotContain.Size = new System.Drawing.Size(236, 84);
			this.txtNotContain.TabIndex = 31;
			this.txtNotContain.Text = "正品\r\n原创\r\n香港代购\r\n欧洲站\r\n东大门\r\n自制\r\n大喜\r\n大C\r\n大c\r\n总店\r\n旗舰店\r\nit代购\r\n外贸\r\n原单\r\n香港潮牌";
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(382, 175);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(188, 17);
			this.label3.TabIndex = 168;
			this.label3.Text = "标题、旺旺名、店名不可包含的词";
			this.cekKeyWord_Out.AutoSize = true;
			this.cekKeyWord_Out.Location = new System.Drawing.Point(385, 86);
			this.cekKeyWord_Out.Name = "cekKeyWord_Out";
			this.cekKeyWord_Out.Size = new System.Drawing.Size(179, 21);
			this.cekKeyWord_Out.TabIndex = 165;
			this.cekKeyWord_Out.Text = "关键词扩展(扩展到最小一级)";
			this.cekKeyWord_Out.UseVisualStyleBackColor = true;
			this.label84.AutoSize = true;
			this.label84.Location = new System.Drawing.Point(387, 52);
			this.label84.Name = "label84";
			this.label84.Size = new System.Drawing.Size(56, 17);
			this.label84.TabIndex = 163;
			this.label84.Text = "采集页数";
			this.label83.AutoSize = true;
			this.label83.Location = new System.Drawing.Point(28, 196);
			this.label83.Name = "label83";
			this.label83.Size = new System.Drawing.Size(99, 17);
			this.label83.TabIndex = 165;
			this.label83.Text = "产品2销量不小于";
			this.numericUpDownPageCount_JX.Location = new System.Drawing.Point(449, 49);
			this.numericUpDownPageCount_JX.Name = "numericUpDownPageCount_JX";
			this.numericUpDownPageCount_JX.Size = new System.Drawing.Size(68, 23);
			this.numericUpDownPageCount_JX.TabIndex = 162;
			this.numericUpDownPageCount_JX.Value = new decimal(new int[]
			{
				10,
				0,
				0,
				0
			});
			this.numericUpDownSingleSaleCount_JX2.Location = new System.Drawing.Point(127, 193);
			this.numericUpDownSingleSaleCount_JX2.Name = "numericUpDownSingleSaleCount_JX2";
			this.numericUpDownSingleSaleCount_JX2.Size = new System.Drawing.Size(60, 23);
			this.numericUpDownSingleSaleCount_JX2.TabIndex = 164;
			this.numericUpDownSingleSaleCount_JX2.Value = new decimal(new int[]
			{
				30,
				0,
				0,
				0
			});
			this.groupBox4.BackColor = System.Drawing.Color.Transparent;
			this.groupBox4.Controls.Add(this.button48);
			this.groupBox4.Controls.Add(this.label79);
			this.groupBox4.Controls.Add(this.label80);
			this.groupBox4.Controls.Add(this.txtOnlineLongNot);
			this.groupBox4.Controls.Add(this.txtOnlineLong);
			this.groupBox4.Controls.Add(this.button49);
			this.groupBox4.Controls.Add(this.textBox1);
			this.groupBox4.Location = new System.Drawing.Point(6, 16);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(205, 266);
			this.groupBox4.TabIndex = 157;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "工具——在线获取长尾词";
			this.button48.Location = new System.Drawing.Point(122, 89);
			this.button48.Margin = new System.Windows.Forms.Padding(0);
			this.button48.Name = "button48";
			this.button48.Size = new System.Drawing.Size(61, 23);
			this.button48.TabIndex = 30;
			this.button48.Text = "清空";
			this.button48.UseVisualStyleBackColor = true;
			this.button48.Click += new System.EventHandler(this.button48_Click);
			this.label79.AutoSize = true;
			this.label79.Location = new System.Drawing.Point(17, 60);
			this.label79.Name = "label79";
			this.label79.Size = new System.Drawing.Size(44, 17);
			this.label79.TabIndex = 29;
			this.label79.Text = "剔除：";
			this.label80.AutoSize = true;
			this.label80.Location = new System.Drawing.Point(17, 25);
			this.label80.Name = "label80";
			this.label80.Size = new System.Drawing.Size(44, 17);
			this.label80.TabIndex = 19;
			this.label80.Text = "包含：";
			this.txtOnlineLongNot.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtOnlineLongNot.Location = new System.Drawing.Point(63, 57);
			this.txtOnlineLongNot.Name = "txtOnlineLongNot";
			this.txtOnlineLongNot.Size = new System.Drawing.Size(120, 23);
			this.txtOnlineLongNot.TabIndex = 28;
			this.txtOnlineLong.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtOnlineLong.Location = new System.Drawing.Point(63, 22);
			this.txtOnlineLong.Name = "txtOnlineLong";
			this.txtOnlineLong.Size = new System.Drawing.Size(120, 23);
			this.txtOnlineLong.TabIndex = 27;
			this.button49.Location = new System.Drawing.Point(11, 89);
			this.button49.Margin = new System.Windows.Forms.Padding(0);
			this.button49.Name = "button49";
			this.button49.Size = new System.Drawing.Size(111, 23);
			this.button49.TabIndex = 8;
			this.button49.Text = "在线获取";
			this.button49.UseVisualStyleBackColor = true;
			this.button49.Click += new System.EventHandler(this.button49_Click);
			this.textBox1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.textBox1.Location = new System.Drawing.Point(10, 122);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(181, 138);
			this.textBox1.TabIndex = 7;
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.button45.Location = new System.Drawing.Point(746, 532);
			this.button45.Name = "button45";
			this.button45.Size = new System.Drawing.Size(55, 23);
			this.button45.TabIndex = 148;
			this.button45.Text = "浏览";
			this.button45.UseVisualStyleBackColor = true;
			this.button45.Visible = false;
			this.button45.Click += new System.EventHandler(this.button45_Click);
			this.txtAutoSaveWW.Location = new System.Drawing.Point(702, 531);
			this.txtAutoSaveWW.Name = "txtAutoSaveWW";
			this.txtAutoSaveWW.ReadOnly = true;
			this.txtAutoSaveWW.Size = new System.Drawing.Size(42, 23);
			this.txtAutoSaveWW.TabIndex = 149;
			this.txtAutoSaveWW.Visible = false;
			this.label64.AutoSize = true;
			this.label64.Location = new System.Drawing.Point(705, 294);
			this.label64.Name = "label64";
			this.label64.Size = new System.Drawing.Size(44, 17);
			this.label64.TabIndex = 139;
			this.label64.Text = "结果：";
			this.num_salecount1_today.Location = new System.Drawing.Point(955, 253);
			this.num_salecount1_today.Name = "num_salecount1_today";
			this.num_salecount1_today.Size = new System.Drawing.Size(60, 23);
			this.num_salecount1_today.TabIndex = 175;
			this.num_salecount1_today.Visible = false;
			this.label62.AutoSize = true;
			this.label62.Location = new System.Drawing.Point(228, 294);
			this.label62.Name = "label62";
			this.label62.Size = new System.Drawing.Size(44, 17);
			this.label62.TabIndex = 138;
			this.label62.Text = "消息：";
			this.button40.Location = new System.Drawing.Point(807, 531);
			this.button40.Name = "button40";
			this.button40.Size = new System.Drawing.Size(54, 23);
			this.button40.TabIndex = 132;
			this.button40.Text = "导出";
			this.button40.UseVisualStyleBackColor = true;
			this.button40.Visible = false;
			this.button40.Click += new System.EventHandler(this.button40_Click_1);
			this.textBoxContainWW.Location = new System.Drawing.Point(21, 305);
			this.textBoxContainWW.Multiline = true;
			this.textBoxContainWW.Name = "textBoxContainWW";
			this.textBoxContainWW.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxContainWW.Size = new System.Drawing.Size(183, 230);
			this.textBoxContainWW.TabIndex = 131;
			this.textBoxContainWW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.button42.Location = new System.Drawing.Point(858, 96);
			this.button42.Name = "button42";
			this.button42.Size = new System.Drawing.Size(75, 23);
			this.button42.TabIndex = 140;
			this.button42.Text = "停止采集";
			this.button42.UseVisualStyleBackColor = true;
			this.button42.Click += new System.EventHandler(this.button42_Click);
			this.label61.AutoSize = true;
			this.label61.Location = new System.Drawing.Point(18, 285);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(80, 17);
			this.label61.TabIndex = 130;
			this.label61.Text = "采集关键词：";
			this.textBoxMessageWW.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.textBoxMessageWW.ForeColor = System.Drawing.Color.White;
			this.textBoxMessageWW.Location = new System.Drawing.Point(224, 314);
			this.textBoxMessageWW.Multiline = true;
			this.textBoxMessageWW.Name = "textBoxMessageWW";
			this.textBoxMessageWW.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxMessageWW.Size = new System.Drawing.Size(475, 142);
			this.textBoxMessageWW.TabIndex = 115;
			this.textBoxMessageWW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.textBoxResultWW.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.textBoxResultWW.ForeColor = System.Drawing.Color.White;
			this.textBoxResultWW.Location = new System.Drawing.Point(705, 314);
			this.textBoxResultWW.Multiline = true;
			this.textBoxResultWW.Name = "textBoxResultWW";
			this.textBoxResultWW.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxResultWW.Size = new System.Drawing.Size(263, 250);
			this.textBoxResultWW.TabIndex = 137;
			this.textBoxResultWW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.buttonCJWW.Location = new System.Drawing.Point(857, 16);
			this.buttonCJWW.Name = "buttonCJWW";
			this.buttonCJWW.Size = new System.Drawing.Size(111, 64);
			this.buttonCJWW.TabIndex = 129;
			this.buttonCJWW.Text = "开始采集";
			this.buttonCJWW.UseVisualStyleBackColor = true;
			this.buttonCJWW.Click += new System.EventHandler(this.buttonCJWW_Click);
			this.cek_Today.AutoSize = true;
			this.cek_Today.Location = new System.Drawing.Point(873, 219);
			this.cek_Today.Name = "cek_Today";
			this.cek_Today.Size = new System.Drawing.Size(75, 21);
			this.cek_Today.TabIndex = 166;
			this.cek_Today.Text = "今日发现";
			this.cek_Today.UseVisualStyleBackColor = true;
			this.cek_Today.Visible = false;
			this.tabPage12.Controls.Add(this.numJS2);
			this.tabPage12.Controls.Add(this.label11);
			this.tabPage12.Controls.Add(this.numCS2);
			this.tabPage12.Controls.Add(this.label12);
			this.tabPage12.Controls.Add(this.label13);
			this.tabPage12.Controls.Add(this.labGridCount);
			this.tabPage12.Controls.Add(this.Nprice2);
			this.tabPage12.Controls.Add(this.label8);
			this.tabPage12.Controls.Add(this.label7);
			this.tabPage12.Controls.Add(this.NPrice1);
			this.tabPage12.Controls.Add(this.progressBar_Upload);
			this.tabPage12.Controls.Add(this.button1);
			this.tabPage12.Controls.Add(this.labCount);
			this.tabPage12.Controls.Add(this.cek_RGCG_Search);
			this.tabPage12.Controls.Add(this.btnIn);
			this.tabPage12.Controls.Add(this.btnOut);
			this.tabPage12.Controls.Add(this.button60);
			this.tabPage12.Controls.Add(this.txtNick_ForTaskSearch);
			this.tabPage12.Controls.Add(this.button55);
			this.tabPage12.Controls.Add(this.dataGridViewProduct_JX);
			this.tabPage12.Controls.Add(this.rad_UrlType1_AllDay);
			this.tabPage12.Controls.Add(this.button53);
			this.tabPage12.Controls.Add(this.button54);
			this.tabPage12.Controls.Add(this.button52);
			this.tabPage12.Controls.Add(this.button51);
			this.tabPage12.Controls.Add(this.button50);
			this.tabPage12.Controls.Add(this.label91);
			this.tabPage12.Controls.Add(this.txtsale2);
			this.tabPage12.Controls.Add(this.label92);
			this.tabPage12.Controls.Add(this.txtprice2);
			this.tabPage12.Controls.Add(this.label93);
			this.tabPage12.Controls.Add(this.txtid2);
			this.tabPage12.Controls.Add(this.label94);
			this.tabPage12.Controls.Add(this.txttitle2);
			this.tabPage12.Controls.Add(this.label95);
			this.tabPage12.Controls.Add(this.label90);
			this.tabPage12.Controls.Add(this.txtsale1);
			this.tabPage12.Controls.Add(this.label89);
			this.tabPage12.Controls.Add(this.txtprice1);
			this.tabPage12.Controls.Add(this.label88);
			this.tabPage12.Controls.Add(this.txtid1);
			this.tabPage12.Controls.Add(this.label87);
			this.tabPage12.Controls.Add(this.txttitle1);
			this.tabPage12.Controls.Add(this.label86);
			this.tabPage12.Controls.Add(this.button47);
			this.tabPage12.Controls.Add(this.txtPath_TU_JX);
			this.tabPage12.Controls.Add(this.label78);
			this.tabPage12.Controls.Add(this.button46);
			this.tabPage12.Controls.Add(this.txtTaskName1);
			this.tabPage12.Controls.Add(this.label77);
			this.tabPage12.Controls.Add(this.groupBox3);
			this.tabPage12.Controls.Add(this.label53);
			this.tabPage12.Controls.Add(this.label49);
			this.tabPage12.Controls.Add(this.numUrl);
			this.tabPage12.Controls.Add(this.label52);
			this.tabPage12.Controls.Add(this.datetimeUrl);
			this.tabPage12.Controls.Add(this.radType_UrlType1);
			this.tabPage12.Controls.Add(this.radType_Url0);
			this.tabPage12.Controls.Add(this.numSJ_URL);
			this.tabPage12.Controls.Add(this.label4);
			this.tabPage12.Controls.Add(this.numCS_URL);
			this.tabPage12.Controls.Add(this.label15);
			this.tabPage12.Controls.Add(this.label40);
			this.tabPage12.Controls.Add(this.txtUrlForUpload_Mes);
			this.tabPage12.Controls.Add(this.txtUrlForUpload);
			this.tabPage12.Controls.Add(this.txtIgronUrl);
			this.tabPage12.Controls.Add(this.dataGridView2);
			this.tabPage12.Location = new System.Drawing.Point(4, 26);
			this.tabPage12.Name = "tabPage12";
			this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage12.Size = new System.Drawing.Size(974, 573);
			this.tabPage12.TabIndex = 14;
			this.tabPage12.Text = "类目分配\\数据包制作";
			this.tabPage12.UseVisualStyleBackColor = true;
			this.tabPage12.Click += new System.EventHandler(this.tabPage12_Click);
			this.numJS2.DecimalPlaces = 1;
			this.numJS2.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numJS2.Location = new System.Drawing.Point(423, 532);
			this.numJS2.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numJS2.Name = "numJS2";
			this.numJS2.Size = new System.Drawing.Size(60, 23);
			this.numJS2.TabIndex = 200;
			this.numJS2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(392, 538);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 17);
			this.label11.TabIndex = 199;
			this.label11.Text = "加上";
			this.numCS2.DecimalPlaces = 1;
			this.numCS2.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numCS2.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.numCS2.Location = new System.Drawing.Point(342, 533);
			this.numCS2.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numCS2.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.numCS2.Name = "numCS2";
			this.numCS2.Size = new System.Drawing.Size(51, 23);
			this.numCS2.TabIndex = 198;
			this.numCS2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numCS2.Value = new decimal(new int[]
			{
				29,
				0,
				0,
				65536
			});
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(311, 538);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(32, 17);
			this.label12.TabIndex = 197;
			this.label12.Text = "乘以";
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(238, 538);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 17);
			this.label13.TabIndex = 196;
			this.label13.Text = "同产品价格：";
			this.labGridCount.AutoSize = true;
			this.labGridCount.Location = new System.Drawing.Point(227, 262);
			this.labGridCount.Name = "labGridCount";
			this.labGridCount.Size = new System.Drawing.Size(84, 17);
			this.labGridCount.TabIndex = 195;
			this.labGridCount.Text = " 列表数量提示";
			this.labGridCount.Click += new System.EventHandler(this.labGridCount_Click);
			this.Nprice2.Location = new System.Drawing.Point(106, 111);
			this.Nprice2.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.Nprice2.Name = "Nprice2";
			this.Nprice2.Size = new System.Drawing.Size(45, 23);
			this.Nprice2.TabIndex = 194;
			this.Nprice2.Value = new decimal(new int[]
			{
				140,
				0,
				0,
				0
			});
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(90, 113);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(13, 17);
			this.label8.TabIndex = 193;
			this.label8.Text = "-";
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(1, 113);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 17);
			this.label7.TabIndex = 192;
			this.label7.Text = "价格";
			this.NPrice1.Location = new System.Drawing.Point(42, 111);
			this.NPrice1.Name = "NPrice1";
			this.NPrice1.Size = new System.Drawing.Size(45, 23);
			this.NPrice1.TabIndex = 191;
			this.NPrice1.Value = new decimal(new int[]
			{
				50,
				0,
				0,
				0
			});
			this.progressBar_Upload.Location = new System.Drawing.Point(266, 174);
			this.progressBar_Upload.Name = "progressBar_Upload";
			this.progressBar_Upload.Size = new System.Drawing.Size(647, 24);
			this.progressBar_Upload.TabIndex = 113;
			this.progressBar_Upload.Visible = false;
			this.button1.BackColor = System.Drawing.Color.Red;
			this.button1.ForeColor = System.Drawing.Color.White;
			this.button1.Location = new System.Drawing.Point(4, 305);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 23);
			this.button1.TabIndex = 188;
			this.button1.Text = "删除该产品";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			this.labCount.AutoSize = true;
			this.labCount.Location = new System.Drawing.Point(88, 154);
			this.labCount.Name = "labCount";
			this.labCount.Size = new System.Drawing.Size(32, 17);
			this.labCount.TabIndex = 186;
			this.labCount.Text = "提示";
			this.cek_RGCG_Search.AutoSize = true;
			this.cek_RGCG_Search.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.cek_RGCG_Search.Location = new System.Drawing.Point(7, 14);
			this.cek_RGCG_Search.Name = "cek_RGCG_Search";
			this.cek_RGCG_Search.Size = new System.Drawing.Size(111, 21);
			this.cek_RGCG_Search.TabIndex = 185;
			this.cek_RGCG_Search.Text = "只找上家的产品";
			this.cek_RGCG_Search.UseVisualStyleBackColor = true;
			this.cek_RGCG_Search.CheckedChanged += new System.EventHandler(this.cek_RGCG_Search_CheckedChanged);
			this.btnIn.Location = new System.Drawing.Point(438, 12);
			this.btnIn.Name = "btnIn";
			this.btnIn.Size = new System.Drawing.Size(75, 23);
			this.btnIn.TabIndex = 184;
			this.btnIn.Text = "导入";
			this.btnIn.UseVisualStyleBackColor = true;
			this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
			this.btnOut.Location = new System.Drawing.Point(353, 12);
			this.btnOut.Name = "btnOut";
			this.btnOut.Size = new System.Drawing.Size(75, 23);
			this.btnOut.TabIndex = 183;
			this.btnOut.Text = "导出";
			this.btnOut.UseVisualStyleBackColor = true;
			this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
			this.button60.Location = new System.Drawing.Point(157, 37);
			this.button60.Name = "button60";
			this.button60.Size = new System.Drawing.Size(70, 31);
			this.button60.TabIndex = 182;
			this.button60.Text = "选店铺";
			this.button60.UseVisualStyleBackColor = true;
			this.button60.Click += new System.EventHandler(this.button60_Click);
			this.txtNick_ForTaskSearch.BackColor = System.Drawing.Color.Silver;
			this.txtNick_ForTaskSearch.Enabled = false;
			this.txtNick_ForTaskSearch.Font = new System.Drawing.Font("微软雅黑", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.txtNick_ForTaskSearch.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtNick_ForTaskSearch.Location = new System.Drawing.Point(11, 39);
			this.txtNick_ForTaskSearch.Name = "txtNick_ForTaskSearch";
			this.txtNick_ForTaskSearch.Size = new System.Drawing.Size(140, 25);
			this.txtNick_ForTaskSearch.TabIndex = 181;
			this.button55.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.button55.ForeColor = System.Drawing.Color.White;
			this.button55.Location = new System.Drawing.Point(7, 149);
			this.button55.Name = "button55";
			this.button55.Size = new System.Drawing.Size(75, 23);
			this.button55.TabIndex = 179;
			this.button55.Text = "彻底清空";
			this.toolTip1.SetToolTip(this.button55, "在数据库中彻底删除产品");
			this.button55.UseVisualStyleBackColor = false;
			this.button55.Click += new System.EventHandler(this.button55_Click);
			this.dataGridViewProduct_JX.AllowUserToAddRows = false;
			this.dataGridViewProduct_JX.AllowUserToDeleteRows = false;
			this.dataGridViewProduct_JX.AllowUserToResizeColumns = false;
			this.dataGridViewProduct_JX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewProduct_JX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.cekID,
				this.id1,
				this.price1,
				this.id2,
				this.price2,
				this.coltitle,
				this.colKword
			});
			this.dataGridViewProduct_JX.Location = new System.Drawing.Point(233, 37);
			this.dataGridViewProduct_JX.Name = "dataGridViewProduct_JX";
			this.dataGridViewProduct_JX.RowTemplate.Height = 23;
			this.dataGridViewProduct_JX.Size = new System.Drawing.Size(735, 242);
			this.dataGridViewProduct_JX.TabIndex = 178;
			this.cekID.HeaderText = "选择";
			this.cekID.Name = "cekID";
			this.cekID.Width = 50;
			this.id1.HeaderText = "产品1";
			this.id1.Name = "id1";
			this.id1.Width = 80;
			this.price1.HeaderText = "价格1";
			this.price1.Name = "price1";
			this.price1.Width = 80;
			this.id2.HeaderText = "产品2";
			this.id2.Name = "id2";
			this.id2.Width = 80;
			this.price2.HeaderText = "价格2";
			this.price2.Name = "price2";
			this.price2.Width = 80;
			this.coltitle.HeaderText = "标题";
			this.coltitle.Name = "coltitle";
			this.colKword.HeaderText = "标题关键词(裂变时用)";
			this.colKword.Name = "colKword";
			this.colKword.Width = 250;
			this.rad_UrlType1_AllDay.AutoSize = true;
			this.rad_UrlType1_AllDay.Checked = true;
			this.rad_UrlType1_AllDay.Location = new System.Drawing.Point(323, 426);
			this.rad_UrlType1_AllDay.Name = "rad_UrlType1_AllDay";
			this.rad_UrlType1_AllDay.Size = new System.Drawing.Size(254, 21);
			this.rad_UrlType1_AllDay.TabIndex = 177;
			this.rad_UrlType1_AllDay.TabStop = true;
			this.rad_UrlType1_AllDay.Text = "全天分布（自动按照白天的时间合理安排）";
			this.rad_UrlType1_AllDay.UseVisualStyleBackColor = true;
			this.button53.Location = new System.Drawing.Point(160, 510);
			this.button53.Name = "button53";
			this.button53.Size = new System.Drawing.Size(61, 23);
			this.button53.TabIndex = 176;
			this.button53.Text = "open";
			this.button53.UseVisualStyleBackColor = true;
			this.button53.Click += new System.EventHandler(this.button53_Click);
			this.button54.Location = new System.Drawing.Point(116, 510);
			this.button54.Name = "button54";
			this.button54.Size = new System.Drawing.Size(44, 23);
			this.button54.TabIndex = 175;
			this.button54.Text = "copy";
			this.toolTip1.SetToolTip(this.button54, "复制网址");
			this.button54.UseVisualStyleBackColor = true;
			this.button54.Click += new System.EventHandler(this.button54_Click);
			this.button52.Location = new System.Drawing.Point(167, 402);
			this.button52.Name = "button52";
			this.button52.Size = new System.Drawing.Size(61, 23);
			this.button52.TabIndex = 174;
			this.button52.Text = "open";
			this.button52.UseVisualStyleBackColor = true;
			this.button52.Click += new System.EventHandler(this.button52_Click);
			this.button51.Location = new System.Drawing.Point(123, 402);
			this.button51.Name = "button51";
			this.button51.Size = new System.Drawing.Size(44, 23);
			this.button51.TabIndex = 173;
			this.button51.Text = "copy";
			this.toolTip1.SetToolTip(this.button51, "复制网址");
			this.button51.UseVisualStyleBackColor = true;
			this.button51.Click += new System.EventHandler(this.button51_Click);
			this.button50.BackColor = System.Drawing.Color.FromArgb(0, 192, 0);
			this.button50.Location = new System.Drawing.Point(126, 303);
			this.button50.Name = "button50";
			this.button50.Size = new System.Drawing.Size(95, 26);
			this.button50.TabIndex = 172;
			this.button50.Text = "产品加入列表";
			this.toolTip1.SetToolTip(this.button50, "加入列表后，自动删除产品并进入下一个");
			this.button50.UseVisualStyleBackColor = false;
			this.button50.Click += new System.EventHandler(this.button50_Click);
			this.label91.AutoSize = true;
			this.label91.Location = new System.Drawing.Point(120, 546);
			this.label91.Name = "label91";
			this.label91.Size = new System.Drawing.Size(32, 17);
			this.label91.TabIndex = 171;
			this.label91.Text = "销量";
			this.txtsale2.Location = new System.Drawing.Point(160, 541);
			this.txtsale2.Name = "txtsale2";
			this.txtsale2.Size = new System.Drawing.Size(55, 23);
			this.txtsale2.TabIndex = 170;
			this.label92.AutoSize = true;
			this.label92.Location = new System.Drawing.Point(9, 544);
			this.label92.Name = "label92";
			this.label92.Size = new System.Drawing.Size(32, 17);
			this.label92.TabIndex = 169;
			this.label92.Text = "价格";
			this.txtprice2.Location = new System.Drawing.Point(49, 541);
			this.txtprice2.Name = "txtprice2";
			this.txtprice2.Size = new System.Drawing.Size(55, 23);
			this.txtprice2.TabIndex = 168;
			this.label93.AutoSize = true;
			this.label93.Location = new System.Drawing.Point(6, 513);
			this.label93.Name = "label93";
			this.label93.Size = new System.Drawing.Size(21, 17);
			this.label93.TabIndex = 167;
			this.label93.Text = "ID";
			this.txtid2.Location = new System.Drawing.Point(29, 510);
			this.txtid2.Name = "txtid2";
			this.txtid2.Size = new System.Drawing.Size(170, 23);
			this.txtid2.TabIndex = 166;
			this.label94.AutoSize = true;
			this.label94.Location = new System.Drawing.Point(7, 482);
			this.label94.Name = "label94";
			this.label94.Size = new System.Drawing.Size(32, 17);
			this.label94.TabIndex = 165;
			this.label94.Text = "标题";
			this.txttitle2.Location = new System.Drawing.Point(52, 479);
			this.txttitle2.Name = "txttitle2";
			this.txttitle2.Size = new System.Drawing.Size(170, 23);
			this.txttitle2.TabIndex = 164;
			this.label95.AutoSize = true;
			this.label95.Location = new System.Drawing.Point(7, 458);
			this.label95.Name = "label95";
			this.label95.Size = new System.Drawing.Size(209, 17);
			this.label95.TabIndex = 163;
			this.label95.Text = "-----------------产品2-----------------";
			this.label90.AutoSize = true;
			this.label90.Location = new System.Drawing.Point(120, 436);
			this.label90.Name = "label90";
			this.label90.Size = new System.Drawing.Size(32, 17);
			this.label90.TabIndex = 162;
			this.label90.Text = "销量";
			this.txtsale1.Location = new System.Drawing.Point(160, 431);
			this.txtsale1.Name = "txtsale1";
			this.txtsale1.Size = new System.Drawing.Size(55, 23);
			this.txtsale1.TabIndex = 161;
			this.label89.AutoSize = true;
			this.label89.Location = new System.Drawing.Point(9, 434);
			this.label89.Name = "label89";
			this.label89.Size = new System.Drawing.Size(32, 17);
			this.label89.TabIndex = 160;
			this.label89.Text = "价格";
			this.label89.Click += new System.EventHandler(this.label89_Click);
			this.txtprice1.Location = new System.Drawing.Point(49, 431);
			this.txtprice1.Name = "txtprice1";
			this.txtprice1.Size = new System.Drawing.Size(55, 23);
			this.txtprice1.TabIndex = 159;
			this.txtprice1.TextChanged += new System.EventHandler(this.textBox8_TextChanged);
			this.label88.AutoSize = true;
			this.label88.Location = new System.Drawing.Point(9, 405);
			this.label88.Name = "label88";
			this.label88.Size = new System.Drawing.Size(21, 17);
			this.label88.TabIndex = 158;
			this.label88.Text = "ID";
			this.txtid1.Location = new System.Drawing.Point(29, 402);
			this.txtid1.Name = "txtid1";
			this.txtid1.Size = new System.Drawing.Size(176, 23);
			this.txtid1.TabIndex = 157;
			this.label87.AutoSize = true;
			this.label87.Location = new System.Drawing.Point(4, 368);
			this.label87.Name = "label87";
			this.label87.Size = new System.Drawing.Size(32, 17);
			this.label87.TabIndex = 156;
			this.label87.Text = "标题\r\n";
			this.txttitle1.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.txttitle1.ForeColor = System.Drawing.Color.White;
			this.txttitle1.Location = new System.Drawing.Point(42, 355);
			this.txttitle1.Multiline = true;
			this.txttitle1.Name = "txttitle1";
			this.txttitle1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txttitle1.Size = new System.Drawing.Size(177, 43);
			this.txttitle1.TabIndex = 155;
			this.label86.AutoSize = true;
			this.label86.Location = new System.Drawing.Point(9, 332);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(209, 17);
			this.label86.TabIndex = 154;
			this.label86.Text = "-----------------产品1-----------------";
			this.button47.Location = new System.Drawing.Point(879, 45);
			this.button47.Name = "button47";
			this.button47.Size = new System.Drawing.Size(75, 23);
			this.button47.TabIndex = 152;
			this.button47.Text = "浏览";
			this.button47.UseVisualStyleBackColor = true;
			this.button47.Visible = false;
			this.button47.Click += new System.EventHandler(this.button47_Click);
			this.txtPath_TU_JX.Location = new System.Drawing.Point(821, 46);
			this.txtPath_TU_JX.Name = "txtPath_TU_JX";
			this.txtPath_TU_JX.ReadOnly = true;
			this.txtPath_TU_JX.Size = new System.Drawing.Size(53, 23);
			this.txtPath_TU_JX.TabIndex = 153;
			this.txtPath_TU_JX.Visible = false;
			this.label78.AutoSize = true;
			this.label78.Location = new System.Drawing.Point(752, 58);
			this.label78.Name = "label78";
			this.label78.Size = new System.Drawing.Size(152, 17);
			this.label78.TabIndex = 151;
			this.label78.Text = "精选分配时文件存放路径：";
			this.label78.Visible = false;
			this.button46.Location = new System.Drawing.Point(157, 106);
			this.button46.Name = "button46";
			this.button46.Size = new System.Drawing.Size(70, 31);
			this.button46.TabIndex = 150;
			this.button46.Text = "查询";
			this.button46.UseVisualStyleBackColor = true;
			this.button46.Click += new System.EventHandler(this.button46_Click);
			this.txtTaskName1.Font = new System.Drawing.Font("微软雅黑", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			this.txtTaskName1.ImeMode = System.Windows.Forms.ImeMode.On;
			this.txtTaskName1.Location = new System.Drawing.Point(58, 76);
			this.txtTaskName1.Name = "txtTaskName1";
			this.txtTaskName1.Size = new System.Drawing.Size(169, 25);
			this.txtTaskName1.TabIndex = 149;
			this.label77.AutoSize = true;
			this.label77.Location = new System.Drawing.Point(1, 80);
			this.label77.Name = "label77";
			this.label77.Size = new System.Drawing.Size(56, 17);
			this.label77.TabIndex = 148;
			this.label77.Text = "关键词：";
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.phPrice2);
			this.groupBox3.Controls.Add(this.label19);
			this.groupBox3.Controls.Add(this.cek_Filter);
			this.groupBox3.Controls.Add(this.label20);
			this.groupBox3.Controls.Add(this.rad_Down_Bazai);
			this.groupBox3.Controls.Add(this.phPrice1);
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.rad_Upload_Bazai);
			this.groupBox3.Controls.Add(this.label14);
			this.groupBox3.Controls.Add(this.numFileProductCount);
			this.groupBox3.Controls.Add(this.rad_CreateFile_PL);
			this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX_Cek);
			this.groupBox3.Controls.Add(this.Rad_Split_Files);
			this.groupBox3.Controls.Add(this.rad_createFile);
			this.groupBox3.Controls.Add(this.button27);
			this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_PL);
			this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX_CL);
			this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX);
			this.groupBox3.Controls.Add(this.rad_upload_DispatchCatName);
			this.groupBox3.Controls.Add(this.button28);
			this.groupBox3.Location = new System.Drawing.Point(643, 285);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(326, 279);
			this.groupBox3.TabIndex = 143;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "操作";
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(-3, 209);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(352, 17);
			this.label6.TabIndex = 205;
			this.label6.Text = "---------------------------------其它-------------------------------";
			this.phPrice2.Location = new System.Drawing.Point(284, 143);
			this.phPrice2.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.phPrice2.Name = "phPrice2";
			this.phPrice2.Size = new System.Drawing.Size(45, 23);
			this.phPrice2.TabIndex = 204;
			this.phPrice2.Value = new decimal(new int[]
			{
				200,
				0,
				0,
				0
			});
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(270, 145);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(13, 17);
			this.label19.TabIndex = 203;
			this.label19.Text = "-";
			this.cek_Filter.AutoSize = true;
			this.cek_Filter.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.cek_Filter.Location = new System.Drawing.Point(169, 318);
			this.cek_Filter.Name = "cek_Filter";
			this.cek_Filter.Size = new System.Drawing.Size(15, 14);
			this.cek_Filter.TabIndex = 201;
			this.cek_Filter.UseVisualStyleBackColor = true;
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(192, 145);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(32, 17);
			this.label20.TabIndex = 202;
			this.label20.Text = "价格";
			this.rad_Down_Bazai.AutoSize = true;
			this.rad_Down_Bazai.Location = new System.Drawing.Point(174, 90);
			this.rad_Down_Bazai.Name = "rad_Down_Bazai";
			this.rad_Down_Bazai.Size = new System.Drawing.Size(137, 21);
			this.rad_Down_Bazai.TabIndex = 203;
			this.rad_Down_Bazai.Text = "2-2、(可选)获取结果";
			this.rad_Down_Bazai.UseVisualStyleBackColor = true;
			this.rad_Down_Bazai.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.phPrice1.Location = new System.Drawing.Point(225, 143);
			this.phPrice1.Name = "phPrice1";
			this.phPrice1.Size = new System.Drawing.Size(45, 23);
			this.phPrice1.TabIndex = 201;
			this.phPrice1.Value = new decimal(new int[]
			{
				100,
				0,
				0,
				0
			});
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(3, 117);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(326, 17);
			this.label18.TabIndex = 202;
			this.label18.Text = "----------------------------精选铺货--------------------------";
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(6, 39);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(326, 17);
			this.label17.TabIndex = 201;
			this.label17.Text = "---------------------------精选组合---------------------------";
			this.rad_Upload_Bazai.AutoSize = true;
			this.rad_Upload_Bazai.Location = new System.Drawing.Point(7, 90);
			this.rad_Upload_Bazai.Name = "rad_Upload_Bazai";
			this.rad_Upload_Bazai.Size = new System.Drawing.Size(161, 21);
			this.rad_Upload_Bazai.TabIndex = 179;
			this.rad_Upload_Bazai.Text = "2-1、(可选)提交八截检测";
			this.rad_Upload_Bazai.UseVisualStyleBackColor = true;
			this.rad_Upload_Bazai.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(93, 146);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(56, 17);
			this.label14.TabIndex = 178;
			this.label14.Text = "产品数量";
			this.numFileProductCount.Location = new System.Drawing.Point(150, 143);
			this.numFileProductCount.Name = "numFileProductCount";
			this.numFileProductCount.Size = new System.Drawing.Size(34, 23);
			this.numFileProductCount.TabIndex = 177;
			this.numFileProductCount.Value = new decimal(new int[]
			{
				30,
				0,
				0,
				0
			});
			this.rad_CreateFile_PL.AutoSize = true;
			this.rad_CreateFile_PL.Location = new System.Drawing.Point(5, 144);
			this.rad_CreateFile_PL.Name = "rad_CreateFile_PL";
			this.rad_CreateFile_PL.Size = new System.Drawing.Size(105, 21);
			this.rad_CreateFile_PL.TabIndex = 154;
			this.rad_CreateFile_PL.Text = "1、批量数据包";
			this.rad_CreateFile_PL.UseVisualStyleBackColor = true;
			this.rad_CreateFile_PL.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.Rad_Upload_Dispatch_JX_Cek.AutoSize = true;
			this.Rad_Upload_Dispatch_JX_Cek.Location = new System.Drawing.Point(6, 175);
			this.Rad_Upload_Dispatch_JX_Cek.Name = "Rad_Upload_Dispatch_JX_Cek";
			this.Rad_Upload_Dispatch_JX_Cek.Size = new System.Drawing.Size(93, 21);
			this.Rad_Upload_Dispatch_JX_Cek.TabIndex = 153;
			this.Rad_Upload_Dispatch_JX_Cek.Text = "2、检查产品";
			this.Rad_Upload_Dispatch_JX_Cek.UseVisualStyleBackColor = true;
			this.Rad_Upload_Dispatch_JX_Cek.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.Rad_Split_Files.AutoSize = true;
			this.Rad_Split_Files.Location = new System.Drawing.Point(6, 234);
			this.Rad_Split_Files.Name = "Rad_Split_Files";
			this.Rad_Split_Files.Size = new System.Drawing.Size(182, 21);
			this.Rad_Split_Files.TabIndex = 152;
			this.Rad_Split_Files.Text = "将一个数据包拆分为几个上传";
			this.Rad_Split_Files.UseVisualStyleBackColor = true;
			this.Rad_Split_Files.Visible = false;
			this.Rad_Split_Files.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.rad_createFile.AutoSize = true;
			this.rad_createFile.Location = new System.Drawing.Point(7, 63);
			this.rad_createFile.Name = "rad_createFile";
			this.rad_createFile.Size = new System.Drawing.Size(117, 21);
			this.rad_createFile.TabIndex = 151;
			this.rad_createFile.Text = "1、生成数据文件";
			this.rad_createFile.UseVisualStyleBackColor = true;
			this.rad_createFile.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.button27.Location = new System.Drawing.Point(205, 226);
			this.button27.Name = "button27";
			this.button27.Size = new System.Drawing.Size(53, 44);
			this.button27.TabIndex = 112;
			this.button27.Text = "开始";
			this.button27.UseVisualStyleBackColor = true;
			this.button27.Click += new System.EventHandler(this.button27_Click);
			this.Rad_Upload_Dispatch_PL.AutoSize = true;
			this.Rad_Upload_Dispatch_PL.Location = new System.Drawing.Point(137, 63);
			this.Rad_Upload_Dispatch_PL.Name = "Rad_Upload_Dispatch_PL";
			this.Rad_Upload_Dispatch_PL.Size = new System.Drawing.Size(93, 21);
			this.Rad_Upload_Dispatch_PL.TabIndex = 150;
			this.Rad_Upload_Dispatch_PL.Text = "2、下载图片";
			this.Rad_Upload_Dispatch_PL.UseVisualStyleBackColor = true;
			this.Rad_Upload_Dispatch_PL.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.Rad_Upload_Dispatch_JX_CL.AutoSize = true;
			this.Rad_Upload_Dispatch_JX_CL.Location = new System.Drawing.Point(236, 63);
			this.Rad_Upload_Dispatch_JX_CL.Name = "Rad_Upload_Dispatch_JX_CL";
			this.Rad_Upload_Dispatch_JX_CL.Size = new System.Drawing.Size(93, 21);
			this.Rad_Upload_Dispatch_JX_CL.TabIndex = 148;
			this.Rad_Upload_Dispatch_JX_CL.Text = "3、处理图片";
			this.Rad_Upload_Dispatch_JX_CL.UseVisualStyleBackColor = true;
			this.Rad_Upload_Dispatch_JX_CL.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.Rad_Upload_Dispatch_JX.AutoSize = true;
			this.Rad_Upload_Dispatch_JX.Checked = true;
			this.Rad_Upload_Dispatch_JX.Location = new System.Drawing.Point(142, 308);
			this.Rad_Upload_Dispatch_JX.Name = "Rad_Upload_Dispatch_JX";
			this.Rad_Upload_Dispatch_JX.Size = new System.Drawing.Size(42, 21);
			this.Rad_Upload_Dispatch_JX.TabIndex = 147;
			this.Rad_Upload_Dispatch_JX.TabStop = true;
			this.Rad_Upload_Dispatch_JX.Text = "XX";
			this.Rad_Upload_Dispatch_JX.UseVisualStyleBackColor = true;
			this.Rad_Upload_Dispatch_JX.Visible = false;
			this.Rad_Upload_Dispatch_JX.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.rad_upload_DispatchCatName.AutoSize = true;
			this.rad_upload_DispatchCatName.Location = new System.Drawing.Point(8, 17);
			this.rad_upload_DispatchCatName.Name = "rad_upload_DispatchCatName";
			this.rad_upload_DispatchCatName.Size = new System.Drawing.Size(110, 21);
			this.rad_upload_DispatchCatName.TabIndex = 146;
			this.rad_upload_DispatchCatName.Text = "给店铺分配类目";
			this.rad_upload_DispatchCatName.UseVisualStyleBackColor = true;
			this.rad_upload_DispatchCatName.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
			this.button28.Location = new System.Drawing.Point(273, 226);
			this.button28.Name = "button28";
			this.button28.Size = new System.Drawing.Size(47, 44);
			this.button28.TabIndex = 119;
			this.button28.Text = "清空";
			this.button28.UseVisualStyleBackColor = true;
			this.button28.Click += new System.EventHandler(this.button28_Click);
			this.label53.AutoSize = true;
			this.label53.Location = new System.Drawing.Point(519, 3);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(0, 17);
			this.label53.TabIndex = 142;
			this.label53.Visible = false;
			this.label49.AutoSize = true;
			this.label49.Location = new System.Drawing.Point(557, 460);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(44, 17);
			this.label49.TabIndex = 140;
			this.label49.Text = "秒上架";
			this.numUrl.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numUrl.Increment = new decimal(new int[]
			{
				20,
				0,
				0,
				0
			});
			this.numUrl.Location = new System.Drawing.Point(509, 458);
			this.numUrl.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numUrl.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.numUrl.Name = "numUrl";
			this.numUrl.Size = new System.Drawing.Size(48, 23);
			this.numUrl.TabIndex = 139;
			this.numUrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numUrl.Value = new decimal(new int[]
			{
				60,
				0,
				0,
				0
			});
			this.label52.AutoSize = true;
			this.label52.Location = new System.Drawing.Point(473, 460);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(32, 17);
			this.label52.TabIndex = 138;
			this.label52.Text = "每隔";
			this.datetimeUrl.CustomFormat = "yyyy'-'MM'-'dd HH':'mm:ss";
			this.datetimeUrl.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.datetimeUrl.Location = new System.Drawing.Point(317, 457);
			this.datetimeUrl.Name = "datetimeUrl";
			this.datetimeUrl.Size = new System.Drawing.Size(156, 23);
			this.datetimeUrl.TabIndex = 137;
			this.radType_UrlType1.AutoSize = true;
			this.radType_UrlType1.Location = new System.Drawing.Point(240, 459);
			this.radType_UrlType1.Name = "radType_UrlType1";
			this.radType_UrlType1.Size = new System.Drawing.Size(74, 21);
			this.radType_UrlType1.TabIndex = 136;
			this.radType_UrlType1.Text = "定时上架";
			this.radType_UrlType1.UseVisualStyleBackColor = true;
			this.radType_Url0.AutoSize = true;
			this.radType_Url0.Location = new System.Drawing.Point(244, 426);
			this.radType_Url0.Name = "radType_Url0";
			this.radType_Url0.Size = new System.Drawing.Size(74, 21);
			this.radType_Url0.TabIndex = 135;
			this.radType_Url0.Text = "立即上架";
			this.radType_Url0.UseVisualStyleBackColor = true;
			this.numSJ_URL.DecimalPlaces = 1;
			this.numSJ_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numSJ_URL.Location = new System.Drawing.Point(422, 488);
			this.numSJ_URL.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numSJ_URL.Name = "numSJ_URL";
			this.numSJ_URL.Size = new System.Drawing.Size(61, 23);
			this.numSJ_URL.TabIndex = 118;
			this.numSJ_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(391, 494);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(32, 17);
			this.label4.TabIndex = 117;
			this.label4.Text = "加上";
			this.numCS_URL.DecimalPlaces = 1;
			this.numCS_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.numCS_URL.Increment = new decimal(new int[]
			{
				1,
				0,
				0,
				65536
			});
			this.numCS_URL.Location = new System.Drawing.Point(340, 488);
			this.numCS_URL.Maximum = new decimal(new int[]
			{
				10000,
				0,
				0,
				0
			});
			this.numCS_URL.Minimum = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			this.numCS_URL.Name = "numCS_URL";
			this.numCS_URL.Size = new System.Drawing.Size(51, 23);
			this.numCS_URL.TabIndex = 116;
			this.numCS_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numCS_URL.Value = new decimal(new int[]
			{
				20,
				0,
				0,
				65536
			});
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(309, 494);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(32, 17);
			this.label15.TabIndex = 115;
			this.label15.Text = "乘以";
			this.label40.AutoSize = true;
			this.label40.Location = new System.Drawing.Point(249, 494);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(68, 17);
			this.label40.TabIndex = 114;
			this.label40.Text = "组合价格：";
			this.txtUrlForUpload_Mes.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.txtUrlForUpload_Mes.ForeColor = System.Drawing.Color.White;
			this.txtUrlForUpload_Mes.Location = new System.Drawing.Point(234, 289);
			this.txtUrlForUpload_Mes.Multiline = true;
			this.txtUrlForUpload_Mes.Name = "txtUrlForUpload_Mes";
			this.txtUrlForUpload_Mes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtUrlForUpload_Mes.Size = new System.Drawing.Size(403, 109);
			this.txtUrlForUpload_Mes.TabIndex = 111;
			this.txtUrlForUpload_Mes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.txtUrlForUpload.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.txtUrlForUpload.ForeColor = System.Drawing.Color.White;
			this.txtUrlForUpload.Location = new System.Drawing.Point(233, 41);
			this.txtUrlForUpload.MaxLength = 302767;
			this.txtUrlForUpload.Multiline = true;
			this.txtUrlForUpload.Name = "txtUrlForUpload";
			this.txtUrlForUpload.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtUrlForUpload.Size = new System.Drawing.Size(735, 238);
			this.txtUrlForUpload.TabIndex = 110;
			this.txtUrlForUpload.Visible = false;
			this.txtUrlForUpload.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.txtIgronUrl.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.txtIgronUrl.ForeColor = System.Drawing.Color.White;
			this.txtIgronUrl.Location = new System.Drawing.Point(838, 7);
			this.txtIgronUrl.MaxLength = 302767;
			this.txtIgronUrl.Multiline = true;
			this.txtIgronUrl.Name = "txtIgronUrl";
			this.txtIgronUrl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtIgronUrl.Size = new System.Drawing.Size(17, 57);
			this.txtIgronUrl.TabIndex = 141;
			this.txtIgronUrl.Visible = false;
			this.txtIgronUrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
			this.dataGridView2.AllowUserToAddRows = false;
			this.dataGridView2.AllowUserToDeleteRows = false;
			this.dataGridView2.AllowUserToResizeRows = false;
			this.dataGridView2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this.dataGridView2.BackgroundColor = System.Drawing.Color.White;
			this.dataGridView2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dataGridView2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				this.dataGridViewTextBoxColumn7,
				this.dataGridViewTextBoxColumn19,
				this.idlist
			});
			this.dataGridView2.ContextMenuStrip = this.contextMenuStrip1;
			this.dataGridView2.GridColor = System.Drawing.SystemColors.ControlLight;
			this.dataGridView2.Location = new System.Drawing.Point(6, 174);
			this.dataGridView2.MultiSelect = false;
			this.dataGridView2.Name = "dataGridView2";
			this.dataGridView2.ReadOnly = true;
			this.dataGridView2.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dataGridView2.RowHeadersVisible = false;
			this.dataGridView2.RowTemplate.Height = 23;
			this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView2.Size = new System.Drawing.Size(215, 122);
			this.dataGridView2.TabIndex = 146;
			this.dataGridView2.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView2_CellMouseDown);
			this.dataGridViewTextBoxColumn7.HeaderText = "id";
			this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.Visible = false;
			this.dataGridViewTextBoxColumn7.Width = 25;
			this.dataGridViewTextBoxColumn19.HeaderText = "任务名称";
			this.dataGridViewTextBoxColumn19.MinimumWidth = 300;
			this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
			this.dataGridViewTextBoxColumn19.ReadOnly = true;
			this.dataGridViewTextBoxColumn19.Width = 300;
			this.idlist.HeaderText = "idlist";
			this.idlist.Name = "idlist";
			this.idlist.ReadOnly = true;
			this.idlist.Visible = false;
			this.idlist.Width = 60;
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.toolStripMenuItem1
			});
			this.contextMenuStrip1.Name = "contextMenuTaskList";
			this.contextMenuStrip1.Size = new System.Drawing.Size(101, 26);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
			this.toolStripMenuItem1.Text = "删除";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			this.tabPage11.Controls.Add(this.treeView1);
			this.tabPage11.Location = new System.Drawing.Point(4, 26);
			this.tabPage11.Name = "tabPage11";
			this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage11.Size = new System.Drawing.Size(974, 573);
			this.tabPage11.TabIndex = 13;
			this.tabPage11.Text = "店铺分组";
			this.tabPage11.UseVisualStyleBackColor = true;
			this.treeView1.ContextMenuStrip = this.contextMenu_Group;
			this.treeView1.Location = new System.Drawing.Point(3, 3);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(968, 554);
			this.treeView1.TabIndex = 0;
			this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
			this.contextMenu_Group.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.新建分组ToolStripMenuItem,
				this.新添店铺ToolStripMenuItem,
				this.编辑ToolStripMenuItem,
				this.删除ToolStripMenuItem,
				this.刷新ToolStripMenuItem,
				this.重新分配类目ToolStripMenuItem1,
				this.重新分配1688产品类目ToolStripMenuItem
			});
			this.contextMenu_Group.Name = "contextMenu_Group";
			this.contextMenu_Group.ShowImageMargin = false;
			this.contextMenu_Group.Size = new System.Drawing.Size(196, 158);
			this.新建分组ToolStripMenuItem.Name = "新建分组ToolStripMenuItem";
			this.新建分组ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.新建分组ToolStripMenuItem.Text = "新建分组";
			this.新建分组ToolStripMenuItem.Click += new System.EventHandler(this.新建分组ToolStripMenuItem_Click);
			this.新添店铺ToolStripMenuItem.Name = "新添店铺ToolStripMenuItem";
			this.新添店铺ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.新添店铺ToolStripMenuItem.Text = "新添店铺";
			this.新添店铺ToolStripMenuItem.Click += new System.EventHandler(this.新添店铺ToolStripMenuItem_Click);
			this.编辑ToolStripMenuItem.Name = "编辑ToolStripMenuItem";
			this.编辑ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.编辑ToolStripMenuItem.Text = "编辑";
			this.编辑ToolStripMenuItem.Click += new System.EventHandler(this.编辑ToolStripMenuItem_Click);
			this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
			this.删除ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.删除ToolStripMenuItem.Text = "删除";
			this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
			this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
			this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.刷新ToolStripMenuItem.Text = "刷新";
			this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
			this.重新分配类目ToolStripMenuItem1.Name = "重新分配类目ToolStripMenuItem1";
			this.重新分配类目ToolStripMenuItem1.Size = new System.Drawing.Size(195, 22);
			this.重新分配类目ToolStripMenuItem1.Text = "重新分配类目（淘宝产品）";
			this.重新分配类目ToolStripMenuItem1.Click += new System.EventHandler(this.重新分配类目ToolStripMenuItem1_Click);
			this.重新分配1688产品类目ToolStripMenuItem.Name = "重新分配1688产品类目ToolStripMenuItem";
			this.重新分配1688产品类目ToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.重新分配1688产品类目ToolStripMenuItem.Text = "重新分配1688产品类目";
			this.重新分配1688产品类目ToolStripMenuItem.Visible = false;
			this.重新分配1688产品类目ToolStripMenuItem.Click += new System.EventHandler(this.重新分配1688产品类目ToolStripMenuItem_Click);
			this.contextMenuTaskList.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.删除ToolStripMenuItem1,
				this.暂停ToolStripMenuItem,
				this.重新开始ToolStripMenuItem
			});
			this.contextMenuTaskList.Name = "contextMenuTaskList";
			this.contextMenuTaskList.Size = new System.Drawing.Size(125, 70);
			this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
			this.删除ToolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
			this.删除ToolStripMenuItem1.Text = "删除";
			this.暂停ToolStripMenuItem.Name = "暂停ToolStripMenuItem";
			this.暂停ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.暂停ToolStripMenuItem.Text = "暂停";
			this.重新开始ToolStripMenuItem.Name = "重新开始ToolStripMenuItem";
			this.重新开始ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.重新开始ToolStripMenuItem.Text = "重新开始";
			this.backgroundWorker_Url_Upload.WorkerReportsProgress = true;
			this.backgroundWorker_Url_Upload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Url_Upload_DoWork);
			this.backgroundWorker_Url_Upload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Url_Upload_ProgressChanged);
			this.backgroundWorker_Url_Upload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Url_Upload_RunWorkerCompleted);
			this.timerPictures.Interval = 1000;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.backgroundWorkerWW.WorkerReportsProgress = true;
			this.backgroundWorkerWW.WorkerSupportsCancellation = true;
			this.backgroundWorkerWW.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerWW_DoWork);
			this.backgroundWorkerWW.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerWW_ProgressChanged);
			this.backgroundWorkerWW.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerWW_RunWorkerCompleted);
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 17f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(984, 606);
			base.Controls.Add(this.tabControl1);
			this.Font = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximumSize = new System.Drawing.Size(1000, 700);
			this.MinimumSize = new System.Drawing.Size(800, 550);
			base.Name = "MainForm";
			base.Padding = new System.Windows.Forms.Padding(2, 2, 0, 1);
			base.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "店群群控服务端";
			base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			base.Load += new System.EventHandler(this.MainForm_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage16.ResumeLayout(false);
			this.tabPage16.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.panelproduct1.ResumeLayout(false);
			this.panelproduct1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_JX_Cha)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSingleSaleCount_JX1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice_JX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxPrice_JX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDRS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_totalp2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num_totalp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrice_JX2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownPageCount_JX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownSingleSaleCount_JX2)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.num_salecount1_today)).EndInit();
			this.tabPage12.ResumeLayout(false);
			this.tabPage12.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numJS2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCS2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Nprice2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NPrice1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JX)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.phPrice2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.phPrice1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFileProductCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUrl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.tabPage11.ResumeLayout(false);
			this.contextMenu_Group.ResumeLayout(false);
			this.contextMenuTaskList.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
