using System.Windows.Forms;
using System;
using System.Text;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// ButtonColumn - contains a cell with a button; the column is not sortable.
	/// </summary>

	 public class ButtonColumn : DataGridViewButtonColumn, IStatusString, ISimplyGridColumn, ISimplyAdjustableGridColumn
	{
		#region Variables
		private int m_columnID;
		private string m_statusString;
		private string m_headerTextFile;
		private string m_headerTextID;
		private bool m_required = false;
		private ColumnDrillInfo m_columnDrillInfo = null;

		private bool m_originalReadOnly = false;
		private bool m_greyoutReadOnly = false;
		#endregion
		#region Public methods
		public ButtonColumn()
		{
			m_statusString = "";
			m_headerTextFile = "";
			m_headerTextID = "";

			// Button cells hold no comparable data, so sorting is turned off.
			SortMode = DataGridViewColumnSortMode.NotSortable;
			HeaderAlignment = HorizontalAlignment.Center;
		}

		/// <summary>
		/// The header text is looked up once here and again whenever the file or the id changes.
		/// </summary>
		public ButtonColumn(string labelTextFile, string labelTextID): this()
		{
			m_headerTextFile = labelTextFile; 
			m_headerTextID = labelTextID;
			UpdateHeaderText();
		}
		#endregion

		#region Implementation of ISimplyGridColumn

        public DataGridViewColumn DataGridViewColumn
        {
            get { return this; }
        }
		public int ColumnID
		{
			get { return m_columnID; }
			set { m_columnID = value; }
		}

        public bool GreyoutReadOnly
        {
            get { return m_greyoutReadOnly; }
            set { m_greyoutReadOnly = value; }
        }

		 public HorizontalAlignment DataAlignment
		 {
			 set
			 {
				 DefaultCellStyle.Alignment = ConvertAlignment(value);
			 }
		 }
		 public HorizontalAlignment HeaderAlignment
		 {
			 set
			 {
				HeaderCell.Style.Alignment = ConvertAlignment(value);
			 }
		 }
		 public string HeaderTextStringFile
		 {
			 get { return m_headerTextFile; }
			 set { m_headerTextFile = value;
				UpdateHeaderText(); }
		 }
		 public string HeaderTextStringID
		 {
			 get { return m_headerTextID; }
			 set
			 { 
				 m_headerTextID = value;
				 UpdateHeaderText();
			 }
		 }
		 /// <summary>
		 /// Name of the property the cell values are bound to. Override this property in views that 
		 /// need a different property.
		 /// </summary>
		 protected virtual string ValuePropertyName
		 {
			 get { return DataPropertyName; }
		 }
		
		public string StatusString
		{
			get{return m_statusString;}
			set{m_statusString = value;}
		}

		public ColumnDrillInfo ColumnDrillInfo
		{
			get { return m_columnDrillInfo; }
			set { m_columnDrillInfo = value; }
		}

		/// <summary>
		/// Button cells are never read-only, whatever the row or the grid state.
		/// </summary>
		public bool IsReadOnly(int rowIndex)
		{
			return (false);
		}

		public bool IsReadOnly(object row)
		{
			return false;
		}
		
		/// <summary>
		/// When true, cell can be tabbed into even if the row is read only
		/// </summary>
		public bool Required
		{
			get { return m_required; }
			set { m_required = value; }
		}

		/// <summary>
		/// This just determines if the column should be read only from the 'get go'
		/// This is required because many of the "SetDefaultXXXX" methods will set the 
		/// columns to be read only all the time...This way we can cache whether a column 
		/// should be read only as we are processing each column
		/// </summary>
		public bool OriginalReadOnly
		{
			get { return m_originalReadOnly; }
			set { m_originalReadOnly = value; }
		}

		/// <summary>
		/// Determine whether we can tab to a read only cell (should not implemen for default OP columns - only generic ones)
		/// </summary>
		/// <param name="rowIndex"></param>
		public bool CanTabWhenReadOnly(int rowIndex)
		{
			// If they pass in a good index
			if (rowIndex >= 0  &&
				rowIndex < DataGridView.Rows.Count)
			{
				return CanTabWhenReadOnly(DataGridView.Rows[rowIndex].DataBoundItem);
			}
			else return false;
		}

		public virtual bool CanTabWhenReadOnly(object rowData)
		{
			return false;
		}
		#endregion
		#region Private Methods
		
		private DataGridViewContentAlignment ConvertAlignment(HorizontalAlignment alignment)
		{
			if (alignment == HorizontalAlignment.Center)
				return DataGridViewContentAlignment.MiddleCenter;
			else if(alignment == HorizontalAlignment.Right)
				return DataGridViewContentAlignment.MiddleRight;
			else
				return DataGridViewContentAlignment.MiddleLeft;
		}

		private void UpdateHeaderText()
		{
			// The header text changes only when both the file and the id are non-empty; until then
			// any earlier HeaderText stays in place.
			if ((m_headerTextID != null)
				&& (m_headerTextID != "")
				&& (m_headerTextFile != null)
				&& (m_headerTextFile != ""))
					HeaderText = Sage50UIControlSupport.Instance.GetString(m_headerTextFile, m_headerTextID);
		}
		#endregion
	}
}
