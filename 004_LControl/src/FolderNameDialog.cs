using System.Drawing;
using System.Windows.Forms;

namespace LControl
{
	/// <summary>
	/// Asks for the name of a new folder.
	/// </summary>
	public class FolderNameDialog : Form
	{
		private TextBox tbName;

		public FolderNameDialog()
		{
			Text = LControl_Language.strNF_Cap;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(280, 100);

			Label lab1 = new Label { Text = LControl_Language.strNF_lab1, Location = new Point(12, 12), AutoSize = true };
			tbName = new TextBox { Name = "tbName", Location = new Point(12, 34), Width = 256 };
			Button btnOK = new Button { Text = LControl_Language.strConfirm, DialogResult = DialogResult.OK, Location = new Point(112, 66) };
			Button btnCancel = new Button { Text = LControl_Language.strCancel, DialogResult = DialogResult.Cancel, Location = new Point(196, 66) };
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { lab1, tbName, btnOK, btnCancel });
		}

		public string FolderName
		{
			get { return tbName.Text; }
		}
	}
}
