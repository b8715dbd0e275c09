using System;
using System.Runtime.InteropServices;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;
using Sage.Zenvato.Common;


namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
   [System.ComponentModel.DesignTimeVisible(true)]
   public partial class RalnefenGrid : BaseRalnefenGrid
   {
	  /// <summary>
	  /// Event can be attached to fire after grids validation pass.
	  /// </summary>
	  public EventHandler PreTabEvent;
	  /// <summary>
	  /// Event can be attached to fire after validation pass in ClickDataGridViewTextBox.
	  /// </summary>
	  public EventHandler PostTabEvent;

	  protected RalnefenGridPrint mPrtDoc = null;
	  private Graphics mGridGraphics;
	  protected bool mAutofillColumns = false;
	  protected bool mPaintBackgroundGridLines = false;
	  protected bool mReadOnlyCellsGetFocus = false;
	  protected bool mReadOnlyCellsBackgroundAppearsDisabled = true;
	  protected bool mBackgroundGridLinesNeverAppearDisabled = false;

	  // track last position.  
	  private int m_lastColumn = -1;
	  private int m_lastRow = -1;

	  public enum NavigationDirection
	  {
		 /// <summary>
		 /// Move to the next cell in the current row. 
		 /// If the current cell is the last cell in the current row, 
		 /// move to the first cell of the next row. 
		 /// </summary>
		 Forward,

		 /// <summary>
		 /// Move to the previous cell in the current row. 
		 /// If the current cell is the first cell in the current row, 
		 /// move to the last cell in the previous row. 
		 /// </summary>
		 Backward,

		 /// <summary>
		 /// Moves to the corresponding cell in the previous row.
		 /// </summary>
		 Up,

		 /// <summary>
		 /// Moves to the corresponding cell in the next row.
		 /// </summary>
		 Down
	  }

		/// <summary>
		/// Constructor
		/// </summary>
		public RalnefenGrid()
		{
		}

		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
		}

		protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			CallCellsForCellValidating(ref e);
			if (!e.Cancel)
			{
				base.OnCellValidating(e);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			/// Since by default when the grid becomes visible it assigns the CurrentCell to the first cell on the grid, 
			/// create logic to really reassign CurrentCell to appropriate cell.  (ie. Not to read only)
			if (CurrentCell != null && CurrentCell.ReadOnly && !ReadOnlyCellsGetFocus)
			{
				CurrentCell = GetNextEditableCell(CurrentCell, NavigationDirection.Forward);
			}
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			// Change the default disabled color from 172,172,172 to 225,225,225.
			if ((e.RowIndex >= 0 && e.ColumnIndex >= 0) && (this[e.ColumnIndex, e.RowIndex].ReadOnly) && ReadOnlyCellsBackgroundAppearsDisabled)
			{
					e.CellStyle.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
			}

			base.OnCellPainting(e);
		}

		protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
		{
			base.OnDataError(displayErrorDialogIfNoHandler, e);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
		}

		protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
		{
			base.PaintBackground(graphics, clipBounds, gridBounds);

			PaintBackgroundGridLines(graphics, clipBounds, gridBounds);
		}

		protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
		{
			if (AutofillColumns)
				AutoFillColumn(e.Column);

		  base.OnColumnAdded(e);
		}

		protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
		{
			if (e.RowIndex > -1)
			{
				for (int i = 0; i < e.RowCount; i++)
				{
					DataGridViewRowsAddedEventArgs rowArgs = new DataGridViewRowsAddedEventArgs(e.RowIndex + i, 1);
					AdjustRowCellType(rowArgs);
					AdjustMinimumRowHeight(rowArgs);
				}
			}

			base.OnRowsAdded(e);
		}

		protected override void OnCellEnter(DataGridViewCellEventArgs e)
		{
			base.OnCellEnter(e);
		}

		/// <summary>
		/// Redirects any attempt to land on a read-only cell, by keyboard, mouse or code, unless
		/// ReadOnlyCellsGetFocus is set. Nothing is redirected until a first position has been
		/// recorded, so the very first cell set is always accepted.
		/// </summary>
		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, 
		  bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			try
			{
				if (columnIndex >= 0 && rowIndex >= 0 && base[columnIndex, rowIndex].ReadOnly && 
				  ReadOnlyCellsGetFocus == false && m_lastColumn != -1 && m_lastRow != -1)
				{
					// Same column and a higher row means a downward move, so the search continues
					// down that column for the next editable cell. If none is found, the read-only
					// target row is kept.
					if (columnIndex == m_lastColumn && rowIndex > m_lastRow)
					{
						DataGridViewCell tempCell = 
						  GetNextEditableCell(base[columnIndex, rowIndex], RalnefenGrid.NavigationDirection.Down);

						rowIndex = tempCell != null ? tempCell.RowIndex : rowIndex;
					}
					else if (columnIndex == m_lastColumn && rowIndex < m_lastRow)
					{
						DataGridViewCell tempCell = 
						  GetNextEditableCell(base[columnIndex, rowIndex], RalnefenGrid.NavigationDirection.Up);

						rowIndex = tempCell != null ? tempCell.RowIndex : rowIndex;
					}
					else
					{
						// Any other jump onto a read-only cell, such as a sideways move or a
						// click, is refused by staying on the last recorded position.
						columnIndex	= m_lastColumn;
						rowIndex	= m_lastRow;
					}
				}
			}
			catch(ArgumentOutOfRangeException)
			{
			}
			// The position is recorded before the base call, so it is kept even if the base call
			// later refuses the move or validation cancels it.
			m_lastColumn = columnIndex;
			m_lastRow = rowIndex;

			// Runs before the base call so a column or cell handler can swap in a replacement cell
			// before the grid enters it.
			HandleOnPreCellEnter(rowIndex, columnIndex);

			return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, 
			  validateCurrentCell, throughMouseClick);
		}

		protected override void OnCurrentCellDirtyStateChanged(EventArgs e)
		{
			if (IsCurrentCellDirty)
			{
				base.OnCurrentCellDirtyStateChanged(e);

				Point tempPoint = CurrentCellAddress;

				CommitChangesImmediately(tempPoint);
			}
		}


		#region Window Message and ReadOnly Cell Keyboard Handling
		protected override void WndProc(ref Message m)
		{
			const int LB_SETCURSEL = 0x186;
			const int WM_LBUTTONDOWN = 0x201;
			const int WM_LBUTTONDBLCLK = 0x203;

			// This message is handled after the base handler runs. LParam minus one is used as a
			// row index, and the first editable cell of that row becomes current.
			if (m.Msg == LB_SETCURSEL)
			{
				base.WndProc(ref m);

				// No bounds check is made here. A zero LParam gives -1 and makes the Rows indexer
				// throw.
				int rowOfLastVisibleLine = m.LParam.ToInt32() - 1;
				foreach (DataGridViewCell cell in Rows[rowOfLastVisibleLine].Cells)
				{
					if (!cell.ReadOnly)
					{
						CurrentCell = cell;
						break;
					}

				}
				return;
			}
			else if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
			{
				// The low word of LParam is the client x coordinate and the high word is y. Both
				// are read as unsigned 16-bit values.
				int x = m.LParam.ToInt32() & 0xFFFF;
				int y = (int) (m.LParam.ToInt32() & 0xFFFF0000L) >> 16;

				DataGridView.HitTestInfo hit = this.HitTest(x, y);

				// A hit outside any cell, such as a header or empty space, gives a -1 index. The
				// indexer then throws, and the message falls through to the base handler.
				try
				{
					if (this[hit.ColumnIndex, hit.RowIndex].ReadOnly)
					{
						if (m.Msg == WM_LBUTTONDBLCLK)
							OnReadOnlyCellDoubleClicked(this, 
							  new DataGridViewCellEventArgs(hit.ColumnIndex, hit.RowIndex));
						else
							OnReadOnlyCellMouseDown(this, 
							  new DataGridViewCellEventArgs(hit.ColumnIndex, hit.RowIndex));

						// Swallowing the message stops the grid from selecting the read-only cell.
						// The ReadOnlyCell events have already been raised.
						if (!ReadOnlyCellsGetFocus)
							return;
					}
				}
				catch (ArgumentOutOfRangeException)
				{
			
				}
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Keyboard navigation for the grid. Tab, Shift+Tab and Enter move between editable cells
		/// and leave the grid at either end. Up and Down skip read-only cells. Left, Right, Home
		/// and End do nothing unless a cell is being edited.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			bool result = false;

			// Zenvato Grid supports Home/End keys, but not on edit controls.
			if (EditingControl == null)
			{
				// Returning true marks the key as handled, so the base grid never jumps to the
				// first or last cell.
				if ((keyData & Keys.KeyCode) == Keys.End || (keyData & Keys.KeyCode) == Keys.Home)
				{
					return true;
				}
			}

			if ((keyData & Keys.KeyCode) == Keys.Tab) 
			{
				if (StandardTab) 
				{
					result = base.ProcessCmdKey(ref msg, keyData);
				}
				else
				{
					bool bShiftedTab = ((keyData & Keys.Shift) == Keys.Shift);
					RalnefenGrid.NavigationDirection tab = bShiftedTab ? RalnefenGrid.NavigationDirection.Backward : 
					  RalnefenGrid.NavigationDirection.Forward;
					// A null result means no editable cell lies ahead in this direction, so focus
					// moves out of the grid to the next form control.
					DataGridViewCell tempCell = this.GetNextEditableCell(CurrentCell, tab);

					if (tempCell == null)
					{
						Form frm  = this.FindForm();
						if (frm != null)
						{
							Control ctlNext = null;
							// While a cell is being edited, a forward Tab looks for the next
							// control starting from the editing control instead of the grid.
							if (bShiftedTab || EditingControl == null)
							{
								ctlNext = frm.GetNextControl(this, !bShiftedTab);
							}
							else
							{
								ctlNext = frm.GetNextControl(EditingControl, !bShiftedTab);
							}
							// Controls with TabStop off are skipped, matching normal form tabbing.
							while (ctlNext != null && !ctlNext.TabStop)
								ctlNext = frm.GetNextControl(ctlNext, !bShiftedTab);

							if (ctlNext != null)
							{
								// Pre-tab runs before focus moves, so any new row still open can
								// be cancelled while CurrentRow is still valid.
								OnPreTab();
								ctlNext.Focus();
								OnPostTab();
								result = true;
							}
						}
					}
					else
					{
						try
						{
							CurrentCell = tempCell;
						}
						catch(InvalidOperationException)
						{
						}
						result = true;
					}
				}
			}
			else if ((keyData & Keys.KeyCode) == Keys.Return) 
			{
				// The effect of <enter> should be the same as that of <tab>, since this is not a 
				// multiline text box.
				result = this.ProcessCmdKey(ref msg, Keys.Tab);
			}
			else if ((keyData & Keys.KeyCode) == Keys.Left || (keyData & Keys.KeyCode) == Keys.Right)
			{
				// Override base behavior when not in edit mode.
				if (EditingControl == null)
				{
					return true;
				}

				result = base.ProcessCmdKey(ref msg, keyData);
			}
			else if ((keyData & Keys.KeyCode) == Keys.Up || (keyData & Keys.KeyCode) == Keys.Down)
			{
				// Override base behaviour when not in edit mode.
				if (EditingControl == null)
				{
					NavigationDirection tab = ((keyData & Keys.KeyCode) == Keys.Up) ? 
					  RalnefenGrid.NavigationDirection.Up : RalnefenGrid.NavigationDirection.Down;
					DataGridViewCell tempCell = this.GetNextEditableCell(CurrentCell, tab);

					if (tempCell == null)
					{
						// Returning false lets the key reach the form when there is no editable
						// cell above or below.
						return false;
					}
					else
					{
						CurrentCell = tempCell;
						result = true;
					}
				}
				else
				{
					result = base.ProcessCmdKey(ref msg, keyData);
				}
			}
			else 
			{
				result = base.ProcessCmdKey(ref msg, keyData);
			}

			return result;
		}


		/// <summary>
		/// Returns the next visible cell in the given direction that can take focus, or null if
		/// there is none. A read-only cell counts only when ReadOnlyCellsGetFocus is set. Forward
		/// and Backward wrap across row ends. Up and Down stay in the same column.
		/// </summary>
		public DataGridViewCell GetNextEditableCell(DataGridViewCell startCell, 
		  NavigationDirection direction) 
		{
			if (startCell == null)
				return null;

			int row = startCell.RowIndex;
			int col = startCell.ColumnIndex;

			if (direction == NavigationDirection.Forward)
			{
				// Example: in a 3-column grid, going Forward from (row 0, col 2) steps to col 3,
				// which equals ColumnCount. That wraps to row 1, col 0, and the scan continues
				// there.
				col += 1;
				while (row < this.RowCount)
				{
					while (col < this.ColumnCount && (!(Rows[row].Cells[col].Visible) || 
					  (Rows[row].Cells[col].ReadOnly && !ReadOnlyCellsGetFocus)))
						col++;

					if (col == this.ColumnCount)
					{
						row++;
						col = 0;
					}
					else
						break;
				}
			}
			else if (direction == NavigationDirection.Backward)
			{
				col -= 1;
				while (row >= 0)
				{
					while (col >= 0 && (!(Rows[row].Cells[col].Visible) || (Rows[row].Cells[col].ReadOnly && !ReadOnlyCellsGetFocus)))
						col--;

					if (col < 0)
					{
						row--;
						// After wrapping back one row, the scan resumes from the last column. If
						// the start is row 0, col 0, row becomes -1 and the method returns null.
						col = this.ColumnCount - 1;
					}
					else
						break;
				}
			}
			else if (direction == NavigationDirection.Up)
			{
				row -= 1;
				while (row >= 0 && (!(Rows[row].Cells[col].Visible) || (Rows[row].Cells[col].ReadOnly && !ReadOnlyCellsGetFocus)))
					row--;
			}
			else if (direction == NavigationDirection.Down)
			{
				row += 1;
				while (row < this.RowCount && (!(Rows[row].Cells[col].Visible) || (Rows[row].Cells[col].ReadOnly && !ReadOnlyCellsGetFocus)))
					row++;
			}

			// Any row or column that has run off the grid means the search found nothing.
			if (row < 0 || row >= this.RowCount || col < 0 || col >= this.ColumnCount)
				return null;
			else
				return Rows[row].Cells[col];
		}

		/// <summary>
		/// Before Tab leaves the grid, an uncommitted new row is cancelled on a data source that
		/// supports ICancelAddNew. This keeps a blank row from being added. PreTabEvent is raised
		/// after that.
		/// </summary>
		private void OnPreTab()
		{
		   if (AllowUserToAddRows)
		   {
			  if (CurrentRow != null)
			  {   
				 if (CurrentRow.IsNewRow == true)
				 {                              	
					ICancelAddNew curds = DataSource as ICancelAddNew;
					if (curds != null)
					   curds.CancelNew(CurrentRow.Index);
				 }
			  } 
		   }

		   EventHandler handler = PreTabEvent;
		   if (handler != null)
			  handler(CurrentCell, new EventArgs());
		}

		private void OnPostTab()
		{
			EventHandler handler = PostTabEvent;
			if (handler != null)
				handler(CurrentCell, new EventArgs());
		}
		#endregion
		#region Other Overrides

		protected override void OnRowUnshared(DataGridViewRowEventArgs e)
		{
			base.OnRowUnshared(e);
		}

		/// <summary>
		/// Fires on a mouse double click on a read only cell.
		/// </summary>
		public event DataGridViewCellEventHandler ReadOnlyCellDoubleClicked;

		/// <summary>
		/// Fires only in mouse down mode on a read only cell.
		/// </summary>
		public event DataGridViewCellEventHandler ReadOnlyCellMouseDown;

		protected virtual void OnReadOnlyCellDoubleClicked(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewCellEventHandler handler = ReadOnlyCellDoubleClicked;

			if (handler != null)
				handler(sender, e);
		}

		protected virtual void OnReadOnlyCellMouseDown(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewCellEventHandler handler = ReadOnlyCellMouseDown;

			if (handler != null)
				handler(sender, e);
		}

		/// <summary>
		/// When a new row is left, it is cancelled on an ICancelAddNew data source so an empty row
		/// is not sent on. The index check covers rows that were already removed before this runs.
		/// </summary>
		protected override void OnRowLeave(DataGridViewCellEventArgs e)
		{
			base.OnRowLeave(e);

			/// Enhanced error detection and cleanup.  Since this event is part of the 
			/// ErrorCheckingExecutor processing - we can now cleanup and not sent 
			/// phantom new rows downstream.
			if (AllowUserToAddRows)
			{
				if (e.RowIndex < this.Rows.Count)
				{
					if (Rows[e.RowIndex].IsNewRow == true)
					{
						ICancelAddNew curds = DataSource as ICancelAddNew;
						if (curds != null)
							curds.CancelNew(e.RowIndex);
					}
				}
			}
		}

		protected override void OnLeave(EventArgs e)
		{
		  base.OnLeave(e);
		}        

		/// <summary>
		/// The grid's own cells are disposed first, while the Rows collection is still in place.
		/// The base disposal comes after.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose the added cell objects in the rows before disposing the row.
				foreach (DataGridViewRow gridrow in this.Rows)
				{
					foreach (DataGridViewCell gridCell in gridrow.Cells)
					{
						gridCell.Dispose();
					}
				}
			}

			base.Dispose(disposing);
		}

		#endregion    
		#region PTEx1 Grid Printing Support

      /// <summary>
         /// The virtual method that is called to notify subscribers of our event that they can set the column heading print attributes.
         /// </summary>
         /// <param name="onprintcolumnheadersEventArgs">The struct, containing the encapsulated variables we need to pass out to subscribers.</param>
         protected virtual void OnPrintColumnHeadings(ref OnPrintColumnHeadersEventArgs eventargs)
         {
             PrintColumnHeadersEvent?.Invoke(eventargs);
         }

		/// <summary>
		/// Delegate for the column heading print notification.
		/// </summary>
         public delegate void OnPrintColumnHeadersEventHandler(OnPrintColumnHeadersEventArgs eventargs);

		/// <summary>
		/// The event that needs to be hooked for users to have column heading printing control.
		/// </summary>
		public event OnPrintColumnHeadersEventHandler PrintColumnHeadersEvent;

		/// <summary>
		/// Get/ Set the RalnefenGridPrint object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected RalnefenGridPrint PrintDoc
		{
			// Created lazily. InitializePrint replaces it with a new object on every print, so
			// page and range state never carries over from one job to the next.
			get
			{
				if (mPrtDoc == null) { mPrtDoc = new RalnefenGridPrint(); }
				return mPrtDoc;
			}

			set
			{
				mPrtDoc = value;
			}
		}

		/// <summary>
		/// Get/Sets the grid graphics class.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Graphics GridGraphics
		{
			get
			{
				// Created once on first use and kept only to read DpiX and DpiY for converting
				// pixels to print units. It is never disposed here.
				if (mGridGraphics == null) { mGridGraphics = this.CreateGraphics(); }
				return mGridGraphics;
			}
			set { mGridGraphics = value; }
		}

		/// <summary>
		/// Method used to do printing with the print dialog displayed first.
		/// </summary>
		/// <param name="title"></param>
		/// <param name="startRange"></param>
		/// <param name="endRange"></param>
		public void PrintDialog(string title, RowColumn startRange, RowColumn endRange)
		{
			InitializePrint();
			PrintDoc.DocumentName = title;
			PrintDoc.StartRange = startRange;
			PrintDoc.EndRange = endRange;

			using (System.Windows.Forms.PrintDialog prtDlg = new System.Windows.Forms.PrintDialog())
			{
				prtDlg.AllowPrintToFile = false;
				prtDlg.AllowSomePages = true;
				prtDlg.Document = PrintDoc;                //prtDoc contains PrintPage event

				if (prtDlg.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						PrintDoc.Print();
					}
					catch(Exception exc) 
					{
						ShowExceptionMessage(exc.Message);
					}
				} 
			}
		} 

		/// <summary>
		/// Method used to do printing without showing a print dialog first.
		/// </summary>
		/// <param name="title"></param>
		/// <param name="startRange"></param>
		/// <param name="endRange"></param>
		public void Print(string title, RowColumn startRange, RowColumn endRange)
		{
			InitializePrint();
			PrintDoc.DocumentName = title;
			PrintDoc.StartRange = startRange;
			PrintDoc.EndRange = endRange;

			try 
			{
				PrintDoc.Print();
			} 
			catch(System.ComponentModel.Win32Exception wex) 
			{
				String sError = "Windows Exception: " + wex.Message;
				ShowExceptionMessage(sError);
			} 
			catch(SystemException sex) 
			{
				ShowExceptionMessage(sex.Message);
			} 
		}

		/// <summary>
		/// Initial print object and events.
		/// </summary>
		protected virtual void InitializePrint()
		{
			// A new document means BeginPrint and PrintPage are each attached exactly once per
			// job.
			PrintDoc = new RalnefenGridPrint();
			PrintDoc.BeginPrint += new PrintEventHandler(this.PrintDoc_BeginPrint);
			PrintDoc.PrintPage += new PrintPageEventHandler(this.PrintDoc_PrintPage);
		}

		/// <summary>
		/// Begin event for printing.
		/// </summary>
		protected virtual void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
		{
			// Init the status bar
			PrintDoc.StatusMessage = "Starting to print...";
		}

		/// <summary>
		/// Overridable method to do the printing of one page.
		/// </summary>
		protected virtual void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
		{
			// Print units are hundredths of an inch, the same as MarginBounds.
			PrintDoc.CurrentPrintLocationY = e.MarginBounds.Top;  // Start printing at margin bounds
			Boolean bTopMargin = true;

			// Set range information.
			PrintDoc.ColumnOverflow = PrintDoc.ColumnOverflowForNextPage;
			if (!PrintDoc.ColumnOverflow)
			{
				PrintDoc.PageNumber++;
				PrintDoc.ResetColumnOverflowPageId();
			}
			else  
			{
				PrintDoc.ColumnOverflowPageId++;
			}

			CalculatePrintRangesForThisPage(e);

			// Checked after the ranges are set, so a range past the end of the grid fails on the
			// first page. Print and PrintDialog catch the error and show it to the user.
			if (PrintDoc.CurrentPgColumnEnd >= this.Columns.Count || 
			  PrintDoc.EndRange.Row >= this.Rows.Count)
			{
				throw new System.ArgumentOutOfRangeException("", 
				  "Row or Column printing range invalid.");
			}

			GeneratePageNbrHeading();
			PrintDoc.StatusMessage = "Printing " + PrintDoc.PageNumberHeading;

			// Loop through desired rows to print them all or until we reach the end of the grid or 
			// until we run out of print range.
			PrintDoc.RowCurrentlyPrinting = 
			  Rows.GetNextRow(PrintDoc.CurrentPgRowStart - 1, DataGridViewElementStates.Visible);
			while (PrintDoc.RowCurrentlyPrinting != -1 && 
			  PrintDoc.RowCurrentlyPrinting <= PrintDoc.EndRange.Row)
			{
				DataGridViewRow row = Rows[PrintDoc.RowCurrentlyPrinting];

				if (bTopMargin)					PrintBeginingOfPage(e);

				float rowHgtInches = RowHeightInMarginUnits(row.Height);

				// The row that does not fit is stored in LastRowOfPageGroup. The next page group
				// starts from that row.
				if ((int)(PrintDoc.CurrentPrintLocationY + rowHgtInches) >= 
				  (e.MarginBounds.Top+e.MarginBounds.Height) )
				{
					PrintEndOfPage(e);
					e.HasMorePages = true;
					PrintDoc.LastRowOfPageGroup = PrintDoc.RowCurrentlyPrinting;
					PrintDoc.FirstPage = false;
					return;					// leave - more pages to print
				}

				// Print a row
				PrintAGridRow(e, row);

				PrintDoc.FirstPage = false;
				bTopMargin = false;

				PrintDoc.RowCurrentlyPrinting = 
				  Rows.GetNextRow(PrintDoc.RowCurrentlyPrinting, DataGridViewElementStates.Visible);
			}

			// When columns overflow, the same rows are printed again on the next sheet with the
			// next band of columns.
			if (!PrintDoc.ColumnOverflowForNextPage)
			{
				PrintEndOfPage(e);
				e.HasMorePages = false;
			}
			else
			{
				PrintEndOfPage(e);
				e.HasMorePages = true;
				// Here RowCurrentlyPrinting is -1 or past EndRange. Either way it does not set the
				// row start, because SetPrintRangesForPage changes only the column start while
				// overflow is on.
				PrintDoc.LastRowOfPageGroup = PrintDoc.RowCurrentlyPrinting;
				PrintDoc.FirstPage = false;
				return;	// leave - more pages to print
			}
		}  //end method PrintDoc_PrintPage

		/// <summary>
		/// This method must be called first before attempting to print.
		/// It is called within the implementation of the print page event and prepares printing 
		/// ranges for each page.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void CalculatePrintRangesForThisPage(PrintPageEventArgs e)
		{
			// Set the current page print ranges.
			SetPrintRangesForPage(e);

			// Determine the columns that will fit.
			ColumnsForPage(e, PrintDoc.CurrentPgColumnStart, PrintDoc.CurrentPgColumnEnd);

			// if too big to fit, at least will try to fit first column
			if (PrintDoc.ColumnIdxsForPage.Count == 0)
			  PrintDoc.ColumnIdxsForPage.Add(GetColumnIdxBasedOnDisplayIndex(PrintDoc.CurrentPgColumnStart));

			// This compares the end display index with the display index of the last column that
			// actually fit.
			if (PrintDoc.CurrentPgColumnEnd > 
			  this.Columns[(int) PrintDoc.ColumnIdxsForPage[PrintDoc.ColumnIdxsForPage.Count-1]].DisplayIndex)
			{
				PrintDoc.CurrentPgColumnEnd = 
				  this.Columns[(int) PrintDoc.ColumnIdxsForPage[PrintDoc.ColumnIdxsForPage.Count-1]].DisplayIndex;
				PrintDoc.ColumnOverflowForNextPage = true;
			}
		}

		/// <summary>
		/// This method will set the column overflow print range flag if the columns being printed 
		/// extend beyond the right margin of the page.
		/// </summary>
		/// <param name="e"></param>
		protected void SetPrintRangesForPage(PrintPageEventArgs e)
		{
			// The first sheet keeps the start values set on the document. Later sheets either
			// continue to the right of the last column printed, or go back to the first column at
			// the row where the last page group stopped.
			if (!PrintDoc.FirstPage)  // Thus, this is a continued page
			{
				if (PrintDoc.ColumnOverflow)
					PrintDoc.CurrentPgColumnStart = PrintDoc.CurrentPgColumnEnd+1;
				else
				{
					PrintDoc.CurrentPgColumnStart = PrintDoc.StartRange.Column;
					PrintDoc.CurrentPgRowStart = PrintDoc.LastRowOfPageGroup;
				}
			}

			// If (Final) last column to print is past right margin - will have to print them on next page as well.  Let's calc it!
			PrintDoc.CurrentPgColumnEnd = PrintDoc.EndRange.Column;
			PrintDoc.ColumnOverflowForNextPage = false;	// Assume
		}

		protected virtual void PrintEndOfPage(PrintPageEventArgs e)
		{
		}

		/// <summary>
		/// In prep for printing page number heading generate it here.
		/// </summary>
		protected virtual void GeneratePageNbrHeading()
		{
			PrintDoc.PageNumberHeading = String.Format("Page: {0}", PrintDoc.PageNumber.ToString());

			if (PrintDoc.ColumnOverflow || PrintDoc.ColumnOverflowForNextPage)
			{
				PrintDoc.PageNumberHeading += PrintDoc.GetColumnOverflowPageIdToString;
			}
		}

		#region Painting Headings
		/// <summary>
		/// This is the top of page painting logic.  Call headings and anything else you wish.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void PrintBeginingOfPage(PrintPageEventArgs e)
		{
			PrintPageNumberHeadings(e);
			PrintColumnHeadings(e);
		}

		/// <summary>
		/// For each page printed page number headings must be printed.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void PrintPageNumberHeadings(PrintPageEventArgs e)
		{
			// 24 hundredths of an inch for the title line. Twice that is then skipped, which
			// leaves a blank line under the headings.
			float height = 24f; //height is in 1/100 inch

			using (SolidBrush fBrush = new SolidBrush(this.ColumnHeadersDefaultCellStyle.ForeColor))
			{
				// Document name heading.
				if (PrintDoc.DocumentName.Length > 0)
				{
					StringFormat tempFormat = new StringFormat();
					tempFormat.Alignment = StringAlignment.Center;
					tempFormat.LineAlignment = StringAlignment.Center;
					RectangleF rect = new RectangleF(e.MarginBounds.Left, PrintDoc.CurrentPrintLocationY, e.MarginBounds.Width, height);
					e.Graphics.DrawString(PrintDoc.DocumentName, ColumnHeadersDefaultCellStyle.Font, fBrush, rect, tempFormat);		 
				}

				// Print page number heading
				StringFormat pgNbrFormat = new StringFormat();
				pgNbrFormat.Alignment = StringAlignment.Far;
				pgNbrFormat.LineAlignment = StringAlignment.Center;
				RectangleF rectPgNbr = new RectangleF(e.MarginBounds.Left, PrintDoc.CurrentPrintLocationY, e.MarginBounds.Width, height);		
				e.Graphics.DrawString(PrintDoc.PageNumberHeading, ColumnHeadersDefaultCellStyle.Font, fBrush, rectPgNbr, pgNbrFormat);

				// Example: 2 × 24 = 48, so the column headings start about half an inch lower.
				PrintDoc.CurrentPrintLocationY += (2f * height);
			}
		}

		// Draw headers.
		protected virtual void PrintColumnHeadings(PrintPageEventArgs e)
		{
			if (!ColumnHeadersVisible)
			{
				return;
			}

			OnPrintColumnHeadersEventArgs args = new OnPrintColumnHeadersEventArgs();

			// Subscribers may set Format, Font or Color. Any value left unset falls back to the
			// column's own style.
			OnPrintColumnHeadings(ref args);

			StringFormat tempFormat = null;
			if (args.Format != null)
			{
				tempFormat = args.Format;
			}
			else
			{
				tempFormat = new StringFormat();
				tempFormat.Alignment = StringAlignment.Center;
				tempFormat.LineAlignment = StringAlignment.Center;
			}

			Font tempFont = null;
			float xpos = e.MarginBounds.Left;
			float colhdrHgtInInch = this.RowHeightInMarginUnits(ColumnHeadersHeight);

			for (int i = 0; i < PrintDoc.ColumnIdxsForPage.Count; i++)
			{
				int colidx = (int) PrintDoc.ColumnIdxsForPage[i];
				DataGridViewColumn thisCol = this.Columns[colidx];

				using (SolidBrush gridBrush = !args.Color.IsEmpty ? 
				  new SolidBrush(args.Color) : new SolidBrush(thisCol.InheritedStyle.ForeColor))
				{
					tempFont = args.Font != null ? args.Font : thisCol.InheritedStyle.Font;
					float colWdthInInch = ColumnWidthInMarginUnits(thisCol.Width);
					RectangleF colHdrRect = new RectangleF(xpos, PrintDoc.CurrentPrintLocationY, 
					  colWdthInInch, colhdrHgtInInch);
					e.Graphics.DrawString(thisCol.HeaderText, tempFont, gridBrush, colHdrRect, tempFormat);
					xpos += colWdthInInch;
				}
			}

			// Leaves a gap of a quarter of the header height below the headings. Example: a 0.20
			// inch header moves the next line down by 0.25 inch.
			PrintDoc.CurrentPrintLocationY += colhdrHgtInInch + (colhdrHgtInInch / 4.0f);	
		}
		#endregion Painting Headings

		#region Printing Rows
		/// <summary>
		/// This function will print a row.
		/// </summary>
		/// <param name="row"></param>
		protected virtual void PrintAGridRow(PrintPageEventArgs e, DataGridViewRow row)
		{
			float xpos = e.MarginBounds.Left;
			float rowHgtInches = RowHeightInMarginUnits(row.Height);

			// Do the row.
			for (int i = 0; i < PrintDoc.ColumnIdxsForPage.Count; i++)
			{
				int colidx = (int) PrintDoc.ColumnIdxsForPage[i];
				DataGridViewColumn col = this.Columns[colidx];
				if (col is RalnefenGridTextboxColumn)
				{
					PrintTextboxColumn(e, row, col, ref xpos, rowHgtInches);
				}
				else if (col is ZenvatoComboBoxExGridColumn)
				{
					PrintComboboxColumn(e, row, col, ref xpos, rowHgtInches);
				}
				else if (col is RalnefenGridSDEColumn)
				{
					PrintSDEColumn(e, row, col, ref xpos, rowHgtInches);
				}
				else if (col is RalnefenGridCheckboxColumn)
				{
					PrintCheckboxColumn(e, row, col, ref xpos, rowHgtInches);
				}
				else
				{
					PrintNonPAWColumn(e, row, col, ref xpos, rowHgtInches);
				}
			}  // for each col

			PrintDoc.CurrentPrintLocationY += rowHgtInches;	
		}

		/// <summary>
		/// Call from derived controls to get which columns can fit on this page.  
		/// Result will be pointers into columns to print.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="startCol"></param>
		/// <param name="endCol"></param>
		protected void ColumnsForPage(PrintPageEventArgs e, int startCol, int endCol)
		{
			// Adds up column widths in pixels and converts the running total each time. A column
			// is taken only if the total still fits inside the margin width.
			float xpos = 0.0f;
			ArrayList tempList = new ArrayList();
			PrintDoc.ColumnIdxsForPage = tempList;

			DataGridViewColumn col = FirstVisibleColumn();
			// Columns are walked in display order. DisplayIndex is compared with the page's start
			// and end range.
			while (col != null && col.DisplayIndex <= endCol)
			{
				if (col.DisplayIndex >= startCol)
				{
					xpos += col.Width;
					if ((int)ColumnWidthInMarginUnits(xpos) > e.MarginBounds.Width)
						break;
					tempList.Add(col.Index);
				}
				col = NextVisibleColumn(col);
			}
		}

		protected int GetColumnIdxBasedOnDisplayIndex(int displayIdx)
		{
			DataGridViewColumn col = FirstVisibleColumn();
			while (col != null)
			{
				if (col.DisplayIndex == displayIdx)
					return col.Index;
				col = NextVisibleColumn(col);
			}
			return -1;
		}

		/// <summary>
		/// Convert column width in pixels to print margins.
		/// </summary>
		/// <param name="widthInPixels"></param>
		/// <returns></returns>
		protected float ColumnWidthInMarginUnits(float widthInPixels) 
		{
			// Pixels are turned into hundredths of an inch using the screen DPI. Example: 96
			// pixels at 96 DPI gives 100, which is one inch.
			return  100 * widthInPixels / GridGraphics.DpiX;
		}

		/// <summary>
		/// Convert row height in pixels to print margins.
		/// </summary>
		/// <param name="rowHeightInPixels"></param>
		/// <returns></returns>
		protected virtual float RowHeightInMarginUnits(float rowHeightInPixels)
		{
			return 100 * rowHeightInPixels / GridGraphics.DpiY;
		}

		/// <summary>
		/// Print a Zenvato Textbox column.
		/// </summary>
		protected virtual void PrintTextboxColumn(System.Drawing.Printing.PrintPageEventArgs e, 
		  System.Windows.Forms.DataGridViewRow row, System.Windows.Forms.DataGridViewColumn col, 
		  ref float leftMarginEdge, float rowHeightInches)
		{
			DataGridViewCell cell = row.Cells[col.Index];
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;

			using (SolidBrush fBrush = new SolidBrush(cell.InheritedStyle.ForeColor))
			{
				float colWdthInInch = ColumnWidthInMarginUnits(col.Width);
				RectangleF rect = new RectangleF(leftMarginEdge, PrintDoc.CurrentPrintLocationY, 
				  colWdthInInch, rowHeightInches);
				string tempstr = cell.Value == null ? string.Empty : cell.Value.ToString();
				e.Graphics.DrawString(tempstr, cell.InheritedStyle.Font, fBrush, rect, strFormat);

				leftMarginEdge += colWdthInInch;
			}
		}

		/// <summary>
		/// Print a Zenvato Combobox ex column.
		/// </summary>
		protected virtual void PrintComboboxColumn(System.Drawing.Printing.PrintPageEventArgs e, 
		  System.Windows.Forms.DataGridViewRow row, System.Windows.Forms.DataGridViewColumn col, 
		  ref float leftMarginEdge, float rowHeightInches)
		{
			DataGridViewCell cell = row.Cells[col.Index];
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;

			using (SolidBrush fBrush = new SolidBrush(cell.InheritedStyle.ForeColor))
			{
				float colWdthInInch = ColumnWidthInMarginUnits(col.Width);
				RectangleF rect = new RectangleF(leftMarginEdge, PrintDoc.CurrentPrintLocationY, 
				  colWdthInInch, rowHeightInches);
				string tempstr = cell.Value == null ? string.Empty : cell.Value.ToString();
				e.Graphics.DrawString(tempstr, cell.InheritedStyle.Font, fBrush, rect, strFormat);

				leftMarginEdge += colWdthInInch;
			}
		}

		/// <summary>
		/// Print a Zenvato SDE Grid column.
		/// </summary>
		protected virtual void PrintSDEColumn(System.Drawing.Printing.PrintPageEventArgs e, 
		  System.Windows.Forms.DataGridViewRow row, System.Windows.Forms.DataGridViewColumn col, 
		  ref float leftMarginEdge, float rowHeightInches)
		{
			DataGridViewCell cell = row.Cells[col.Index];
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Near;
			strFormat.LineAlignment = StringAlignment.Center;

			using (SolidBrush fBrush = new SolidBrush(cell.InheritedStyle.ForeColor))
			{
				float colWdthInInch = ColumnWidthInMarginUnits(col.Width);
				RectangleF rect = new RectangleF(leftMarginEdge, PrintDoc.CurrentPrintLocationY, 
				  colWdthInInch, rowHeightInches);
				string tempstr = cell.Value == null ? string.Empty : cell.Value.ToString();
				e.Graphics.DrawString(tempstr, cell.InheritedStyle.Font, fBrush, rect, strFormat);

				leftMarginEdge += colWdthInInch;
			}
		}

		/// <summary>
		/// Print a Zenvato Checkbox column.
		/// </summary>
		protected virtual void PrintCheckboxColumn(System.Drawing.Printing.PrintPageEventArgs e, 
		  System.Windows.Forms.DataGridViewRow row, System.Windows.Forms.DataGridViewColumn col, 
		  ref float leftMarginEdge, float rowHeightInches)
		{
			RalnefenGridCheckboxCell cell = row.Cells[col.Index] as RalnefenGridCheckboxCell;
			if (cell == null)
				throw new ArgumentException("Cell must be of type RalnefenGridCheckboxCell", "column");

			StringFormat strFormat = new StringFormat();
			ConvertDataGridViewAligmentToPrintAlignment(cell.InheritedStyle, ref strFormat);

			/// Get color to draw check box with.
			Pen boxPen = new Pen(cell.InheritedStyle.ForeColor, 1);

			/// This is the limit rectangle for the checkbox.
			float colWdthInInch = ColumnWidthInMarginUnits(col.Width);
			RectangleF cellRect = new RectangleF(leftMarginEdge, PrintDoc.CurrentPrintLocationY, 
			  colWdthInInch, rowHeightInches);

			/// Inset rectangle.
			RectangleF checkRect = new RectangleF(cellRect.X, cellRect.Y, 9, 9);

			/// Apply various alignment settings to check box.
			if (strFormat.Alignment == StringAlignment.Near)
			{
				checkRect.X += 1;
			}
			else if (strFormat.Alignment == StringAlignment.Far)
			{
				float offset = cellRect.Width - checkRect.Width;
				checkRect.X += offset;
			}
			else
			{
				float offset = (cellRect.Width / 2) - (checkRect.Width / 2);
				checkRect.X += offset;
			}

			float vertOffset = (cellRect.Height / 2) - (checkRect.Height / 2);
			checkRect.Y += vertOffset;

			/// Draw the rectangle.  Add to this rectangle the checkmark if checked; then place into grid cell.
			e.Graphics.DrawRectangle(boxPen, checkRect.X, checkRect.Y, checkRect.Width, checkRect.Height);
			// A checked cell is printed as an X across the box.
			if (!cell.IsUnchecked)
			{
				e.Graphics.DrawLine(boxPen, checkRect.X, checkRect.Y, checkRect.X + checkRect.Width, 
				  checkRect.Y + checkRect.Height);
				e.Graphics.DrawLine(boxPen, checkRect.X + checkRect.Width, checkRect.Y, checkRect.X, 
				  checkRect.Y + checkRect.Height);
			}

			leftMarginEdge += colWdthInInch;
		}

		/// <summary>
		/// If something can be printed as standard text call this method.  Currently, image and button columns are 
		/// not printed.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <param name="leftMarginEdge"></param>
		/// <param name="rowHeightInches"></param>
		protected virtual void PrintNonPAWColumn(System.Drawing.Printing.PrintPageEventArgs e, 
		  System.Windows.Forms.DataGridViewRow row, System.Windows.Forms.DataGridViewColumn col, 
		  ref float leftMarginEdge, float rowHeightInches)
		{
			if (col is DataGridViewTextBoxColumn)
			{
				PrintTextboxColumn(e, row, col, ref leftMarginEdge, rowHeightInches);
				return;
			}

			// Image, button and other non-text columns print nothing. Only the x position moves
			// past them, so the columns after them stay lined up.
			DataGridViewCell cell = row.Cells[col.Index];

			float colWdthInInch = ColumnWidthInMarginUnits(col.Width);
			leftMarginEdge += colWdthInInch;
		}

		/// <summary>
		/// Convert from grid to print alignment.
		/// </summary>
		/// <param name="cellStyle"></param>
		protected void ConvertDataGridViewAligmentToPrintAlignment(DataGridViewCellStyle cellStyle, ref StringFormat prtformat)    
		{
			prtformat.LineAlignment = StringAlignment.Center;

			if (cellStyle.Alignment == DataGridViewContentAlignment.BottomLeft ||
				cellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft ||
				cellStyle.Alignment == DataGridViewContentAlignment.TopLeft)
			{
				prtformat.Alignment = StringAlignment.Near;
			}
			else if (cellStyle.Alignment == DataGridViewContentAlignment.BottomRight ||
				cellStyle.Alignment == DataGridViewContentAlignment.MiddleRight ||
				cellStyle.Alignment == DataGridViewContentAlignment.TopRight)
			{
				prtformat.Alignment = StringAlignment.Far;
			}
			else
			{
				prtformat.Alignment = StringAlignment.Center;
			}
		}

		/// <summary>
		/// Display a message to the user.
		/// </summary>
		/// <param name="msg"></param>
		protected void ShowExceptionMessage(String msg)
		{
			MessageBox.Show("Error during grid printing: " + msg);
		}
		#endregion Printing Rows
		#endregion
		 #region Properties
		

		[Category("Behavior")]
		[Description("Gets or sets value allowing all columns to stretch, filling the full width of the grid.")]
		public bool AutofillColumns
		{
			get { return mAutofillColumns; }
			set 
			{
				this.mAutofillColumns = value;
				// Changing the setting applies to every existing column. Columns added later get
				// it in OnColumnAdded.
				for (int i = 0; i < ColumnCount; i++)
				{
					AutoFillColumn(this.Columns[i]);
				}
			}
		}

		/// <summary>
		/// Gets/Sets a whether read only cells can have focus.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Get/Sets a whether read only cells can have focus")]
		public bool ReadOnlyCellsGetFocus
		{
			get { return this.mReadOnlyCellsGetFocus; }
			set { this.mReadOnlyCellsGetFocus = value; }
		}

		/// <summary>
		/// Gets/Sets a whether read only cells has a disabled background apearance.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Get/Sets a whether read only cells has a disabled background apearance")]
		public bool ReadOnlyCellsBackgroundAppearsDisabled
		{
			get { return this.mReadOnlyCellsBackgroundAppearsDisabled; }
			set { this.mReadOnlyCellsBackgroundAppearsDisabled = value; }
		}

		/// <summary>
		/// Gets/Sets a whether painted background lines should never show as disabled.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Get/Sets a whether painted background lines should never show as disabled.")]
		public bool BackgroundGridLinesNeverAppearDisabled
		{
			get { return this.mBackgroundGridLinesNeverAppearDisabled; }
			set { this.mBackgroundGridLinesNeverAppearDisabled = value; }
		}

		/// <summary>
		/// Gets/Sets a value which determine if grid should fill background area below last row of data with grid lines.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Get/Sets a value which determine if grid should fill background area below last row of data with grid lines.")]
		public bool PaintOurBackgroundGridLines
		{
			get { return this.mPaintBackgroundGridLines; }
			set { this.mPaintBackgroundGridLines = value; }
		}

		#region Boolean Helper Methods
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool HasSunkenHorizontalBorderAdded
		{
			get 
			{
				// A sunken style adds an extra pixel only when the advanced style is not plain
				// Single. The layout adjustments below use these flags.
				if (AdvancedCellBorderStyle.All != DataGridViewAdvancedCellBorderStyle.Single &&
					(CellBorderStyle == DataGridViewCellBorderStyle.Sunken ||
					CellBorderStyle == DataGridViewCellBorderStyle.SunkenHorizontal))
				{
					return true;
				}

				return false;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool HasRaisedVerticalBorderAdded
		{
			get 
			{
				if (AdvancedCellBorderStyle.All != DataGridViewAdvancedCellBorderStyle.Single &&
					(CellBorderStyle == DataGridViewCellBorderStyle.Raised ||
					CellBorderStyle == DataGridViewCellBorderStyle.RaisedVertical))
				{
					return true;
				}

				return false;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool HasSunkenVerticalBorderAdded
		{
			get 
			{
				if (AdvancedCellBorderStyle.All != DataGridViewAdvancedCellBorderStyle.Single &&
					(CellBorderStyle == DataGridViewCellBorderStyle.Sunken ||
					CellBorderStyle == DataGridViewCellBorderStyle.SunkenVertical))
				{
					return true;
				}

				return false;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool MySingleVerticalBorderAdded
		{
			get 
			{
				if (this.RowHeadersVisible)
				{
					return false;
				}

				if (AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single ||
					CellBorderStyle == DataGridViewCellBorderStyle.SingleVertical)
				{
					return true;
				}

				return false;
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool MySingleHorizontalBorderAdded
		{
			get 
			{
				if (this.ColumnHeadersVisible)
				{
					return false;
				}

				if (AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single ||
					CellBorderStyle == DataGridViewCellBorderStyle.SingleHorizontal)
				{
					return true;
				}

				return false;
			}
		}

		#endregion
		#endregion
		#region Helper Methods (non-interface specific)

		protected void AutoFillColumn(DataGridViewColumn col)
		{
			// If we're passed the RalnefenGridPAW object - no-op.
			if (col.Index != -1)
			{
				if ((col.State & DataGridViewElementStates.Visible) == DataGridViewElementStates.Visible)
				{
					col.AutoSizeMode = (AutofillColumns) ? DataGridViewAutoSizeColumnMode.Fill : DataGridViewAutoSizeColumnMode.None;
				}
			}
		}

		/// <summary>
		/// Allows rows to participate in changing their own editable type - based on a secondary criteria.
		/// ie. You have a Time column - and the row represents a bank item in a PickList.
		/// </summary>
		/// <param name="e"></param>
		protected void AdjustRowCellType(DataGridViewRowsAddedEventArgs e)
		{
			if (this.DesignMode) return;

			// Setup the event args
			AdjustRowCellTypeEventArgs eArgs = new AdjustRowCellTypeEventArgs(e.RowIndex, -1);
			eArgs.e = e;
			for (int i = 0; i < Columns.Count; ++i) 
			{
				IGridVarColumn col = Columns[i] as IGridVarColumn;
				if (col != null)
				{
					// Since we're dealing with a row added event as oppose to a cell enter event..use 
					// the indexers' on the col to qualify the entire rows
					if (col.HasOnAdjustCellTypeRowAddedHandler)
					{
						eArgs.RowCol.Column = i;
						eArgs.NewCell = null;
						eArgs.CurrentCell = Rows[e.RowIndex].Cells[i];
						col.OnAdjustCellTypeRowAdded(ref eArgs);
						if (eArgs.NewCell != null)
						{
							// A column handler can replace the cell type for this row, for example
							// to make one row's cell uneditable.
							Rows[e.RowIndex].Cells[i] = eArgs.NewCell;
						}
					}
				}
			}
		}

		protected void CommitChangesImmediately(Point RowCol)
		{ 
			// (-1, -1) means there is no current cell.
			if ((RowCol.X != -1) && (RowCol.Y != -1)) 
			{
				if (Rows[RowCol.Y].Cells[RowCol.X] is RalnefenGridCheckboxCell)
				{
					if (((RalnefenGridCheckboxCell) Rows[RowCol.Y].Cells[RowCol.X]).InheritedCommitChgImmediately)
					{
						// Checkbox cells that ask for it commit on every toggle, so the value
						// reaches the data source before the cell is left.
						CommitEdit(DataGridViewDataErrorContexts.Commit);
					}
				}
			}
		}

		/// <summary>
		/// Handle some events you want to help assist the controls lifecycle when using Entity QL objects.
		/// </summary>
		protected virtual void HandleOnPreCellEnter(int rowidx, int colidx)
		{
			if (rowidx == -1 || colidx == -1) { return; }			// guard condition in case our tracking objects get out of whack.
			// Re-entering the cell that is already current does nothing, so handlers do not run
			// twice.
			if (rowidx == this.CurrentCellAddress.Y && colidx == this.CurrentCellAddress.X) { return; }

			if (Columns[colidx] is IGridCallPreCellEnter && Columns[colidx] is IGridVarColumn)
			{
				IGridCallPreCellEnter col = Columns[colidx] as IGridCallPreCellEnter;
				PreCellEnterEventArgs eArgs = new PreCellEnterEventArgs(rowidx, colidx);
				eArgs.CurrentCell = Rows[rowidx].Cells[colidx];
				if (col.WantsOnPreCellEnter(eArgs))
				{
					col.CallOnPreCellEnter(ref eArgs);
					if (eArgs.NewCell != null)			// sb means this event should set NewCell or RowCol in the handler.
					{
						Rows[rowidx].Cells[colidx] = eArgs.NewCell;
					}
				}
			}

			// The cell check runs after the column hook, so it sees any cell the column just put
			// in place.
			if (Rows[rowidx].Cells[colidx] is IGridCallPreCellEnter)
			{
				IGridCallPreCellEnter cell = Rows[rowidx].Cells[colidx] as IGridCallPreCellEnter;
				PreCellEnterEventArgs eArgs = new PreCellEnterEventArgs(rowidx, colidx);
				eArgs.CurrentCell = (DataGridViewCell) cell;
				if (cell.WantsOnPreCellEnter(eArgs))
				{
					cell.CallOnPreCellEnter(ref eArgs);
					if (eArgs.NewCell != null)			// sb means this event should set NewCell or RowCol in the handler.
					{
						Rows[rowidx].Cells[colidx] = eArgs.NewCell;
					}
				}
			}
		}

		/// <summary>
		/// Superclass for both generic controls and entity controls.  Will do some basic background 
		/// colors that involve some grid border settings.
		/// </summary>
		protected virtual void PaintBackgroundGridLines(Graphics graphics, 
		  Rectangle clipBounds, Rectangle gridBounds)
		{
			/// guard condition.
			if (!PaintOurBackgroundGridLines)
				return;

			// Nothing is painted when the rows already fill the client area.
			Rectangle backBounds = CalcRectUnderRows(gridBounds);
			if (backBounds.Height == 0 || backBounds.Width == 0)
				return;

			/// Define grid line pen.
			Pen penGridLine = new Pen(GridColor, 1);

			/// Default standard points.
			Point topStart = new Point();
			Point bottomStart = new Point();
			int borderHgt = backBounds.Height - 1;	

			int headWidth = 0;

			/// Make sure we start at the top of the grid.
			topStart.X = backBounds.X;
			topStart.Y = backBounds.Y;

			int xOffset = backBounds.X;
			if (RowHeadersVisible)
			{
				/// Need to adjust for row headers.
				FillRowHeaderColumn(graphics, topStart, (backBounds.X + (RowHeadersWidth - 1)) - topStart.X, borderHgt);
				xOffset += RowHeadersWidth - 1;
				headWidth = RowHeadersWidth - 1;
			}

			/// Loop over all columns incrementing x offset.
			bool bFoundReadOnlyCol = false;
			// Columns scrolled off to the left start at negative x. Lines are drawn only for
			// column edges at x 0 or more.
			xOffset -= HorizontalScrollingOffset;
			DataGridViewColumn col = FirstVisibleColumn();
			while (col != null)
			{
				xOffset += col.Width;
				bFoundReadOnlyCol |= col.ReadOnly;
				col = NextVisibleColumn(col);
			}

			// With no visible columns, xOffset stays at or below zero, and nothing more is
			// painted.
			if (xOffset <= 0)
				return;

			/// Get first cell in row template.
			DataGridViewRow cellRow = this.RowTemplate;
			// Takes parity from the last visible row so the first painted filler row carries on
			// the alternating pattern.
			bool bAltRow = GetAlternatingRowColorState(); // Get our alternating row type

			topStart.X = backBounds.X;
			topStart.Y = backBounds.Y;
			bottomStart.X = xOffset;
			bottomStart.Y = backBounds.Y;

			int rowHgt = 0;
			int ypostop = backBounds.Y;
			int ypossbot = backBounds.Y;
			bool bExit = false;
			bool bDrawToo = true;
			List<List<Point>> myLines = new List<List<Point>>();
			// Fills and rules one template-height band at a time until the bands reach the bottom
			// of the empty area. The last partial band is filled but gets no ruled line.
			while (!bExit)
			{
				bDrawToo = true;
				rowHgt += cellRow.Height;

				if (rowHgt == borderHgt)
				{
					topStart.Y += cellRow.Height;
					bottomStart.Y += cellRow.Height;
					bExit = true;
				}
				else if (rowHgt > borderHgt)
				{
					topStart.Y = backBounds.Y + borderHgt;
					bottomStart.Y = backBounds.Y + backBounds.Height;
					bExit = true;

					/// Very important -- do no align to top left - so it will keep filling.
					bDrawToo = false;
				}
				else
				{
					topStart.Y += cellRow.Height;
					bottomStart.Y += cellRow.Height;
				}
				
				/// Alternating color state swap.
				bAltRow = !bAltRow;

				/// Fill
				int x = topStart.X + headWidth;
				int hgt = topStart.Y - ypossbot;
				FillRow(graphics, bAltRow, x , ypossbot, bottomStart.X - x, hgt);

				/// Draw
				if (bDrawToo)
					myLines.Add(new List<Point>(new Point[] {topStart, bottomStart}));

				ypostop = topStart.Y;
				// The next band starts one pixel below the line, so it does not paint over the
				// line just drawn.
				ypossbot = topStart.Y + 1;
			}

			/// Outer border surround the background grid.
			topStart.X = backBounds.X;
			topStart.Y = backBounds.Y;
			bottomStart.X = backBounds.X;
			bottomStart.Y = ypostop;
			myLines.Add(new List<Point>(new Point[] {topStart, bottomStart}));

			/// Draw row headers?
			if (RowHeadersVisible == true)
			{
				topStart.X += RowHeadersWidth - 1;
				bottomStart.X += RowHeadersWidth - 1;
				myLines.Add(new List<Point>(new Point[] {topStart, bottomStart}));
			}

			/// Loop over all columns (testing for readonly) to print vertical lines.  Incrementing x offset.
			topStart.X -= HorizontalScrollingOffset;
			bottomStart.X -= HorizontalScrollingOffset;
			col = FirstVisibleColumn();
			using (SolidBrush fillBrush = new SolidBrush(Color.FromArgb(225, 225, 225)))
			{
				while (col != null)
				{
					if (col.ReadOnly)
					{
						if (ReadOnlyCellsBackgroundAppearsDisabled == true &&
						  BackgroundGridLinesNeverAppearDisabled == false)
						{
							// Read-only columns are shaded down the filler area in the same grey
							// that OnCellPainting uses.
							graphics.FillRectangle(fillBrush, new Rectangle(
							  new Point(topStart.X + 1, topStart.Y), 
							  new Size(col.Width - 1, bottomStart.Y - 1)));
						}
					}
					topStart.X += col.Width;
					bottomStart.X += col.Width;
					if (topStart.X >= 0)
					{
						myLines.Add(new List<Point>(new Point[] {topStart, bottomStart}));
					}
					col = NextVisibleColumn(col);
				}
			}

			/// Do lines.
			if (myLines.Count > 0)
			{
				foreach (List<Point> lst in myLines)
				{
					graphics.DrawLine(penGridLine, lst[0], lst[1]);
				}
			}
		}

		/// <summary>
		/// Calculates the rectangle that needs to be drawn under the rows.
		/// </summary>
		/// <param name="gridBounds"></param>
		/// <returns></returns>
		protected Rectangle CalcRectUnderRows(Rectangle gridBounds)
		{
			/// Get the height of the rows as display - then take into account grid layout rectangle.
			int totalHgtOfAllRows = Rows.GetRowsHeight(DataGridViewElementStates.Visible);
			Rectangle totalHgtRect = this.AdjustRowRectBasedOnLayout(gridBounds, totalHgtOfAllRows);

			/// Now adjust this totalHgtRect again by how much a user has scrolled down the grid.
			int adjustAmt = totalHgtOfAllRows - this.VerticalScrollingOffset;
			totalHgtRect.Y += adjustAmt;
			totalHgtRect.Height -= adjustAmt;

			/// Set the this background rect to what needs to be shown.
			return totalHgtRect;
		}

		/// <summary>
		/// Helper to quickly retrieve the alternating/default/empty state.
		/// </summary>
		/// <returns></returns>
		protected bool GetAlternatingRowColorState()
		{
			int lastrow = Rows.GetLastRow(DataGridViewElementStates.Visible);
			int rem = 0;
			// Example: a last visible row of 4 gives false, and the first filler band flips to
			// alternate. With no rows, GetLastRow gives -1, whose remainder is -1, so it returns
			// true.
			Math.DivRem(lastrow, 2, out rem);

			if (rem == 0)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Fills the row header column.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="startCoord"></param>
		/// <param name="width"></param>
		/// <param name="hgt"></param>
		protected void FillRowHeaderColumn(Graphics graphics, Point startCoord, int width, int hgt)
		{
			using (SolidBrush brush = new SolidBrush(this.RowHeadersDefaultCellStyle.BackColor))
			{
				graphics.FillRectangle(brush, startCoord.X, startCoord.Y, width, hgt);
			}
		}

		/// <summary>
		/// Fills a row.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="bAlternateRow"></param>
		/// <param name="startx"></param>
		/// <param name="starty"></param>
		/// <param name="width"></param>
		/// <param name="hgt"></param>
		protected void FillRow(Graphics graphics, bool bAlternateRow, int startx, int starty, int width, int hgt)
		{
			DataGridViewCellStyle useStyle = null;

			if (bAlternateRow)
				useStyle = AlternatingRowsDefaultCellStyle;

			// The alternate style is used only when it sets a back color. Otherwise it falls back
			// to the row default, then to the grid default.
			if ((useStyle == null) || useStyle.BackColor.IsEmpty)
				useStyle = RowsDefaultCellStyle;

			if (useStyle.BackColor.IsEmpty)
				useStyle = DefaultCellStyle;

			SolidBrush brush = new SolidBrush(useStyle.BackColor);	
			graphics.FillRectangle(brush, startx, starty, width, hgt);
		}

		/// <summary>
		/// Helper reusable method to adjust a helper rect based on how DataGridView is rendered.
		/// </summary>
		/// <param name="rect"></param>
		/// <returns></returns>
		protected Rectangle AdjustRowRectBasedOnLayout(Rectangle rect, int totalHgtOfAllRows)
		{
			/// Copy everything.
			Rectangle tempRect = new Rectangle(rect.Location, rect.Size);

			/// Adjust for the present of all the other things.
			if (ColumnHeadersVisible)			// Adjust by size of column headers.
			{
				tempRect.Y += ColumnHeadersHeight;
				tempRect.Height -= ColumnHeadersHeight;
			}
			else
			{
				// With no headers, a Single border adds one pixel at the top, but only when there
				// are rows.
				if (MySingleHorizontalBorderAdded && totalHgtOfAllRows > 0)
				{
					tempRect.Y += 1;
					tempRect.Height -= 1;
				}
			}

			if (HasSunkenHorizontalBorderAdded)	// Adjust for thicker border.
			{
				tempRect.Y += 1;
				tempRect.Height -= 1;
			}

			if (totalHgtOfAllRows > 0)
				tempRect.X += VerticalBorderAdjustmentAmt();

			return tempRect;
		}

		public void SetBackgroundColorToCellDefault()
		{
			DataGridViewCellStyle style = DefaultCellStyle;
			this.BackgroundColor = style.BackColor;
		}


		/// <summary>
		/// Certain borders move around.  This method takes that into account if the vertical border of 
		/// the left column of the grid needs to be shifted to adjust for other idefosyncrocies.
		/// </summary>
		/// <returns></returns>
		protected int VerticalBorderAdjustmentAmt()
		{
			int amt = 0;

			if (RowHeadersVisible)
			{
				if (HasSunkenVerticalBorderAdded)
				{
					amt = 1;
				}
			}
			else
			{
				if (HasRaisedVerticalBorderAdded)
				{
					amt = -1;
				}
			}

			return amt;
		}


		/// <summary>
		/// Zenvato custom row height behavior.
		/// </summary>
		protected bool AdjustMinimumRowHeight(DataGridViewRowsAddedEventArgs e)
		{
			// Row -1 comes from template or shared-row notifications that carry no single row.
			if (this.DesignMode || (e.RowIndex == -1))
				return false;

			DataGridViewRow row = Rows[e.RowIndex];
			DataGridViewColumn col = FirstVisibleColumn();
			bool bCheckbox = false;
			while (col != null)
			{
				if (col is RalnefenGridCheckboxColumn)
				{
					bCheckbox = true;
					break;
				}

				col = NextVisibleColumn(col);
			}

			if (!bCheckbox)
				return false;

			// Rows in grids with a checkbox column are kept at 19 pixels or more. The printed box
			// is 9 units high.
			row.MinimumHeight = 19;
			if (row.Height < row.MinimumHeight)
				row.Height = row.MinimumHeight;

			return true;
		}

		/// <summary>
		/// Helper method to implement OOTB LB_GetItemText functionality for Zenvato's list controls.
		/// </summary>
		/// <param name="rowidx"></param>
		/// <returns></returns>
		public string LB_GetItemText(int rowidx)
		{
			return RalnefenGridHelper.BuildTabDelimitedStringFromRow(this, rowidx);
		}

		protected void CallCellsForCellValidating(ref DataGridViewCellValidatingEventArgs e)
		{
			// No-op
			if (e.RowIndex == -1 || e.ColumnIndex == -1)
				return;

			// A cell that sets e.Cancel here also skips the base CellValidating event.
			if (Rows[e.RowIndex].Cells[e.ColumnIndex] is IZenvatoGridCellValidation)
			{
				(Rows[e.RowIndex].Cells[e.ColumnIndex] as IZenvatoGridCellValidation).
					CellValidation(ref e);
			}
		}
		#endregion
	}
}//namespace
