namespace ImageProcessing
{
    public partial class ImageProcessing3_selectPic
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ImageProcessing3_selectPic
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Font = DraroRo.HelperGlobal.global_dialogFont;
            this.Name = "ImageProcessing3_selectPic";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择图片";
            this.ResumeLayout(false);
        }
    }
}
