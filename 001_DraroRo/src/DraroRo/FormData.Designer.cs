/*
 * Builds the window's controls, their default values and their event wiring.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraroRo
{
    public partial class FormData : Form
    {
        /// <summary>
        /// Layout stays suspended until every control property is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormData));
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
            this.label90 = new System.Windows.Forms.Label();
            this.txtsale1 = new System.Windows.Forms.TextBox();
            this.label89 = new System.Windows.Forms.Label();
            this.txtprice1 = new System.Windows.Forms.TextBox();
            this.label88 = new System.Windows.Forms.Label();
            this.txtid1 = new System.Windows.Forms.TextBox();
            this.label87 = new System.Windows.Forms.Label();
            this.txttitle1 = new System.Windows.Forms.TextBox();
            this.button47 = new System.Windows.Forms.Button();
            this.txtPath_TU_JX = new System.Windows.Forms.TextBox();
            this.button46 = new System.Windows.Forms.Button();
            this.txtTaskName1 = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cek_Filter = new System.Windows.Forms.CheckBox();
            this.rad_createFile = new System.Windows.Forms.RadioButton();
            this.button27 = new System.Windows.Forms.Button();
            this.Rad_Upload_Dispatch_PL = new System.Windows.Forms.RadioButton();
            this.Rad_Upload_Dispatch_JX_CL = new System.Windows.Forms.RadioButton();
            this.Rad_Upload_Dispatch_JX = new System.Windows.Forms.RadioButton();
            this.button28 = new System.Windows.Forms.Button();
            this.txtIgronUrl = new System.Windows.Forms.TextBox();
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
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn19 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idlist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1XJ = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorker_Url_UploadXJ = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cek_NOClass = new System.Windows.Forms.CheckBox();
            this.radCKValue2 = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.Nprice2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NPrice1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JX)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.contextMenuStrip1XJ.SuspendLayout();
            this.SuspendLayout();
            // 
            // labGridCount
            // 
            this.labGridCount.AutoSize = true;
            this.labGridCount.Location = new System.Drawing.Point(98, 232);
            this.labGridCount.Name = "labGridCount";
            this.labGridCount.Size = new System.Drawing.Size(84, 17);
            this.labGridCount.TabIndex = 195;
            this.labGridCount.Text = " 列表数量提示";
            this.labGridCount.Click += new System.EventHandler(this.labGridCount_Click);
            // 
            // Nprice2
            // 
            this.Nprice2.Location = new System.Drawing.Point(755, 36);
            this.Nprice2.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.Nprice2.Name = "Nprice2";
            this.Nprice2.Size = new System.Drawing.Size(45, 23);
            this.Nprice2.TabIndex = 194;
            this.Nprice2.Value = new decimal(new int[] {
            140,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(739, 38);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 17);
            this.label8.TabIndex = 193;
            this.label8.Text = "-";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(650, 38);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 17);
            this.label7.TabIndex = 192;
            this.label7.Text = "价格";
            // 
            // NPrice1
            // 
            this.NPrice1.Location = new System.Drawing.Point(691, 36);
            this.NPrice1.Name = "NPrice1";
            this.NPrice1.Size = new System.Drawing.Size(45, 23);
            this.NPrice1.TabIndex = 191;
            this.NPrice1.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            // 
            // progressBar_Upload
            // 
            this.progressBar_Upload.Location = new System.Drawing.Point(153, 311);
            this.progressBar_Upload.Name = "progressBar_Upload";
            this.progressBar_Upload.Size = new System.Drawing.Size(647, 24);
            this.progressBar_Upload.TabIndex = 113;
            this.progressBar_Upload.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Red;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(252, 126);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 23);
            this.button1.TabIndex = 188;
            this.button1.Text = "删除该产品";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // labCount
            // 
            this.labCount.AutoSize = true;
            this.labCount.Location = new System.Drawing.Point(15, 2);
            this.labCount.Name = "labCount";
            this.labCount.Size = new System.Drawing.Size(32, 17);
            this.labCount.TabIndex = 186;
            this.labCount.Text = "提示";
            // 
            // cek_RGCG_Search
            // 
            this.cek_RGCG_Search.AutoSize = true;
            this.cek_RGCG_Search.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cek_RGCG_Search.Location = new System.Drawing.Point(84, 27);
            this.cek_RGCG_Search.Name = "cek_RGCG_Search";
            this.cek_RGCG_Search.Size = new System.Drawing.Size(111, 21);
            this.cek_RGCG_Search.TabIndex = 185;
            this.cek_RGCG_Search.Text = "只找上家的产品";
            this.cek_RGCG_Search.UseVisualStyleBackColor = true;
            this.cek_RGCG_Search.Visible = false;
            this.cek_RGCG_Search.CheckedChanged += new System.EventHandler(this.cek_RGCG_Search_CheckedChanged);
            // 
            // btnIn
            // 
            this.btnIn.Location = new System.Drawing.Point(905, 232);
            this.btnIn.Name = "btnIn";
            this.btnIn.Size = new System.Drawing.Size(75, 23);
            this.btnIn.TabIndex = 184;
            this.btnIn.Text = "导入";
            this.btnIn.UseVisualStyleBackColor = true;
            this.btnIn.Click += new System.EventHandler(this.btnIn_Click);
            // 
            // btnOut
            // 
            this.btnOut.Location = new System.Drawing.Point(815, 232);
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(75, 23);
            this.btnOut.TabIndex = 183;
            this.btnOut.Text = "导出";
            this.btnOut.UseVisualStyleBackColor = true;
            this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
            // 
            // button60
            // 
            this.button60.Location = new System.Drawing.Point(162, 36);
            this.button60.Name = "button60";
            this.button60.Size = new System.Drawing.Size(70, 23);
            this.button60.TabIndex = 182;
            this.button60.Text = "选店铺";
            this.button60.UseVisualStyleBackColor = true;
            this.button60.Click += new System.EventHandler(this.button60_Click);
            // 
            // txtNick_ForTaskSearch
            // 
            this.txtNick_ForTaskSearch.BackColor = System.Drawing.Color.Silver;
            this.txtNick_ForTaskSearch.Enabled = false;
            this.txtNick_ForTaskSearch.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtNick_ForTaskSearch.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtNick_ForTaskSearch.Location = new System.Drawing.Point(17, 34);
            this.txtNick_ForTaskSearch.Name = "txtNick_ForTaskSearch";
            this.txtNick_ForTaskSearch.Size = new System.Drawing.Size(140, 25);
            this.txtNick_ForTaskSearch.TabIndex = 181;
            this.txtNick_ForTaskSearch.TextChanged += new System.EventHandler(this.txtNick_ForTaskSearch_TextChanged);
            // 
            // button55
            // 
            this.button55.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button55.ForeColor = System.Drawing.Color.White;
            this.button55.Location = new System.Drawing.Point(252, 87);
            this.button55.Name = "button55";
            this.button55.Size = new System.Drawing.Size(100, 23);
            this.button55.TabIndex = 179;
            this.button55.Text = "彻底清空";
            this.button55.UseVisualStyleBackColor = false;
            this.button55.Click += new System.EventHandler(this.button55_Click);
            // 
            // dataGridViewProduct_JX
            // 
            this.dataGridViewProduct_JX.AllowUserToAddRows = false;
            this.dataGridViewProduct_JX.AllowUserToDeleteRows = false;
            this.dataGridViewProduct_JX.AllowUserToResizeColumns = false;
            this.dataGridViewProduct_JX.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewProduct_JX.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProduct_JX.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cekID,
            this.id1,
            this.price1,
            this.id2,
            this.price2,
            this.coltitle,
            this.colKword});
            this.dataGridViewProduct_JX.Location = new System.Drawing.Point(6, 261);
            this.dataGridViewProduct_JX.Name = "dataGridViewProduct_JX";
            this.dataGridViewProduct_JX.RowTemplate.Height = 23;
            this.dataGridViewProduct_JX.Size = new System.Drawing.Size(969, 154);
            this.dataGridViewProduct_JX.TabIndex = 178;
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
            this.colKword.HeaderText = "标题关键词(裂变时用)";
            this.colKword.Name = "colKword";
            this.colKword.Visible = false;
            this.colKword.Width = 250;
            // 
            // rad_UrlType1_AllDay
            // 
            this.rad_UrlType1_AllDay.AutoSize = true;
            this.rad_UrlType1_AllDay.Location = new System.Drawing.Point(99, 509);
            this.rad_UrlType1_AllDay.Name = "rad_UrlType1_AllDay";
            this.rad_UrlType1_AllDay.Size = new System.Drawing.Size(74, 21);
            this.rad_UrlType1_AllDay.TabIndex = 177;
            this.rad_UrlType1_AllDay.Text = "全天分布";
            this.rad_UrlType1_AllDay.UseVisualStyleBackColor = true;
            // 
            // button53
            // 
            this.button53.Location = new System.Drawing.Point(724, 176);
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size(61, 23);
            this.button53.TabIndex = 176;
            this.button53.Text = "open";
            this.button53.UseVisualStyleBackColor = true;
            this.button53.Click += new System.EventHandler(this.button53_Click);
            // 
            // button54
            // 
            this.button54.Location = new System.Drawing.Point(680, 176);
            this.button54.Name = "button54";
            this.button54.Size = new System.Drawing.Size(44, 23);
            this.button54.TabIndex = 175;
            this.button54.Text = "copy";
            this.button54.UseVisualStyleBackColor = true;
            this.button54.Click += new System.EventHandler(this.button54_Click);
            // 
            // button52
            // 
            this.button52.Location = new System.Drawing.Point(724, 106);
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size(61, 23);
            this.button52.TabIndex = 174;
            this.button52.Text = "open";
            this.button52.UseVisualStyleBackColor = true;
            this.button52.Click += new System.EventHandler(this.button52_Click);
            // 
            // button51
            // 
            this.button51.Location = new System.Drawing.Point(680, 106);
            this.button51.Name = "button51";
            this.button51.Size = new System.Drawing.Size(44, 23);
            this.button51.TabIndex = 173;
            this.button51.Text = "copy";
            this.button51.UseVisualStyleBackColor = true;
            this.button51.Click += new System.EventHandler(this.button51_Click);
            // 
            // button50
            // 
            this.button50.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.button50.Location = new System.Drawing.Point(252, 173);
            this.button50.Name = "button50";
            this.button50.Size = new System.Drawing.Size(100, 26);
            this.button50.TabIndex = 172;
            this.button50.Text = "产品加入列表";
            this.button50.UseVisualStyleBackColor = false;
            this.button50.Click += new System.EventHandler(this.button50_Click);
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(893, 181);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(32, 17);
            this.label91.TabIndex = 171;
            this.label91.Text = "销量";
            // 
            // txtsale2
            // 
            this.txtsale2.Location = new System.Drawing.Point(930, 176);
            this.txtsale2.Name = "txtsale2";
            this.txtsale2.Size = new System.Drawing.Size(45, 23);
            this.txtsale2.TabIndex = 170;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(792, 179);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(32, 17);
            this.label92.TabIndex = 169;
            this.label92.Text = "价格";
            // 
            // txtprice2
            // 
            this.txtprice2.Location = new System.Drawing.Point(830, 176);
            this.txtprice2.Name = "txtprice2";
            this.txtprice2.Size = new System.Drawing.Size(55, 23);
            this.txtprice2.TabIndex = 168;
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Location = new System.Drawing.Point(570, 179);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(21, 17);
            this.label93.TabIndex = 167;
            this.label93.Text = "ID";
            // 
            // txtid2
            // 
            this.txtid2.Location = new System.Drawing.Point(593, 176);
            this.txtid2.Name = "txtid2";
            this.txtid2.Size = new System.Drawing.Size(170, 23);
            this.txtid2.TabIndex = 166;
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(354, 182);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(39, 17);
            this.label94.TabIndex = 165;
            this.label94.Text = "产品2";
            // 
            // txttitle2
            // 
            this.txttitle2.Location = new System.Drawing.Point(394, 179);
            this.txttitle2.Name = "txttitle2";
            this.txttitle2.Size = new System.Drawing.Size(170, 23);
            this.txttitle2.TabIndex = 164;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(890, 111);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(32, 17);
            this.label90.TabIndex = 162;
            this.label90.Text = "销量";
            // 
            // txtsale1
            // 
            this.txtsale1.Location = new System.Drawing.Point(930, 106);
            this.txtsale1.Name = "txtsale1";
            this.txtsale1.Size = new System.Drawing.Size(45, 23);
            this.txtsale1.TabIndex = 161;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(792, 109);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(32, 17);
            this.label89.TabIndex = 160;
            this.label89.Text = "价格";
            this.label89.Click += new System.EventHandler(this.label89_Click);
            // 
            // txtprice1
            // 
            this.txtprice1.Location = new System.Drawing.Point(827, 106);
            this.txtprice1.Name = "txtprice1";
            this.txtprice1.Size = new System.Drawing.Size(55, 23);
            this.txtprice1.TabIndex = 159;
            this.txtprice1.TextChanged += new System.EventHandler(this.textBox8_TextChanged);
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(566, 109);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(21, 17);
            this.label88.TabIndex = 158;
            this.label88.Text = "ID";
            // 
            // txtid1
            // 
            this.txtid1.Location = new System.Drawing.Point(586, 106);
            this.txtid1.Name = "txtid1";
            this.txtid1.Size = new System.Drawing.Size(176, 23);
            this.txtid1.TabIndex = 157;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(354, 90);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(39, 51);
            this.label87.TabIndex = 156;
            this.label87.Text = "产品1\r\n\r\n标题\r\n";
            // 
            // txttitle1
            // 
            this.txttitle1.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.txttitle1.ForeColor = System.Drawing.Color.White;
            this.txttitle1.Location = new System.Drawing.Point(394, 87);
            this.txttitle1.Multiline = true;
            this.txttitle1.Name = "txttitle1";
            this.txttitle1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txttitle1.Size = new System.Drawing.Size(164, 62);
            this.txttitle1.TabIndex = 155;
            // 
            // button47
            // 
            this.button47.Location = new System.Drawing.Point(293, 27);
            this.button47.Name = "button47";
            this.button47.Size = new System.Drawing.Size(75, 23);
            this.button47.TabIndex = 152;
            this.button47.Text = "浏览";
            this.button47.UseVisualStyleBackColor = true;
            this.button47.Visible = false;
            this.button47.Click += new System.EventHandler(this.button47_Click);
            // 
            // txtPath_TU_JX
            // 
            this.txtPath_TU_JX.Location = new System.Drawing.Point(235, 28);
            this.txtPath_TU_JX.Name = "txtPath_TU_JX";
            this.txtPath_TU_JX.ReadOnly = true;
            this.txtPath_TU_JX.Size = new System.Drawing.Size(53, 23);
            this.txtPath_TU_JX.TabIndex = 153;
            this.txtPath_TU_JX.Visible = false;
            // 
            // button46
            // 
            this.button46.Location = new System.Drawing.Point(806, 35);
            this.button46.Name = "button46";
            this.button46.Size = new System.Drawing.Size(70, 24);
            this.button46.TabIndex = 150;
            this.button46.Text = "查询";
            this.button46.UseVisualStyleBackColor = true;
            this.button46.Click += new System.EventHandler(this.button46_Click);
            // 
            // txtTaskName1
            // 
            this.txtTaskName1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTaskName1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtTaskName1.Location = new System.Drawing.Point(464, 34);
            this.txtTaskName1.Name = "txtTaskName1";
            this.txtTaskName1.Size = new System.Drawing.Size(169, 25);
            this.txtTaskName1.TabIndex = 149;
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(407, 38);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(56, 17);
            this.label77.TabIndex = 148;
            this.label77.Text = "关键词：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cek_Filter);
            this.groupBox3.Controls.Add(this.rad_createFile);
            this.groupBox3.Controls.Add(this.button27);
            this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_PL);
            this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX_CL);
            this.groupBox3.Controls.Add(this.Rad_Upload_Dispatch_JX);
            this.groupBox3.Controls.Add(this.button28);
            this.groupBox3.Controls.Add(this.button47);
            this.groupBox3.Controls.Add(this.txtIgronUrl);
            this.groupBox3.Controls.Add(this.txtPath_TU_JX);
            this.groupBox3.Controls.Add(this.cek_RGCG_Search);
            this.groupBox3.Location = new System.Drawing.Point(17, 541);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(964, 60);
            this.groupBox3.TabIndex = 143;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "操作";
            // 
            // cek_Filter
            // 
            this.cek_Filter.AutoSize = true;
            this.cek_Filter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.cek_Filter.Location = new System.Drawing.Point(169, 318);
            this.cek_Filter.Name = "cek_Filter";
            this.cek_Filter.Size = new System.Drawing.Size(15, 14);
            this.cek_Filter.TabIndex = 201;
            this.cek_Filter.UseVisualStyleBackColor = true;
            // 
            // rad_createFile
            // 
            this.rad_createFile.AutoSize = true;
            this.rad_createFile.Checked = true;
            this.rad_createFile.Location = new System.Drawing.Point(413, 28);
            this.rad_createFile.Name = "rad_createFile";
            this.rad_createFile.Size = new System.Drawing.Size(117, 21);
            this.rad_createFile.TabIndex = 151;
            this.rad_createFile.TabStop = true;
            this.rad_createFile.Text = "1、生成数据文件";
            this.rad_createFile.UseVisualStyleBackColor = true;
            // 
            // button27
            // 
            this.button27.Location = new System.Drawing.Point(831, 22);
            this.button27.Name = "button27";
            this.button27.Size = new System.Drawing.Size(53, 32);
            this.button27.TabIndex = 112;
            this.button27.Text = "开始";
            this.button27.UseVisualStyleBackColor = true;
            this.button27.Click += new System.EventHandler(this.button27_Click);
            // 
            // Rad_Upload_Dispatch_PL
            // 
            this.Rad_Upload_Dispatch_PL.AutoSize = true;
            this.Rad_Upload_Dispatch_PL.Location = new System.Drawing.Point(576, 28);
            this.Rad_Upload_Dispatch_PL.Name = "Rad_Upload_Dispatch_PL";
            this.Rad_Upload_Dispatch_PL.Size = new System.Drawing.Size(93, 21);
            this.Rad_Upload_Dispatch_PL.TabIndex = 150;
            this.Rad_Upload_Dispatch_PL.Text = "2、下载图片";
            this.Rad_Upload_Dispatch_PL.UseVisualStyleBackColor = true;
            // 
            // Rad_Upload_Dispatch_JX_CL
            // 
            this.Rad_Upload_Dispatch_JX_CL.AutoSize = true;
            this.Rad_Upload_Dispatch_JX_CL.Location = new System.Drawing.Point(722, 28);
            this.Rad_Upload_Dispatch_JX_CL.Name = "Rad_Upload_Dispatch_JX_CL";
            this.Rad_Upload_Dispatch_JX_CL.Size = new System.Drawing.Size(93, 21);
            this.Rad_Upload_Dispatch_JX_CL.TabIndex = 148;
            this.Rad_Upload_Dispatch_JX_CL.Text = "3、处理图片";
            this.Rad_Upload_Dispatch_JX_CL.UseVisualStyleBackColor = true;
            // 
            // Rad_Upload_Dispatch_JX
            // 
            this.Rad_Upload_Dispatch_JX.AutoSize = true;
            this.Rad_Upload_Dispatch_JX.Location = new System.Drawing.Point(142, 308);
            this.Rad_Upload_Dispatch_JX.Name = "Rad_Upload_Dispatch_JX";
            this.Rad_Upload_Dispatch_JX.Size = new System.Drawing.Size(42, 21);
            this.Rad_Upload_Dispatch_JX.TabIndex = 147;
            this.Rad_Upload_Dispatch_JX.Text = "XX";
            this.Rad_Upload_Dispatch_JX.UseVisualStyleBackColor = true;
            this.Rad_Upload_Dispatch_JX.Visible = false;
            this.Rad_Upload_Dispatch_JX.CheckedChanged += new System.EventHandler(this.Rad_Upload_Dispatch_JX_CheckedChanged);
            // 
            // button28
            // 
            this.button28.Location = new System.Drawing.Point(899, 22);
            this.button28.Name = "button28";
            this.button28.Size = new System.Drawing.Size(47, 32);
            this.button28.TabIndex = 119;
            this.button28.Text = "清空";
            this.button28.UseVisualStyleBackColor = true;
            this.button28.Click += new System.EventHandler(this.button28_Click);
            // 
            // txtIgronUrl
            // 
            this.txtIgronUrl.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.txtIgronUrl.ForeColor = System.Drawing.Color.White;
            this.txtIgronUrl.Location = new System.Drawing.Point(201, 17);
            this.txtIgronUrl.MaxLength = 302767;
            this.txtIgronUrl.Multiline = true;
            this.txtIgronUrl.Name = "txtIgronUrl";
            this.txtIgronUrl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtIgronUrl.Size = new System.Drawing.Size(13, 31);
            this.txtIgronUrl.TabIndex = 141;
            this.txtIgronUrl.Visible = false;
            this.txtIgronUrl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(526, 12);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(0, 17);
            this.label53.TabIndex = 142;
            this.label53.Visible = false;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(661, 514);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(44, 17);
            this.label49.TabIndex = 140;
            this.label49.Text = "秒上架";
            // 
            // numUrl
            // 
            this.numUrl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numUrl.Increment = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numUrl.Location = new System.Drawing.Point(613, 512);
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
            this.numUrl.Size = new System.Drawing.Size(48, 23);
            this.numUrl.TabIndex = 139;
            this.numUrl.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numUrl.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(577, 514);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(32, 17);
            this.label52.TabIndex = 138;
            this.label52.Text = "每隔";
            // 
            // datetimeUrl
            // 
            this.datetimeUrl.CustomFormat = "yyyy\'-\'MM\'-\'dd HH\':\'mm:ss";
            this.datetimeUrl.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datetimeUrl.Location = new System.Drawing.Point(421, 511);
            this.datetimeUrl.Name = "datetimeUrl";
            this.datetimeUrl.Size = new System.Drawing.Size(156, 23);
            this.datetimeUrl.TabIndex = 137;
            // 
            // radType_UrlType1
            // 
            this.radType_UrlType1.AutoSize = true;
            this.radType_UrlType1.Location = new System.Drawing.Point(344, 511);
            this.radType_UrlType1.Name = "radType_UrlType1";
            this.radType_UrlType1.Size = new System.Drawing.Size(74, 21);
            this.radType_UrlType1.TabIndex = 136;
            this.radType_UrlType1.Text = "定时上架";
            this.radType_UrlType1.UseVisualStyleBackColor = true;
            // 
            // radType_Url0
            // 
            this.radType_Url0.AutoSize = true;
            this.radType_Url0.Location = new System.Drawing.Point(9, 509);
            this.radType_Url0.Name = "radType_Url0";
            this.radType_Url0.Size = new System.Drawing.Size(74, 21);
            this.radType_Url0.TabIndex = 135;
            this.radType_Url0.Text = "立即上架";
            this.radType_Url0.UseVisualStyleBackColor = true;
            // 
            // numSJ_URL
            // 
            this.numSJ_URL.DecimalPlaces = 1;
            this.numSJ_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numSJ_URL.Location = new System.Drawing.Point(919, 511);
            this.numSJ_URL.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numSJ_URL.Name = "numSJ_URL";
            this.numSJ_URL.Size = new System.Drawing.Size(61, 23);
            this.numSJ_URL.TabIndex = 118;
            this.numSJ_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(883, 517);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(32, 17);
            this.label4.TabIndex = 117;
            this.label4.Text = "加上";
            // 
            // numCS_URL
            // 
            this.numCS_URL.DecimalPlaces = 1;
            this.numCS_URL.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numCS_URL.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCS_URL.Location = new System.Drawing.Point(830, 511);
            this.numCS_URL.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numCS_URL.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCS_URL.Name = "numCS_URL";
            this.numCS_URL.Size = new System.Drawing.Size(51, 23);
            this.numCS_URL.TabIndex = 116;
            this.numCS_URL.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numCS_URL.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(789, 517);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(32, 17);
            this.label15.TabIndex = 115;
            this.label15.Text = "乘以";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(718, 517);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(68, 17);
            this.label40.TabIndex = 114;
            this.label40.Text = "组合价格：";
            // 
            // txtUrlForUpload_Mes
            // 
            this.txtUrlForUpload_Mes.BackColor = System.Drawing.Color.White;
            this.txtUrlForUpload_Mes.Location = new System.Drawing.Point(5, 438);
            this.txtUrlForUpload_Mes.Multiline = true;
            this.txtUrlForUpload_Mes.Name = "txtUrlForUpload_Mes";
            this.txtUrlForUpload_Mes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtUrlForUpload_Mes.Size = new System.Drawing.Size(970, 65);
            this.txtUrlForUpload_Mes.TabIndex = 111;
            this.txtUrlForUpload_Mes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anyTextBox_KeyPress);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AllowUserToResizeRows = false;
            this.dataGridView2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView2.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn7,
            this.dataGridViewTextBoxColumn19,
            this.idlist});
            this.dataGridView2.ContextMenuStrip = this.contextMenuStrip1XJ;
            this.dataGridView2.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dataGridView2.Location = new System.Drawing.Point(9, 75);
            this.dataGridView2.MultiSelect = false;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView2.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.RowTemplate.Height = 23;
            this.dataGridView2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView2.Size = new System.Drawing.Size(241, 137);
            this.dataGridView2.TabIndex = 146;
            this.dataGridView2.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView2_CellMouseDown);
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "id";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Visible = false;
            this.dataGridViewTextBoxColumn7.Width = 25;
            // 
            // dataGridViewTextBoxColumn19
            // 
            this.dataGridViewTextBoxColumn19.HeaderText = "任务名称";
            this.dataGridViewTextBoxColumn19.MinimumWidth = 300;
            this.dataGridViewTextBoxColumn19.Name = "dataGridViewTextBoxColumn19";
            this.dataGridViewTextBoxColumn19.ReadOnly = true;
            this.dataGridViewTextBoxColumn19.Width = 300;
            // 
            // idlist
            // 
            this.idlist.HeaderText = "idlist";
            this.idlist.Name = "idlist";
            this.idlist.ReadOnly = true;
            this.idlist.Visible = false;
            this.idlist.Width = 60;
            // 
            // contextMenuStrip1XJ
            // 
            this.contextMenuStrip1XJ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1XJ.Name = "contextMenuTaskList";
            this.contextMenuStrip1XJ.Size = new System.Drawing.Size(101, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem1.Text = "删除";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // backgroundWorker_Url_UploadXJ
            // 
            this.backgroundWorker_Url_UploadXJ.WorkerReportsProgress = true;
            this.backgroundWorker_Url_UploadXJ.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Url_Upload_DoWork);
            this.backgroundWorker_Url_UploadXJ.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Url_Upload_ProgressChanged);
            this.backgroundWorker_Url_UploadXJ.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Url_Upload_RunWorkerCompleted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 418);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 196;
            this.label1.Text = "执行结果：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 232);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 17);
            this.label2.TabIndex = 197;
            this.label2.Text = "待选产品列表：";
            // 
            // cek_NOClass
            // 
            this.cek_NOClass.AutoSize = true;
            this.cek_NOClass.Location = new System.Drawing.Point(243, 38);
            this.cek_NOClass.Name = "cek_NOClass";
            this.cek_NOClass.Size = new System.Drawing.Size(155, 21);
            this.cek_NOClass.TabIndex = 206;
            this.cek_NOClass.Text = "忽略店铺类目限制(慎选)";
            this.cek_NOClass.UseVisualStyleBackColor = true;
            // 
            // radCKValue2
            // 
            this.radCKValue2.AutoSize = true;
            this.radCKValue2.Checked = true;
            this.radCKValue2.Location = new System.Drawing.Point(196, 509);
            this.radCKValue2.Name = "radCKValue2";
            this.radCKValue2.Size = new System.Drawing.Size(74, 21);
            this.radCKValue2.TabIndex = 207;
            this.radCKValue2.TabStop = true;
            this.radCKValue2.Text = "进入仓库";
            this.radCKValue2.UseVisualStyleBackColor = true;
            this.radCKValue2.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // FormData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 606);
            this.Controls.Add(this.radCKValue2);
            this.Controls.Add(this.cek_NOClass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOut);
            this.Controls.Add(this.labGridCount);
            this.Controls.Add(this.dataGridView2);
            this.Controls.Add(this.Nprice2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtUrlForUpload_Mes);
            this.Controls.Add(this.NPrice1);
            this.Controls.Add(this.label40);
            this.Controls.Add(this.progressBar_Upload);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.numCS_URL);
            this.Controls.Add(this.labCount);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numSJ_URL);
            this.Controls.Add(this.btnIn);
            this.Controls.Add(this.radType_Url0);
            this.Controls.Add(this.radType_UrlType1);
            this.Controls.Add(this.button60);
            this.Controls.Add(this.datetimeUrl);
            this.Controls.Add(this.txtNick_ForTaskSearch);
            this.Controls.Add(this.label52);
            this.Controls.Add(this.button55);
            this.Controls.Add(this.numUrl);
            this.Controls.Add(this.dataGridViewProduct_JX);
            this.Controls.Add(this.label49);
            this.Controls.Add(this.rad_UrlType1_AllDay);
            this.Controls.Add(this.label53);
            this.Controls.Add(this.button53);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.button54);
            this.Controls.Add(this.label77);
            this.Controls.Add(this.button52);
            this.Controls.Add(this.txtTaskName1);
            this.Controls.Add(this.button51);
            this.Controls.Add(this.button46);
            this.Controls.Add(this.button50);
            this.Controls.Add(this.label91);
            this.Controls.Add(this.txtsale2);
            this.Controls.Add(this.label92);
            this.Controls.Add(this.txtprice2);
            this.Controls.Add(this.txttitle1);
            this.Controls.Add(this.label93);
            this.Controls.Add(this.label87);
            this.Controls.Add(this.txtid2);
            this.Controls.Add(this.txtid1);
            this.Controls.Add(this.label94);
            this.Controls.Add(this.label88);
            this.Controls.Add(this.txttitle2);
            this.Controls.Add(this.txtprice1);
            this.Controls.Add(this.label89);
            this.Controls.Add(this.label90);
            this.Controls.Add(this.txtsale1);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(800, 550);
            this.Name = "FormData";
            this.Padding = new System.Windows.Forms.Padding(2, 2, 0, 1);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "精选数据包";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.Nprice2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NPrice1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProduct_JX)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSJ_URL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numCS_URL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.contextMenuStrip1XJ.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
