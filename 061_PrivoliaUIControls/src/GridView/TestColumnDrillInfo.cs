/*
 * Sample drill handler: clicking shows an empty modal form, disposes it once closed, then sets the
 * grid's current cell value to the string "12".
 */
using System.Windows.Forms;


namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for TestColumnDrillInfo.
	/// </summary>
	public class TestColumnDrillInfo : ColumnDrillInfo
	{
		public TestColumnDrillInfo(SimplyGridView parentGrid)
			:base(parentGrid)
		{
		}

		public override void DrillClicked()
		{
			Form	dialog	= new Form();

			try
			{
				dialog.ShowDialog();
			}
			finally
			{
				dialog.Dispose();
			}

			ParentGrid.CurrentCell.Value		= "12";
			
			return;
		}
	}
}
