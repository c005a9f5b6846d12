using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The window that Form1 opens from its hidden support menu item; its content is not in the
    /// sources, so it is a plain empty form.
    /// </summary>
    public class frmVideo : Form
    {
    }
}
