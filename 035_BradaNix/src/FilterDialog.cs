using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BradaNix
{
	/// <summary>
	/// Lets the user tick the categories, releases, products and operating systems to show. On OK
	/// the include lists hold the ticked values; an empty list means no restriction.
	/// </summary>
	public class FilterDialog : Form
	{
		public IList<string> includeCategories = new List<string>();
		public IList<string> includeReleases = new List<string>();
		public IList<string> includeProducts = new List<string>();
		public IList<string> includeOperatingSystems = new List<string>();

		readonly CheckedListBox categories = new CheckedListBox();
		readonly CheckedListBox releases = new CheckedListBox();
		readonly CheckedListBox products = new CheckedListBox();
		readonly CheckedListBox operatingSystems = new CheckedListBox();

		public FilterDialog()
		{
			Text = "Specify Filter";
			ClientSize = new Size(664, 260);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;

			string[] titles = { "Categories", "Releases", "Products", "Operating Systems" };
			CheckedListBox[] lists = { categories, releases, products, operatingSystems };
			for (int i = 0; i < lists.Length; i++)
			{
				Controls.Add(new Label { Text = titles[i], Location = new Point(12 + i * 162, 8), AutoSize = true });
				lists[i].CheckOnClick = true;
				lists[i].Location = new Point(12 + i * 162, 28);
				lists[i].Size = new Size(154, 184);
				Controls.Add(lists[i]);
			}

			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(488, 224), Width = 80 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(576, 224), Width = 80 };
			ok.Click += delegate
			{
				includeCategories = categories.CheckedItems.Cast<string>().ToList();
				includeReleases = releases.CheckedItems.Cast<string>().ToList();
				includeProducts = products.CheckedItems.Cast<string>().ToList();
				includeOperatingSystems = operatingSystems.CheckedItems.Cast<string>().ToList();
			};
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void SetCategories(IEnumerable<string> values) { Fill(categories, values); }
		public void SetReleases(IEnumerable<string> values) { Fill(releases, values); }
		public void SetProducts(IEnumerable<string> values) { Fill(products, values); }
		public void SetOperatingSystems(IEnumerable<string> values) { Fill(operatingSystems, values); }

		static void Fill(CheckedListBox list, IEnumerable<string> values)
		{
			list.Items.Clear();
			foreach (string value in values)
				list.Items.Add(value);
		}
	}
}
