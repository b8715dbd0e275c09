using System.Drawing;
using System.Windows.Forms;

namespace BradaNix
{
	/// <summary>
	/// Licence agreement shown when the tool opens: Accept gives OK, Decline (or closing) Cancel.
	/// The agreement text of the first commit is not in the repository.
	/// </summary>
	public class EulaDialog : Form
	{
		public EulaDialog()
		{
			var text = new Label
			{
				Dock = DockStyle.Fill,
				Padding = new Padding(12),
				Text = "This diagnostic tool is provided under the licence agreement of the product it diagnoses.\n\n" +
					"Click Accept to agree to it and continue, or Decline to close the tool."
			};
			var accept = new Button { Text = "Accept", DialogResult = DialogResult.OK, Location = new Point(196, 8), Width = 80 };
			var decline = new Button { Text = "Decline", DialogResult = DialogResult.Cancel, Location = new Point(284, 8), Width = 80 };
			var buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
			buttons.Controls.Add(accept);
			buttons.Controls.Add(decline);

			Text = "Licence Agreement";
			ClientSize = new Size(376, 160);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = accept;
			CancelButton = decline;
			Controls.Add(text);
			Controls.Add(buttons);
		}
	}
}
