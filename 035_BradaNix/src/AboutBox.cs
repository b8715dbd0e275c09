using System.Drawing;
using System.Windows.Forms;

namespace BradaNix
{
	/// <summary>
	/// About box. Its texts start as format templates that MainWindow fills in: MainVersion and
	/// TestsLibraryVersion take {0} product name and {1} file version, CopyrightText takes {0} the
	/// copyright.
	/// </summary>
	public class AboutBox : Form
	{
		readonly Label mainVersion = new Label { Text = "{0} Version {1}", AutoSize = true, Location = new Point(12, 12) };
		readonly Label testsLibraryVersion = new Label { Text = "Tests: {0} Version {1}", AutoSize = true, Location = new Point(12, 36) };
		readonly Label copyrightText = new Label { Text = "{0}", AutoSize = true, Location = new Point(12, 60) };

		public AboutBox()
		{
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(272, 92), Width = 80 };
			Text = "About";
			ClientSize = new Size(364, 124);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = ok;
			CancelButton = ok;
			Controls.AddRange(new Control[] { mainVersion, testsLibraryVersion, copyrightText, ok });
		}

		public string MainVersion { get { return mainVersion.Text; } set { mainVersion.Text = value; } }
		public string TestsLibraryVersion { get { return testsLibraryVersion.Text; } set { testsLibraryVersion.Text = value; } }
		public string CopyrightText { get { return copyrightText.Text; } set { copyrightText.Text = value; } }
	}
}
