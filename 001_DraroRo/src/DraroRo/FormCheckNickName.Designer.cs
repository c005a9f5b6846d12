namespace DraroRo
{
    public partial class FormCheckNickName
    {
        private void InitializeComponent()
        {
            this.listBoxNick = new System.Windows.Forms.ListBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxNick
            // 
            this.listBoxNick.Location = new System.Drawing.Point(12, 12);
            this.listBoxNick.Name = "listBoxNick";
            this.listBoxNick.Size = new System.Drawing.Size(300, 300);
            this.listBoxNick.TabIndex = 0;
            this.listBoxNick.DoubleClick += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(112, 322);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(100, 28);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "选择";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // FormCheckNickName
            // 
            this.AcceptButton = this.btnSelect;
            this.ClientSize = new System.Drawing.Size(324, 362);
            this.Controls.Add(this.listBoxNick);
            this.Controls.Add(this.btnSelect);
            this.Font = HelperGlobal.global_dialogFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCheckNickName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择店铺";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listBoxNick;
        private System.Windows.Forms.Button btnSelect;
    }
}
