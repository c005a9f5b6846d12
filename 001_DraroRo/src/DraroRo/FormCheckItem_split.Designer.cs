namespace DraroRo
{
    public partial class FormCheckItem_split
    {
        private void InitializeComponent()
        {
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.labInfo = new System.Windows.Forms.Label();
            this.listBoxTitles = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(12, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.ReadOnly = true;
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
            // listBoxTitles
            // 
            this.listBoxTitles.Location = new System.Drawing.Point(12, 65);
            this.listBoxTitles.Name = "listBoxTitles";
            this.listBoxTitles.Size = new System.Drawing.Size(660, 300);
            this.listBoxTitles.TabIndex = 1;
            this.listBoxTitles.DoubleClick += new System.EventHandler(this.listBoxTitles_DoubleClick);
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
            this.btnNo.Text = "放弃该产品！";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // FormCheckItem_split
            // 
            this.ClientSize = new System.Drawing.Size(684, 415);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.listBoxTitles);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnNo);
            this.Font = HelperGlobal.global_dialogFont;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCheckItem_split";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "组建标题";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.ListBox listBoxTitles;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnNo;
    }
}
