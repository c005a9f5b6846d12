/*
 * Lays out the combined-package editor: the product grid on the left (its menu removes a
 * product), and tabs for the pictures (main and SKU pictures above, detail pictures below, each
 * with a menu to pick the first or fifth main picture; the lower one also deletes a picture), the
 * titles and description, the merge settings with the SKU table, the SKU editor and the other
 * product fields.
 */
namespace ImageProcessing
{
    public partial class ImageProcessing3_combi
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid_csv = new System.Windows.Forms.DataGridView();
            this.HadEdit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.thetitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.title = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设为第一张主图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.设为第五张主图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.设为第一张主图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.设为第五张主图ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBoxTitle = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxLink = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFirst = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFifth = new System.Windows.Forms.TextBox();
            this.labPICSCount = new System.Windows.Forms.Label();
            this.txtLocal = new System.Windows.Forms.TextBox();
            this.listView2 = new System.Windows.Forms.ListView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label11 = new System.Windows.Forms.Label();
            this.txtTitles = new System.Windows.Forms.TextBox();
            this.cekNoDesc = new System.Windows.Forms.CheckBox();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.numMainProduct = new System.Windows.Forms.NumericUpDown();
            this.button7 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rad1 = new System.Windows.Forms.RadioButton();
            this.rad2 = new System.Windows.Forms.RadioButton();
            this.rad3 = new System.Windows.Forms.RadioButton();
            this.rad4 = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.numItemID2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numSkuCount = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.numSkuCount2 = new System.Windows.Forms.NumericUpDown();
            this.cekKeepMain = new System.Windows.Forms.CheckBox();
            this.cekMainImg = new System.Windows.Forms.CheckBox();
            this.dv_SkuNames = new System.Windows.Forms.DataGridView();
            this.cekSKU = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.itemid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.原名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.newNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cekPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cekNeedSku = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.txt3c = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txteng = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtgy = new System.Windows.Forms.TextBox();
            // 
            // grid_csv
            // 
            this.grid_csv.AllowUserToAddRows = false;
            this.grid_csv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.HadEdit, this.thetitle, this.title });
            this.grid_csv.ContextMenuStrip = this.contextMenuStrip3;
            this.grid_csv.Dock = System.Windows.Forms.DockStyle.Left;
            this.grid_csv.Name = "grid_csv";
            this.grid_csv.ReadOnly = true;
            this.grid_csv.RowHeadersVisible = false;
            this.grid_csv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_csv.Size = new System.Drawing.Size(300, 720);
            this.grid_csv.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_csv_CellMouseDown);
            this.HadEdit.HeaderText = "状态";
            this.HadEdit.Width = 50;
            this.HadEdit.Name = "HadEdit";
            this.thetitle.HeaderText = "标题";
            this.thetitle.Width = 160;
            this.thetitle.Name = "thetitle";
            this.title.HeaderText = "ID";
            this.title.Width = 85;
            this.title.Name = "title";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.删除ToolStripMenuItem, this.设为第一张主图ToolStripMenuItem, this.设为第五张主图ToolStripMenuItem });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.btnDeletePic_Click);
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.设为第一张主图ToolStripMenuItem.Click += new System.EventHandler(this.设为第一张主图ToolStripMenuItem_Click);
            this.设为第一张主图ToolStripMenuItem.Name = "设为第一张主图ToolStripMenuItem";
            this.设为第一张主图ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.设为第一张主图ToolStripMenuItem.Text = "设为第一张主图";
            this.设为第五张主图ToolStripMenuItem.Click += new System.EventHandler(this.设为第五张主图ToolStripMenuItem_Click);
            this.设为第五张主图ToolStripMenuItem.Name = "设为第五张主图ToolStripMenuItem";
            this.设为第五张主图ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.设为第五张主图ToolStripMenuItem.Text = "设为第五张主图";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.设为第一张主图ToolStripMenuItem1, this.设为第五张主图ToolStripMenuItem1 });
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.设为第一张主图ToolStripMenuItem1.Click += new System.EventHandler(this.设为第一张主图ToolStripMenuItem_Click);
            this.设为第一张主图ToolStripMenuItem1.Name = "设为第一张主图ToolStripMenuItem1";
            this.设为第一张主图ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.设为第一张主图ToolStripMenuItem1.Text = "设为第一张主图";
            this.设为第五张主图ToolStripMenuItem1.Click += new System.EventHandler(this.设为第五张主图ToolStripMenuItem_Click);
            this.设为第五张主图ToolStripMenuItem1.Name = "设为第五张主图ToolStripMenuItem1";
            this.设为第五张主图ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.设为第五张主图ToolStripMenuItem1.Text = "设为第五张主图";
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.删除ToolStripMenuItem1 });
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.删除ToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton8_Click_1);
            this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            this.删除ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.删除ToolStripMenuItem1.Text = "删除该产品";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtBoxTitle);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.textBoxLink);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtFirst);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.txtFifth);
            this.tabPage1.Controls.Add(this.labPICSCount);
            this.tabPage1.Controls.Add(this.txtLocal);
            this.tabPage1.Controls.Add(this.listView2);
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "图片";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 9);
            this.label5.Name = "label5";
            this.label5.Text = "标题";
            this.txtBoxTitle.Location = new System.Drawing.Point(80, 6);
            this.txtBoxTitle.Name = "txtBoxTitle";
            this.txtBoxTitle.Size = new System.Drawing.Size(500, 21);
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 36);
            this.label6.Name = "label6";
            this.label6.Text = "链接";
            this.textBoxLink.Location = new System.Drawing.Point(80, 33);
            this.textBoxLink.Name = "textBoxLink";
            this.textBoxLink.Size = new System.Drawing.Size(500, 21);
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 63);
            this.label3.Name = "label3";
            this.label3.Text = "第一张主图";
            this.txtFirst.Location = new System.Drawing.Point(80, 60);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new System.Drawing.Size(300, 21);
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(390, 63);
            this.label4.Name = "label4";
            this.label4.Text = "第五张主图";
            this.txtFifth.Location = new System.Drawing.Point(470, 60);
            this.txtFifth.Name = "txtFifth";
            this.txtFifth.Size = new System.Drawing.Size(300, 21);
            this.labPICSCount.AutoSize = true;
            this.labPICSCount.Location = new System.Drawing.Point(6, 90);
            this.labPICSCount.Name = "labPICSCount";
            this.labPICSCount.Text = "";
            this.txtLocal.Visible = false;
            this.txtLocal.Location = new System.Drawing.Point(780, 6);
            this.txtLocal.Name = "txtLocal";
            this.txtLocal.Size = new System.Drawing.Size(80, 21);
            this.listView2.ContextMenuStrip = this.contextMenuStrip2;
            this.listView2.LargeImageList = this.imageList2;
            this.listView2.Location = new System.Drawing.Point(6, 110);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(860, 260);
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(6, 380);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(860, 300);
            // 
            // imageList2
            // 
            this.imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList2.ImageSize = new System.Drawing.Size(100, 100);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(100, 100);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.txtTitles);
            this.tabPage3.Controls.Add(this.cekNoDesc);
            this.tabPage3.Controls.Add(this.txtDesc);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "标题描述";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 9);
            this.label11.Name = "label11";
            this.label11.Text = "裂变标题（一行一个）";
            this.txtTitles.Multiline = true;
            this.txtTitles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTitles.Location = new System.Drawing.Point(6, 27);
            this.txtTitles.Name = "txtTitles";
            this.txtTitles.Size = new System.Drawing.Size(860, 300);
            this.txtTitles.Text = "请录入裂变标题";
            this.cekNoDesc.AutoSize = true;
            this.cekNoDesc.Location = new System.Drawing.Point(6, 340);
            this.cekNoDesc.Name = "cekNoDesc";
            this.cekNoDesc.Text = "使用文字描述";
            this.txtDesc.Multiline = true;
            this.txtDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDesc.Location = new System.Drawing.Point(6, 362);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(860, 300);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.label7);
            this.tabPage8.Controls.Add(this.numMainProduct);
            this.tabPage8.Controls.Add(this.button7);
            this.tabPage8.Controls.Add(this.groupBox2);
            this.tabPage8.Controls.Add(this.label13);
            this.tabPage8.Controls.Add(this.numItemID2);
            this.tabPage8.Controls.Add(this.label1);
            this.tabPage8.Controls.Add(this.numSkuCount);
            this.tabPage8.Controls.Add(this.label10);
            this.tabPage8.Controls.Add(this.numSkuCount2);
            this.tabPage8.Controls.Add(this.cekKeepMain);
            this.tabPage8.Controls.Add(this.cekMainImg);
            this.tabPage8.Controls.Add(this.dv_SkuNames);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Text = "组合设置";
            this.tabPage8.UseVisualStyleBackColor = true;
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 12);
            this.label7.Name = "label7";
            this.label7.Text = "主产品序号";
            this.numMainProduct.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numMainProduct.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numMainProduct.Value = new decimal(new int[] { 1, 0, 0, 0});
            this.numMainProduct.Location = new System.Drawing.Point(90, 8);
            this.numMainProduct.Name = "numMainProduct";
            this.numMainProduct.Size = new System.Drawing.Size(60, 21);
            this.button7.Click += new System.EventHandler(this.button7_Click_1);
            this.button7.Location = new System.Drawing.Point(160, 7);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(90, 23);
            this.button7.Text = "查看主产品";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rad1);
            this.groupBox2.Controls.Add(this.rad2);
            this.groupBox2.Controls.Add(this.rad3);
            this.groupBox2.Controls.Add(this.rad4);
            this.groupBox2.Location = new System.Drawing.Point(6, 38);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(520, 48);
            this.groupBox2.Text = "组合方式";
            this.rad1.AutoSize = true;
            this.rad1.Location = new System.Drawing.Point(10, 20);
            this.rad1.Name = "rad1";
            this.rad1.Text = "赠品组合";
            this.rad2.AutoSize = true;
            this.rad2.Location = new System.Drawing.Point(130, 20);
            this.rad2.Name = "rad2";
            this.rad2.Text = "搭配组合";
            this.rad3.AutoSize = true;
            this.rad3.Location = new System.Drawing.Point(250, 20);
            this.rad3.Name = "rad3";
            this.rad3.Text = "随机重组";
            this.rad4.AutoSize = true;
            this.rad4.Location = new System.Drawing.Point(370, 20);
            this.rad4.Name = "rad4";
            this.rad4.Text = "替换SKU";
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 98);
            this.label13.Name = "label13";
            this.label13.Text = "替换SKU的产品序号";
            this.numItemID2.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numItemID2.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numItemID2.Value = new decimal(new int[] { 2, 0, 0, 0});
            this.numItemID2.Location = new System.Drawing.Point(120, 94);
            this.numItemID2.Name = "numItemID2";
            this.numItemID2.Size = new System.Drawing.Size(60, 21);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(200, 98);
            this.label1.Name = "label1";
            this.label1.Text = "组合SKU数";
            this.numSkuCount.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numSkuCount.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numSkuCount.Value = new decimal(new int[] { 22, 0, 0, 0});
            this.numSkuCount.Location = new System.Drawing.Point(270, 94);
            this.numSkuCount.Name = "numSkuCount";
            this.numSkuCount.Size = new System.Drawing.Size(60, 21);
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(335, 98);
            this.label10.Name = "label10";
            this.label10.Text = "到";
            this.numSkuCount2.Maximum = new decimal(new int[] { 1000, 0, 0, 0});
            this.numSkuCount2.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.numSkuCount2.Value = new decimal(new int[] { 24, 0, 0, 0});
            this.numSkuCount2.Location = new System.Drawing.Point(355, 94);
            this.numSkuCount2.Name = "numSkuCount2";
            this.numSkuCount2.Size = new System.Drawing.Size(60, 21);
            this.cekKeepMain.AutoSize = true;
            this.cekKeepMain.Location = new System.Drawing.Point(430, 96);
            this.cekKeepMain.Name = "cekKeepMain";
            this.cekKeepMain.Text = "保留主产品SKU";
            this.cekMainImg.AutoSize = true;
            this.cekMainImg.Location = new System.Drawing.Point(560, 96);
            this.cekMainImg.Name = "cekMainImg";
            this.cekMainImg.Text = "其他产品SKU图作主图";
            // 
            // dv_SkuNames
            // 
            this.dv_SkuNames.AllowUserToAddRows = false;
            this.dv_SkuNames.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.cekSKU, this.itemid, this.原名称, this.newNames, this.cekPrice, this.cekNeedSku });
            this.dv_SkuNames.Location = new System.Drawing.Point(6, 125);
            this.dv_SkuNames.Name = "dv_SkuNames";
            this.dv_SkuNames.RowHeadersVisible = false;
            this.dv_SkuNames.Size = new System.Drawing.Size(860, 560);
            this.cekSKU.HeaderText = "保留";
            this.cekSKU.Width = 50;
            this.cekSKU.Name = "cekSKU";
            this.itemid.HeaderText = "产品ID";
            this.itemid.Width = 100;
            this.itemid.Name = "itemid";
            this.原名称.HeaderText = "原名称";
            this.原名称.Width = 200;
            this.原名称.Name = "原名称";
            this.newNames.HeaderText = "新名称";
            this.newNames.Width = 200;
            this.newNames.Name = "newNames";
            this.cekPrice.HeaderText = "价格";
            this.cekPrice.Width = 80;
            this.cekPrice.Name = "cekPrice";
            this.cekNeedSku.HeaderText = "必选";
            this.cekNeedSku.Width = 50;
            this.cekNeedSku.Name = "cekNeedSku";
            // 
            // tabPage2
            // 
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "SKU编辑";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label16);
            this.tabPage4.Controls.Add(this.txt3c);
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.txteng);
            this.tabPage4.Controls.Add(this.label18);
            this.tabPage4.Controls.Add(this.txtgy);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "其他";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 12);
            this.label16.Name = "label16";
            this.label16.Text = "3C编码";
            this.txt3c.Location = new System.Drawing.Point(90, 8);
            this.txt3c.Name = "txt3c";
            this.txt3c.Size = new System.Drawing.Size(300, 21);
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 42);
            this.label17.Name = "label17";
            this.label17.Text = "能效标识图";
            this.txteng.Location = new System.Drawing.Point(90, 38);
            this.txteng.Name = "txteng";
            this.txteng.Size = new System.Drawing.Size(300, 21);
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 72);
            this.label18.Name = "label18";
            this.label18.Text = "gy";
            this.txtgy.Location = new System.Drawing.Point(90, 68);
            this.txtgy.Name = "txtgy";
            this.txtgy.Size = new System.Drawing.Size(300, 21);
            // 
            // ImageProcessing3_combi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1180, 720);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.grid_csv);
            this.Name = "ImageProcessing3_combi";
            this.Text = "组合数据包编辑";
        }
    }
}
