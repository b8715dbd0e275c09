/*
 * Drill button for date cells that opens a calendar on the grid's current cell. DrillClicked
 * starts editing, copies the cell's value into the SimplyBaseDate given at construction and shows
 * the calendar over the editing control. Calendar_DateSelected then writes the picked date to the
 * cell, refreshes the editing control and ends the edit.
 */
using System;
using System.Windows.Forms;

using Privolia.UI.Controls.Data;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for DrillColumn.
	/// </summary>
	public class DateDrillInfo : ColumnDrillInfo
	{
        private SimplyBaseDate m_dateSelection = null;

        public DateDrillInfo(SimplyGridView parentGrid, SimplyBaseDate dateSelection)
            : base(parentGrid, Sage50UIControlSupport.GetBitmapByFileName("DatePick"))
		{
			m_dateSelection = dateSelection;
		}

		public override void DrillClicked()
		{
			base.DrillClicked();

            ParentGrid.BeginEdit(false);

            // BeginEdit can leave the grid without an editing control, for example on a read-only
            // cell, and then no calendar opens.
            if (ParentGrid.EditingControl != null)
            {
                Nullable<DateTime> value = (Nullable<DateTime>)ParentGrid.CurrentCell.Value;
                m_dateSelection.Date = value;

                DatePicker selDate = new DatePicker();
                selDate.ShowCalendar(ParentGrid.EditingControl, new DateRangeEventHandler(Calendar_DateSelected), m_dateSelection);
            }
        }

        protected virtual void Calendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            ParentGrid.CurrentCell.Value = ((MonthCalendar)sender).SelectionStart;

			int	colNum		= ParentGrid.CurrentCell.ColumnIndex;
			int	rowNum		= ParentGrid.CurrentCell.RowIndex;

			ParentGrid.Rows[rowNum].Cells[0].Selected	=true;		// First cell
			ParentGrid.Rows[rowNum].Cells[colNum].Selected = true;	// Current cell in edit

			if (ParentGrid.EditingControl != null)
			{
				// The editing control's text is replaced with the new formatted value so that the
				// EndEdit below commits the picked date rather than the text that was in the box
				// before.
				ParentGrid.EditingControl.Text	= ParentGrid.CurrentCell.FormattedValue.ToString();
				ParentGrid.EditingControl.Update();
				ParentGrid.EditingControl.Focus();
			}

			ParentGrid.EndEdit(DataGridViewDataErrorContexts.Formatting | 
			                    DataGridViewDataErrorContexts.Display | 
			                    DataGridViewDataErrorContexts.Commit);
		}
	}
}
