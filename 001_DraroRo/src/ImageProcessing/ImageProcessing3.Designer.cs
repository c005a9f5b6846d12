namespace ImageProcessing
{
    public partial class ImageProcessing3
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grid_csv = new System.Windows.Forms.DataGridView();
            this.HadEdit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.thetitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBoxTitle = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTitles = new System.Windows.Forms.TextBox();
            this.textBoxLink = new System.Windows.Forms.TextBox();
            this.btnSaveTitle = new System.Windows.Forms.Button();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnDeletePic = new System.Windows.Forms.Button();
            this.labPICSCount = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grid_csv)).BeginInit();
            this.SuspendLayout();
            // 
            // grid_csv
            // 
            this.grid_csv.AllowUserToAddRows = false;
            this.grid_csv.AllowUserToDeleteRows = false;
            this.grid_csv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.HadEdit,
            this.thetitle,
            this.outid});
            this.grid_csv.Location = new System.Drawing.Point(12, 12);
            this.grid_csv.MultiSelect = false;
            this.grid_csv.Name = "grid_csv";
            this.grid_csv.ReadOnly = true;
            this.grid_csv.RowHeadersVisible = false;
            this.grid_csv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid_csv.Size = new System.Drawing.Size(420, 600);
            this.grid_csv.TabIndex = 0;
            this.grid_csv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_csv_CellClick);
            // 
            // HadEdit
            // 
            this.HadEdit.HeaderText = "状态";
            this.HadEdit.Name = "HadEdit";
            this.HadEdit.Width = 50;
            // 
            // thetitle
            // 
            this.thetitle.HeaderText = "标题";
            this.thetitle.Name = "thetitle";
            this.thetitle.Width = 250;
            // 
            // outid
            // 
            this.outid.HeaderText = "产品ID";
            this.outid.Name = "outid";
            this.outid.Width = 110;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(445, 15);
            this.label5.Name = "label5";
            this.label5.Text = "标题：";
            // 
            // txtBoxTitle
            // 
            this.txtBoxTitle.Location = new System.Drawing.Point(520, 12);
            this.txtBoxTitle.Name = "txtBoxTitle";
            this.txtBoxTitle.Size = new System.Drawing.Size(560, 23);
            this.txtBoxTitle.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(445, 45);
            this.label1.Name = "label1";
            this.label1.Text = "裂变标题：";
            // 
            // txtTitles
            // 
            this.txtTitles.Location = new System.Drawing.Point(520, 42);
            this.txtTitles.Multiline = true;
            this.txtTitles.Name = "txtTitles";
            this.txtTitles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtTitles.Size = new System.Drawing.Size(560, 90);
            this.txtTitles.TabIndex = 2;
            // 
            // textBoxLink
            // 
            this.textBoxLink.Location = new System.Drawing.Point(520, 140);
            this.textBoxLink.Name = "textBoxLink";
            this.textBoxLink.ReadOnly = true;
            this.textBoxLink.Size = new System.Drawing.Size(560, 23);
            this.textBoxLink.TabIndex = 3;
            // 
            // btnSaveTitle
            // 
            this.btnSaveTitle.Location = new System.Drawing.Point(520, 172);
            this.btnSaveTitle.Name = "btnSaveTitle";
            this.btnSaveTitle.Size = new System.Drawing.Size(100, 28);
            this.btnSaveTitle.TabIndex = 4;
            this.btnSaveTitle.Text = "保存标题";
            this.btnSaveTitle.UseVisualStyleBackColor = true;
            this.btnSaveTitle.Click += new System.EventHandler(this.btnSaveTitle_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(630, 172);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(100, 28);
            this.btnCopy.TabIndex = 5;
            this.btnCopy.Text = "复制产品";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(740, 172);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 28);
            this.btnDelete.TabIndex = 6;
            this.btnDelete.Text = "删除该产品";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDeletePic
            // 
            this.btnDeletePic.Location = new System.Drawing.Point(850, 172);
            this.btnDeletePic.Name = "btnDeletePic";
            this.btnDeletePic.Size = new System.Drawing.Size(100, 28);
            this.btnDeletePic.TabIndex = 7;
            this.btnDeletePic.Text = "删除图片";
            this.btnDeletePic.UseVisualStyleBackColor = true;
            this.btnDeletePic.Click += new System.EventHandler(this.btnDeletePic_Click);
            // 
            // labPICSCount
            // 
            this.labPICSCount.AutoSize = true;
            this.labPICSCount.Location = new System.Drawing.Point(445, 210);
            this.labPICSCount.Name = "labPICSCount";
            this.labPICSCount.Text = "";
            // 
            // listView1
            // 
            this.listView1.HideSelection = false;
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(445, 232);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(635, 380);
            this.listView1.TabIndex = 8;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(100, 100);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(980, 622);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "完成";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ImageProcessing3
            // 
            this.ClientSize = new System.Drawing.Size(1092, 662);
            this.Controls.Add(this.grid_csv);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtBoxTitle);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtTitles);
            this.Controls.Add(this.textBoxLink);
            this.Controls.Add(this.btnSaveTitle);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDeletePic);
            this.Controls.Add(this.labPICSCount);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.btnOK);
            this.Font = DraroRo.HelperGlobal.global_dialogFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ImageProcessing3";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据包产品检查（标题、图片）";
            ((System.ComponentModel.ISupportInitialize)(this.grid_csv)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView grid_csv;
        private System.Windows.Forms.DataGridViewTextBoxColumn HadEdit;
        private System.Windows.Forms.DataGridViewTextBoxColumn thetitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn outid;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtBoxTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTitles;
        private System.Windows.Forms.TextBox textBoxLink;
        private System.Windows.Forms.Button btnSaveTitle;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnDeletePic;
        private System.Windows.Forms.Label labPICSCount;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnOK;
    }
}
