namespace DraroRo
{
    public partial class FormCheckItem
    {
        private void InitializeComponent()
        {
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.labInfo = new System.Windows.Forms.Label();
            this.dgvItems = new System.Windows.Forms.DataGridView();
            this.coltitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colprice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colsale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(12, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(660, 23);
            this.txtTitle.TabIndex = 0;
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.Location = new System.Drawing.Point(12, 42);
            this.labInfo.Name = "labInfo";
            this.labInfo.Text = "";
            // 
            // dgvItems
            // 
            this.dgvItems.AllowUserToAddRows = false;
            this.dgvItems.AllowUserToDeleteRows = false;
            this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.coltitle,
            this.colprice,
            this.colsale,
            this.colid});
            this.dgvItems.Location = new System.Drawing.Point(12, 65);
            this.dgvItems.MultiSelect = false;
            this.dgvItems.Name = "dgvItems";
            this.dgvItems.ReadOnly = true;
            this.dgvItems.RowHeadersVisible = false;
            this.dgvItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvItems.Size = new System.Drawing.Size(660, 300);
            this.dgvItems.TabIndex = 1;
            this.dgvItems.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellDoubleClick);
            // 
            // coltitle
            // 
            this.coltitle.HeaderText = "标题";
            this.coltitle.Name = "coltitle";
            this.coltitle.Width = 380;
            // 
            // colprice
            // 
            this.colprice.HeaderText = "价格";
            this.colprice.Name = "colprice";
            this.colprice.Width = 80;
            // 
            // colsale
            // 
            this.colsale.HeaderText = "销量";
            this.colsale.Name = "colsale";
            this.colsale.Width = 80;
            // 
            // colid
            // 
            this.colid.HeaderText = "ID";
            this.colid.Name = "colid";
            this.colid.Width = 110;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(412, 375);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(522, 375);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(150, 28);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "没有合适的产品！";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // FormCheckItem
            // 
            this.ClientSize = new System.Drawing.Size(684, 415);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.dgvItems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnNo);
            this.Font = HelperGlobal.global_dialogFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCheckItem";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择产品";
            ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.DataGridView dgvItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn coltitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn colprice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colsale;
        private System.Windows.Forms.DataGridViewTextBoxColumn colid;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnNo;
    }
}
