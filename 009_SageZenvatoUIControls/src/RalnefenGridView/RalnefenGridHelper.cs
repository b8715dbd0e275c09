using Sage.Zenvato.InterOp.Managed;
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
	/// <summary>
	/// Input Struct for generic row and column data
	/// </summary>
	public struct RowColumn
	{
		/// <value>Row</value>
		public int Row;
		/// <value>Column</value>
		public int Column;
		/// <summary>
		/// constructor
		/// </summary>
		public RowColumn(int row, int column)
		{
			Row = row;
			Column = column;
		}

	}//end class

	/// <summary>
	/// Class for generic RALNEFENGridview methods and constants
	/// </summary>
	public class RalnefenGridHelper
	{
		/// <summary>
		/// Standard Win32 list-box and mouse message identifiers.
		/// </summary>
		internal const int LB_SETCURSEL = 0x0186;
		internal const int LB_GETCOUNT = 0x018B;
		internal const int WM_LBUTTONDOWN = 0x0201;
		internal const int WM_LBUTTONDBLCLK = 0x0203;
		internal const int WM_GETOBJECT = 0x3D;

		internal static Rectangle AdjustControlLocation(DataGridView DataGridView, Size ctrlSize, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool isFirstDisplayedColumn, bool isFirstDisplayedRow, out bool bCtrlMoved)
		{
			// X is adjusted first; the Y step only adds top padding to that result.
			Rectangle adjustedXRect = AdjustControlLocationX(DataGridView, ctrlSize, cellClip, cellStyle, isFirstDisplayedColumn, isFirstDisplayedRow, out bCtrlMoved);
			return AdjustControlLocationY(DataGridView, ctrlSize, adjustedXRect, cellStyle, isFirstDisplayedColumn, isFirstDisplayedRow);
		}//eof method
		internal static Rectangle AdjustControlLocationX(DataGridView DataGridView, Size ctrlSize, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool isFirstDisplayedColumn, bool isFirstDisplayedRow, out bool bCtrlMoved)
		{
			bCtrlMoved = false;

			// Calculate reduced display area
			int maxX = DataGridView.DisplayRectangle.X + DataGridView.DisplayRectangle.Width;
			// The left limit is 0, or the row header width when row headers are visible, so the
			// control never covers them.
			int minX = 0;
			if (DataGridView.RowHeadersVisible)
				minX += DataGridView.RowHeadersWidth;

			Rectangle ret = new Rectangle(cellClip.Location, cellClip.Size);
			ret.X = ret.X + cellStyle.Padding.Left;
			ret.Width = ctrlSize.Width;

			// If the control juts past the right edge it is moved left, e.g. X 380 plus width 50
			// against maxX 400 moves it to X 350.
			int outAreaDiff = ret.Width + ret.X - maxX;
			if (outAreaDiff > 0)
			{
				ret.X = ret.X - outAreaDiff; //move ctrl so that it is fully visible
				bCtrlMoved = true;
			}//end if missing space right
			// The left check runs after the right one, so when the control is wider than the space
			// it keeps its left edge at minX.
			int missingSpaceLeft = minX - ret.X;
			if (missingSpaceLeft > 0)
			{
				ret.X = ret.X + missingSpaceLeft; //move ctrl so that it is fully visible
				bCtrlMoved = true;
			}//end if missing space left

			// After both moves a control still too wide is cut at the right edge; the cut does not
			// set bCtrlMoved.
			outAreaDiff = ret.Width + ret.X - maxX;
			if (outAreaDiff > 0)
				ret.Width = ret.Width - outAreaDiff; //shorten ctrl so that it is fully visible

			return ret;
		}//eof method
		internal static Rectangle AdjustControlLocationY(DataGridView DataGridView, Size ctrlSize, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
		{
			// The height is left as the clip height, and bottom padding is not taken off.
			Rectangle ret = new Rectangle(cellClip.Location, cellClip.Size);
			ret.Y = ret.Y + cellStyle.Padding.Top;
			return ret;
		}//eof method

		/// <summary>
		/// Takes a <code>DataGridViewCell</code> and returns a gridview conformant return value
		/// </summary>
		public static DataGridViewCell SetVariableColumnCellTypeDefaultState(DataGridViewCell cell)
		{
			//Do necessary checks on dcell types:
			if (cell is RalnefenGridCheckboxCell)
			{
				// A throwaway column supplies the default style, so a lone cell looks like one
				// built by that column type.
				RalnefenGridCheckboxColumn dummy = new RalnefenGridCheckboxColumn();
				cell.Style = dummy.DefaultCellStyle;
			}
			else if (cell is RalnefenGridTextboxCell)
			{
				RalnefenGridTextboxColumn dummy = new RalnefenGridTextboxColumn();
				cell.Style = dummy.DefaultCellStyle;
				((RalnefenGridTextboxCell)cell).NumericOnly = dummy.NumericOnly;
			}
			return cell;
		}//eof method


		/// <summary>
		/// Returns a stringbuilder representation of the current row with tab delimiters.  Great for clip board operations.
		/// </summary>
		public static string BuildTabDelimitedStringFromRow(DataGridView grid, int rowidx)
		{

			// Invalid or empty input returns a marker string instead of throwing; callers have to
			// check for it.
			if (rowidx == -1 || grid.RowCount == 0 || grid.ColumnCount == 0 || grid.RowCount <= rowidx)
				return "!!!No row data!!!"; //nothing to do

			//otherwise
			StringBuilder sb = new StringBuilder();
			DataGridViewRow dr = grid.Rows[rowidx];
			// Only visible columns, in display order, are walked, so hidden columns are left out
			// of the text.
			for (DataGridViewColumn l_col = grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
				l_col != null; l_col = grid.Columns.GetNextColumn(l_col, DataGridViewElementStates.Visible, DataGridViewElementStates.None))
			{
				// Each value, null included, ends with a tab, so the result always has a trailing
				// tab.
				if (dr.Cells[l_col.Index].Value != null)
					sb.AppendFormat("{0}\t", dr.Cells[l_col.Index].Value.ToString());
				else
					sb.AppendFormat("\t");

			}

			return sb.ToString();

		}
		public enum SilkTestRegisteredMessages : int
		{
			QAP_GETITEMTEXT = 0, //Temporary place holder

		}

		internal static uint GetSilkMessageValue(SilkTestRegisteredMessages regMsg)
		{
			switch (regMsg)
			{
				case SilkTestRegisteredMessages.QAP_GETITEMTEXT:
					return GeneralInterop.GetQAP_GETITEMTEXTMessageValue();
				default:
					// Unknown messages give 0.
					return 0;
			}
		}
		internal static void CallSilk(string text)
		{
			GeneralInterop.SendMessageToSilk(text);
		}//end method
	}//eof class RalnefenGridHelper
}
