using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The registration dialog. No valid key is known, so it accepts none: every key entered is
    /// refused and the program stays unregistered.
    /// </summary>
    public class frmReg : Form
    {
        private TextBox KeyBox = new TextBox();
        private Button OkButton = new Button();

        public frmReg()
        {
            Text = Form1.Labels[34];
            ClientSize = new Size(320, 70);
            KeyBox.SetBounds(10, 10, 300, 22);
            OkButton.SetBounds(235, 38, 75, 25);
            OkButton.Text = "OK";
            OkButton.Click += new EventHandler(RefuseKey);
            Controls.Add(KeyBox);
            Controls.Add(OkButton);
        }

        private void RefuseKey(object sender, EventArgs e)
        {
            MessageBox.Show(this, "The key is not valid.", Text);
            KeyBox.Clear();
        }
    }
}
