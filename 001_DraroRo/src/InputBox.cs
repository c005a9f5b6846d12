/*
 * Shows a modal dialog with a caption label, a text box pre-filled from Value, and OK/Cancel
 * buttons. The controls are built only inside ShowDialog, so Text, Multiline and Value must be set
 * before calling it. OK copies the box's contents into Value and Lines, while Cancel leaves both
 * unchanged.
 */
using System.Drawing;
using System.Windows.Forms;

class InputBox : Form
{
    /// <summary>
    /// Text overrides Form.Text and only stores into this field, so the caption is shown on the
    /// label inside the dialog rather than in the title bar.
    /// </summary>
    private string text = "输入：";
    public override string Text
    {
        get { return text; }
        set { text = value; }
    }
    private bool multiline;
    public bool Multiline
    {
        get { return multiline; }
        set { multiline = value; }
    }
    private string value;
    public string Value
    {
        get { return value; }
        set { this.value = value; }
    }
    private string[] lines;
    public string[] Lines
    {
        // Stays null until OK has been clicked at least once.
        get { return lines; }
    }
    /// <summary>
    /// Declared with new, so calling ShowDialog through a Form-typed reference skips this setup.
    /// </summary>
    public new DialogResult ShowDialog()
    {
        this.Font = new Font("微软雅黑", 12F, GraphicsUnit.Pixel);
        this.Width = 600;
        // The taller height leaves room for the 200-pixel multi-line box placed at Top 90.
        this.Height = multiline ? 350 : 180;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Controls.Clear();
        this.Controls.Add(new Label { Text = text, Top = 20, Left = 20, Width = 540 });
        var textbox = new TextBox { Top = 90, Left = 20, Width = 540, Text = value ,TabIndex=1};
        if (multiline)
        {
            textbox.Multiline = true;
            textbox.Height = 200;
        }
        this.Controls.Add(textbox);
        var checkbox = new Button { Text = "确定",TabIndex=2 };
        var cancelbox = new Button { Text = "取消" ,TabIndex=3};

        // With RightToLeft flow, the first button added (cancel) sits at the right edge and OK
        // lands to its left.
        var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 0, 20, 0) };
        panel.Controls.Add(cancelbox);
        panel.Controls.Add(checkbox);
        checkbox.Click += (b, c) => { value = textbox.Text; lines = textbox.Lines; this.DialogResult = DialogResult.OK; this.Close(); };
        cancelbox.Click += (b, c) => { this.DialogResult = DialogResult.Cancel; this.Close(); };

        this.Controls.Add(panel);
        // Enter and Esc run these buttons' Click handlers, so the same copy-and-close logic
        // applies.
        this.AcceptButton = checkbox;
        this.CancelButton = cancelbox;
        return base.ShowDialog();
    }
}
