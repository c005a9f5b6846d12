// Stand-in for SkinProgressIndicator of the CCWin skin library (not served anywhere): the small
// busy indicator that Form1 shows while clips are merged. It takes a transparent BackColor, draws
// an arc of Percentage (0 to 100) of a circle and, with AutoStart, turns it while it is visible.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CCWin.SkinControl
{
    public class SkinProgressIndicator : Control
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private float percentage;
        private int angle;

        public SkinProgressIndicator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            timer.Tick += delegate { angle = (angle + 30) % 360; Invalidate(); };
        }

        public bool AutoStart { get; set; }

        public float Percentage
        {
            get { return percentage; }
            set { percentage = value; Invalidate(); }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            timer.Enabled = AutoStart && Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(ForeColor, 3))
            {
                e.Graphics.DrawArc(pen, 2, 2, Width - 5, Height - 5, angle, Percentage * 3.6f);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
