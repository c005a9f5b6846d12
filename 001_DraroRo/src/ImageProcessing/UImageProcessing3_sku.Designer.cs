namespace ImageProcessing
{
    public partial class UImageProcessing3_sku
    {
        private void InitializeComponent()
        {
            this.dv_Sku = new System.Windows.Forms.DataGridView();
            this.itemid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.skuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dv_Sku)).BeginInit();
            this.SuspendLayout();
            // 
            // dv_Sku
            // 
            this.dv_Sku.AllowUserToAddRows = false;
            this.dv_Sku.AllowUserToDeleteRows = false;
            this.dv_Sku.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.itemid,
            this.skuName});
            this.dv_Sku.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dv_Sku.Name = "dv_Sku";
            this.dv_Sku.ReadOnly = true;
            this.dv_Sku.RowHeadersVisible = false;
            this.dv_Sku.TabIndex = 0;
            // 
            // itemid
            // 
            this.itemid.HeaderText = "产品ID";
            this.itemid.Name = "itemid";
            this.itemid.Width = 120;
            // 
            // skuName
            // 
            this.skuName.HeaderText = "SKU名称";
            this.skuName.Name = "skuName";
            this.skuName.Width = 300;
            // 
            // UImageProcessing3_sku
            // 
            this.Controls.Add(this.dv_Sku);
            this.Font = DraroRo.HelperGlobal.global_dialogFont;
            this.Name = "UImageProcessing3_sku";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dv_Sku)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dv_Sku;
        private System.Windows.Forms.DataGridViewTextBoxColumn itemid;
        private System.Windows.Forms.DataGridViewTextBoxColumn skuName;
    }
}
