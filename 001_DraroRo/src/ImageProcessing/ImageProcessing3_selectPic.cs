/*
 * Picture-selection window of ImageProcessing3_combi. The combined-package editor creates it with
 * the same products, folder and flags it gets itself, keeps it in a field and neither shows it nor
 * reads anything from it, so the window holds no more than its layout.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DraroRo;

namespace ImageProcessing
{
    public partial class ImageProcessing3_selectPic : Form
    {
        public ImageProcessing3_selectPic(List<StepTranferEntity> pEntityList, string pdic_path, bool pMain, bool pbCheckMain)
        {
            InitializeComponent();
        }
    }
}
