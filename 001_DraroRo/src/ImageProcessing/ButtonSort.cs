/*
 * Compares controls by TabIndex so that a sorted list of controls runs in ascending tab order.
 */
using System.Windows.Forms;

namespace ImageProcessing
{
    public class ButtonSort : System.Collections.Generic.IComparer<Control>
    {
        #region IComparer<Control> 成员

        public int Compare(Control x, Control y)
        {
            // For example, comparing TabIndex 2 with 5 returns -1, which places the control with
            // TabIndex 2 first.
            if (x.TabIndex > y.TabIndex)
                return 1;
            if (x.TabIndex == y.TabIndex)
                return 0;
            return -1;

        }

        #endregion
    }
}
