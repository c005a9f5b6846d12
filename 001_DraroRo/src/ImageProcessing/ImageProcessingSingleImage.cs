/*
 * Single-picture window of ImageProcessing3_combi. The combined-package editor creates one in a
 * field initializer and never uses it, so the window holds no more than its layout: one picture box
 * filling it.
 */
using System.Windows.Forms;

namespace ImageProcessing
{
    public partial class ImageProcessingSingleImage : Form
    {
        public ImageProcessingSingleImage()
        {
            InitializeComponent();
        }
    }
}
