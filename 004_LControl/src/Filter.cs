using System.Drawing;
using System.Windows.Forms;

namespace LControl
{
	/// <summary>
	/// The filter options dialog of the toolbar: whether the filter text is a wildcard, a regular expression or an
	/// exact name, and whether it applies to files only.
	/// </summary>
	public class Filter : Form
	{
		private CheckBox cbPattern;
		private ComboBox cbKind;
		private CheckBox cbFileOnly;

		public Filter(CmpType type, bool fileOnly)
		{
			Text = LControl_Language.strFO_Cap;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(280, 140);

			cbPattern = new CheckBox { Name = "cbPattern", Text = LControl_Language.strFO_CB1, Location = new Point(12, 12), AutoSize = true, Checked = type != CmpType.None };
			cbKind = new ComboBox { Name = "cbKind", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(30, 40), Width = 200 };
			cbKind.Items.AddRange(new object[] { LControl_Language.strFO_CBI1, LControl_Language.strFO_CBI2 });
			cbKind.SelectedIndex = type == CmpType.RegularExp ? 1 : 0;
			cbKind.Enabled = cbPattern.Checked;
			cbPattern.CheckedChanged += delegate { cbKind.Enabled = cbPattern.Checked; };
			cbFileOnly = new CheckBox { Name = "cbFileOnly", Text = LControl_Language.strFO_CB2, Location = new Point(12, 72), AutoSize = true, Checked = fileOnly };

			Button btnOK = new Button { Text = LControl_Language.strConfirm, DialogResult = DialogResult.OK, Location = new Point(112, 104) };
			Button btnCancel = new Button { Text = LControl_Language.strCancel, DialogResult = DialogResult.Cancel, Location = new Point(196, 104) };
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { cbPattern, cbKind, cbFileOnly, btnOK, btnCancel });
		}

		/// <summary>
		/// Shows the dialog; OK writes the chosen options back, Cancel leaves them as they were.
		/// </summary>
		public void GetFilterOption(IWin32Window owner, ref CmpType type, ref bool fileOnly)
		{
			if (ShowDialog(owner) == DialogResult.OK)
			{
				if (!cbPattern.Checked)
				{
					type = CmpType.None;
				}
				else if (cbKind.SelectedIndex == 1)
				{
					type = CmpType.RegularExp;
				}
				else
				{
					type = CmpType.Wildcard;
				}
				fileOnly = cbFileOnly.Checked;
			}
			Dispose();
		}
	}
}
