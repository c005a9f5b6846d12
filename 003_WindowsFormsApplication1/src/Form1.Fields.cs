using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1
    {
        // The designer code and the language handlers name these controls differently from their
        // declarations in Form1.cs; each pair is one control.
        private ToolStripMenuItem 单个转换 { get { return englishLanguageMenuItem; } set { englishLanguageMenuItem = value; } }
        private ToolStripMenuItem languageOneMenuItem { get { return englishLanguageMenuItem; } }
        private ToolStripMenuItem languageSixMenuItem { get { return italianMenuItem; } set { italianMenuItem = value; } }
        private ToolStripMenuItem languageSixteenMenuItem { get { return danishMenuItem; } set { danishMenuItem = value; } }
        private Label Lbl_Tip { get { return OutputFolderLabel; } set { OutputFolderLabel = value; } }
        private System.ComponentModel.IContainer NivheAGOcL { get { return components; } }
    }
}
