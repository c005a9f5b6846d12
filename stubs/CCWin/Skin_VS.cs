// Stand-in for Skin_VS of the CCWin skin library (not served anywhere): the skinned form that
// Form1 derives from. It keeps the caption colours, caption font, corner style and title colour
// that Form1 sets; the skin's own drawing of caption and corners is not rebuilt, so the window
// keeps the ordinary frame.
using System.Drawing;
using System.Windows.Forms;

namespace CCWin
{
    public class Skin_VS : Form
    {
        public Color CaptionBackColorTop { get; set; }

        public Color CaptionBackColorBottom { get; set; }

        public Font CaptionFont { get; set; }

        public SkinClass.RoundStyle RoundStyle { get; set; }

        public Color TitleColor { get; set; }
    }
}
