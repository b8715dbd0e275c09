using System;
using System.Windows.Forms;
using System.Collections.Generic;


namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// This object is a column in the GridView.
    /// The design model is:
    /// 1) the row is the model view (i.e. the data object used to populate the line in the grid)
    /// 2) the column holds control related code
	/// </summary>
	public class ComboBoxColumn : DataGridViewComboBoxColumn, ISimplyGridColumn, ISimplyPastableGridColumn
	{
		#region Exposed events
		/// <summary>
		/// This event is passed up grid level to ascertain if a cell is editable.
		/// A Valid is passed back in the event args to indicate whether the grid should permit editting.
		/// </summary>
		public GridValidEventHandler CellEditable;
		#endregion
        
        /// <summary>
        /// When set and non-empty, ComboCell writes the selection to this property instead of
        /// DataPropertyName.
        /// </summary>
        private string m_unBoundDataProperty;  // to used to get and set user value, when .account not same as designated field
		private int m_columnID;

		/// <summary>
		/// Maps an item ID to extra strings that also paste as that ID.
		/// </summary>
		private Dictionary<int, List<string>> m_alternativeLookup = new Dictionary<int, List<string>>();

		//Indicate if the cell's value is required or not
		private bool m_required = false;

        //the readonly state of the cell could also be overwritten by the depedants
        private bool m_greyoutReadOnly = false;
        private bool m_originalReadOnly = false;

        /// <summary>
        /// When true, ComboCell writes the selected ID to the row data as soon as the selection
        /// changes, not when the cell is left.
        /// </summary>
        private bool m_setOnSelectedIndexChange = false;
		/// <summary>
		/// The default constructor.
		/// </summary>
		public ComboBoxColumn()
			: base()
		{
			// Cells of this column must be ComboCell, because that cell casts its owning column
			// back to ComboBoxColumn.
			CellTemplate = new ComboCell();
			MinimumWidth = 2;
		}


		public bool SetOnSelectedIndexChange
		{
			get { return m_setOnSelectedIndexChange; }
			set { m_setOnSelectedIndexChange = value; }
		}


        public string UnboundDataProperty
        {
            get { return m_unBoundDataProperty; }
            set { m_unBoundDataProperty = value; }
        }

        public bool GreyoutReadOnly
        {
            get { return m_greyoutReadOnly; }
            set { m_greyoutReadOnly = value;
            }
        }

        public bool OriginalReadOnly
        {
            get { return m_originalReadOnly;}
            set { m_originalReadOnly = value;}
        }
		#region  - Properties -

		/// <summary>
		/// The ColumnDrillInfo object. Not with combobox
		/// </summary>
		public ColumnDrillInfo ColumnDrillInfo
		{
			//this doesn't work with combo boxes, only set but no get
			get
			{
				// Always null, so ComboCell never runs drill padding or drill painting for this
				// column.
				return null;
			}

			set
			{

			}
		}

		/// <summary>
		/// Returns the underlying DataGridViewColumn object.
		/// </summary>
		public DataGridViewColumn DataGridViewColumn
		{
			get { return this; }
		}

		/// <summary>
		/// Gets or sets the column ID.
		/// </summary>
		public int ColumnID
		{
			get { return m_columnID; }
			set { m_columnID = value; }
		}

		/// <summary>
		/// Gets/sets if the cell's value is required.
		/// </summary>
		public bool Required
		{
			get { return m_required; }
			set { m_required = value; }
		}


		/// <summary>
		/// Property set to indicate the alignment of the data in the cells of this column
		/// </summary>
		public HorizontalAlignment DataAlignment
		{
			set 
			{ 
				//get alignment from the Cell template for the current cells.
				//it would    probably be the same for the whole grid for historical reasons.
				//but this property is here now for future.
				CellTemplate.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false); 
			}

		}

		/// <summary>
		/// Property set to indicate the alignment of the header of this column
		/// </summary>
		public HorizontalAlignment HeaderAlignment
		{
			set
			{
				HeaderCell.Style.Alignment = Sage50UIControlSupport.ConvertAlignment(value, false);
			}
		}

		#endregion

		#region  - Interface methods -

		/// <summary>
		/// Validation method, fired when the cell is validating
		/// </summary>
		/// <param name="e">method args</param>
		public virtual void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
		}

		/// <summary>
		/// Validation method, fired after the cell has been validated
		/// </summary>
		/// <param name="e">method args</param>
		public virtual void OnCellValidated(GridEventArgs e)
		{
			
		}


		#endregion

		#region  - Non interface methods -


		/// <summary>
		/// Called after a value has been set on the row data
		/// </summary>
		/// <param name="rowData">The row data object</param>
		public virtual void CheckIfValueChanged(object rowData)
		{
			
		}
		/// <summary>
		/// Checks if user can tab into a cell that is set to read-only
		/// </summary>
		/// <param name="rowIndex">The row index</param>
		/// <returns>True if the user is able to enter the cell. False otherwise.</returns>
		public bool CanTabWhenReadOnly(int rowIndex)
		{
            // An index outside the rows, such as -1, answers false instead of throwing.
            if ((rowIndex >= 0) && (rowIndex < DataGridView.Rows.Count))
                return CanTabWhenReadOnly(DataGridView.Rows[rowIndex].DataBoundItem);
            else
                return false;
		}

		/// <summary>
		/// Checks if user can tab into a cell that is set to read-only
		/// </summary>
		/// <param name="rowData">The row data object</param>
		/// <returns>True if the user is able to enter the cell. False otherwise.</returns>
		public virtual bool CanTabWhenReadOnly(object rowData)
		{
			return false;
		}
		

		/// <summary>
		/// returns the read only state of the given row Index col, 
		/// </summary>
		/// <param name="rowIndex">The row index</param>
		/// <returns></returns>
		public bool IsReadOnly(int rowIndex)
		{
			// Any exception, for example a missing grid or a bad index, reports the cell as
			// editable.
			try
			{
				return IsReadOnly(DataGridView.Rows[rowIndex].DataBoundItem);
			}
			catch
			{
				return false;
			}
		}


       
		/// <summary>
		/// returns the read only state of the given row, however important, it is not sufficient to check only for
		/// the individual state of the row/ column cell combination. It is also important to check the property state of the entire
		/// grid , grid.dataSource, grid.coulmn, grid.line
		/// this method should be overrriden by the columns. this will in most cases, return ReadOnly. However if the grid is 
		/// somehow blocked out from editing, this method should return true.
		/// the reason it is sufficient to check the grid.ReadOnly or column.ReadOnly is not sufficient by itself, is because of the following:
        /// If the user right clicks on a cell, thereby bringing up a context menu, and then tabs, the tab event doesnt involve the cell.
		/// the grid has a real estate problem, which it solves by assigning the immediately visible cell that both has tab focus and 
		/// rightclick context menu (which binds to the cell that was clicked*, and populates the designated tab stop cell
		/// with this rather than using the tab key to identify the next cell to which focus is shifted.
		/// Therefore the only way to truly check the readonly state is to query the rows readonly state and return it.provided it is false.
		/// </summary>
		/// <param name="rowData">current row data where checking is  done</param>
		/// <returns></returns>
        public virtual bool IsReadOnly(object rowData)
        {
            //for now check the readonly state of the grid and the underlying column
            //as its not truly easy to check the cell or the row for readonlystate,
            //if the user has hit tab on the row.
            if (DataGridView.ReadOnly)
                return true;
            // The grid, column and row flags are checked first. CellEditable is consulted only
            // when none of them is read-only.
            if (ReadOnly)
                return true;
            if ((rowData is IDataGridRow) && ((IDataGridRow)rowData).ReadOnly)
                return true;

            if (CellEditable != null)
            {
                // The handler sets args.Valid. A result that is not valid means the cell is
                // read-only.
                GridValidEventArgs args = new GridValidEventArgs(rowData);
                CellEditable(this, args);
                return (!args.Valid);
            }
            return false;
        }


		/// <summary>
		/// Quick way of adding alternative values to the lookup table
		/// </summary>
		/// <param name="index">The ID</param>
		/// <param name="val">The internal value</param>
		public void AddExtraValues(int index, string val)
		{
			// Duplicate strings are allowed, and one ID can have several alternatives.
			if(!m_alternativeLookup.ContainsKey(index))
				m_alternativeLookup[index] = new List<string>();

			m_alternativeLookup[index].Add(val);
		}


		/// <summary>
		/// Method to parse and convert text to be pasted. 
		/// </summary>
		/// <param name="pastedText">The source string formatted by the active code page (ANSI) and returned as a Unicode string or an empty string if the data format that is contained in pastedText does not match the specified input format.</param>
		/// <param name="outValue"> When this method returns, contains the converted text as specified by the cell type in the class implementing the ISimplyPastableGridColumn interface.</param>
		/// <returns>True if the conversion succeeded, false otherwise</returns>
		public bool ConvertPasteString(string pastedText, out object outValue)
		{
			// remove periods and extra blank spaces in case the pasted in text is a formatted decimal

			string pastedtextString = ".";
			string spaceString = " ";
			// pastedText must not be null.
			string sPaste = pastedText.ToString();
			sPaste = sPaste.Trim();

			//remove spaces in pasted in value first
			int ipos = sPaste.IndexOf(spaceString);
			// Every space and period is removed, so " 1 000.00 " becomes "100000". Display strings
			// are stripped the same way before comparing.
			while (ipos != -1)
			{
				sPaste = sPaste.Remove(ipos, 1);
				ipos = sPaste.IndexOf(spaceString);
			}

			// remove periods in pasted in value

			ipos = sPaste.IndexOf(pastedtextString);
			while (ipos != -1)
			{
				sPaste = sPaste.Remove(ipos, 1);
				ipos = sPaste.IndexOf(pastedtextString);
			}

			//first check the alternative values
			foreach (KeyValuePair<int, List<string>> kvp in m_alternativeLookup)
			{
				foreach (string alt in kvp.Value)
				{
					if (String.Compare(sPaste, alt, true) == 0)
					{
						outValue = kvp.Key;
						return true;
					}
				}
			}

			//loop throught the aplicable display values and see if it matches
			foreach (ListItemBase item in Items)
			{
				string sDisplay = item.DisplayString.ToString();
				sDisplay = sDisplay.Trim().Replace(spaceString, "").Replace(pastedtextString, "");
				if (String.Compare(sPaste, sDisplay, true) == 0)
				{
					// The first matching item wins.
					outValue = item.ID;

					return true;
				}
			}
			//failed to get it
			outValue = null;
			return false;
		}

		/// <summary>
		/// the method converts the given value into a string which will be copies on clipboard
		/// </summary>
		/// <param name="outValue">The item ID</param>
		/// <param name="cell">The cell holding the items</param>
		/// <param name="CopyString">The display string of the matching item</param>
		/// <returns></returns>
		public bool ConvertCopyString(int outValue, DataGridViewCell cell, out string CopyString)
		{
			// Only ComboCell items are searched. Any other cell gives false with a null string.
			ComboCell combocell = cell as ComboCell;

			if (combocell != null)
			{
				foreach (ListItemBase item in combocell.Items)
				{
					if (item.ID == outValue)
					{
						CopyString = item.DisplayString.ToString();
						return true;

					}
				}
			}

			CopyString = null;
			return false;
		} 

		#endregion
	}
}
