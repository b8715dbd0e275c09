using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Privolia.UI.Controls.Data;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// Summary description for TextGridColumnInfo.
	/// </summary>
	public class TextGridColumnInfo :GridColumnInfo
	{
		// default text column value
		private GridEventHandler				m_cellValidated				= null;
		private GridEventHandler				m_cellBeforeEdit			= null;
		private GridEventHandler				m_cellFormatting			= null;
		private GridValidEventHandler			m_cellValidating			= null;
		private GridValidEventHandler			m_cellSkip					= null;
		private GridValidEventHandler			m_cellEditable				= null;
		private GridEventHandler				m_cellValueChanged			= null;

		/// <summary>
		/// By default text entries are limited to 256 characters.
		/// </summary>
		private short							m_maxLength					= 256;
		private int 							m_minimumWidth              = 2;
		private	GridViewTriState				m_wrapMode					= GridViewTriState.False;
		private bool							m_skipReadOnlyCell			= false;
        private bool                            m_frozen                    = false;

		// status string
		private string							m_statusString				= null;
		private string							m_lockedStatString			= null;

        // additional property for state
		private string							m_stateDataPropertyName		= null;
		/// <summary>
		/// A value of -1 means no boolean column is tied to a state cell click.
		/// </summary>
		private int								m_boolColumnIdCellClick		= -1;
		private Color							m_trueStateColor;
		private Color							m_falseStateColor;

        // additional properties for state column
        private Color							m_trueStateBackColor;
		private Color							m_falseStateBackColor;
		private string							m_falseStateText;
		private Image							m_falseStateIcon;


		public TextGridColumnInfo()
		{
			GridColumnType = ColumnType.TextColumn;
			DataAlign = GridColumnAlign.Left;
			// StatusString starts out empty rather than null; StatusStringLocked keeps its null
			// default.
			StatusString = "";
		}

		//
		// Wrap Mode?
		//
		public GridViewTriState WrapMode
		{
			get {return m_wrapMode;}
			set {m_wrapMode = value;}
		}

		// 
		// Max Length
		//
		public short MaxLength
        {
			get {return m_maxLength;}
			set { m_maxLength = value; }
		}

        //
        // Minimum Column Width
        //
        public int MinimumWidth
        {
            get { return m_minimumWidth; }
            set { m_minimumWidth = value; }
        }

		//
		// Skip readonly Cell
		// 
		public bool SkipReadOnlyCell
		{
			get {return m_skipReadOnlyCell;}
			set {m_skipReadOnlyCell = value;}
		}

		//----------------------------------------------------------------------
		// Cell specific events.
		//----------------------------------------------------------------------
		#region Possible Delegates to Implement
		//
		// Cell has been validated
		//
		public GridEventHandler CellValidated
		{
			get {return m_cellValidated;}
			set {m_cellValidated = value;}
		}

		//
		// Cell about to enter edit mode.
		//
		public GridEventHandler CellBeforeEdit
		{
			get {return m_cellBeforeEdit;}
			set {m_cellBeforeEdit = value;}
		}

		//
		// About to display this cell.
		//
		public GridEventHandler CellFormatting
		{
			get {return m_cellFormatting;}
			set {m_cellFormatting = value;}
		}

		//
		// Validate new data 
		// Return false to cancel the entry.
		//
		public GridValidEventHandler CellValidating
		{
			get {return m_cellValidating;}
			set {m_cellValidating = value;}
		}

		//
		// Skip this cell ?
		//
		public GridValidEventHandler CellSkip
		{
			get {return m_cellSkip;}
			set {m_cellSkip = value;}
		}

		//
		//Decide this cell is editable or not
		// 
		public GridValidEventHandler CellEditable
		{
			get {return m_cellEditable;}
			set {m_cellEditable = value;}
		}

		//
		// Cell value changed 
		//
		public GridEventHandler CellValueChanged
		{
			get {return m_cellValueChanged;}
			set {m_cellValueChanged = value;}
		}

		#endregion

		//
		// Status String
		//
		public string StatusString
		{
			get {return m_statusString;}
			set {m_statusString = value;}
		}

		//
		// Read Only Status String 
		//
		public string StatusStringLocked
		{
			get {return m_lockedStatString;}
			set {m_lockedStatString = value;}
		}

        //
        // Is the columns frozen? For invisible columns.
        //
        public bool Frozen
        {
            get { return m_frozen; }
            set { m_frozen = value; }
        }

        //
        // State Data Property Name
        //
        public string StateDataPropertyName
        {
            get { return m_stateDataPropertyName; }
            set { m_stateDataPropertyName = value; }
        }

        //
        // Click the state column to edit
        //
        public int BoolColumnIdCellClick
        {
            get { return m_boolColumnIdCellClick; }
            set { m_boolColumnIdCellClick = value; }
        }

        public Color TrueStateColor
        {
            get { return m_trueStateColor; }
            set { m_trueStateColor = value; }
        }

        public Color FalseStateColor
        {
            get { return m_falseStateColor; }
            set { m_falseStateColor = value; }
        }

        public Color TrueStateBackColor
        {
            get
            {
                return m_trueStateBackColor;
            }
            set
            {
                m_trueStateBackColor = value;
            }
        }

        public Color FalseStateBackColor
        {
            get
            {
                return m_falseStateBackColor;
            }
            set
            {
                m_falseStateBackColor = value;
            }
        }
        public string FalseStateText
        {
            get
            {
                return m_falseStateText;
            }
            set
            {
                m_falseStateText = value;
            }
        }
        public Image FalseStateIcon
        {
            get
            {
                return m_falseStateIcon;
            }
            set
            {
                m_falseStateIcon = value;
            }
        }    
    }

	public class NumberGridColumnInfo : TextGridColumnInfo
	{
		private string				m_unboundDataProperty;
		private bool				m_showZerosAsEmpty = false;

		public NumberGridColumnInfo()
		{
			GridColumnType = ColumnType.NumberColumn;
		}

		//
		// Do not display zeros in this cell
		// 
		public bool ShowZeroAsEmpty
		{
			get {return m_showZerosAsEmpty;}
			set {m_showZerosAsEmpty = value;}
		}

        // if column has a NO model property, then we can store it in unbounddata field. 
        // we are using the field value only in the column
        public string UnboundDataProperty
        {
            get { return m_unboundDataProperty; }
            set { m_unboundDataProperty = value; }
        }
	}

	public class ImageNumberGridColumnInfo : NumberGridColumnInfo
	{
		public ImageNumberGridColumnInfo()
		{
			GridColumnType = ColumnType.ImageNumberColumn;
		}

		public string ImageFileName { get; set; }
	}

	//
	// Within the context of the data grid, this
	// will appear like a combo box.
	//
	public class DropdownTextGridColumnInfo : TextGridColumnInfo
	{
		public DropdownTextGridColumnInfo()
		{
			GridColumnType = ColumnType.DropdownTextColumn;
			DataAlign = GridColumnAlign.Left;
		}
	}

	//
	// Bilingual - Text Column
	//
	public class BilingualTextGridColumnInfo : TextGridColumnInfo
	{
		private string			m_bilingualModelName;

		public BilingualTextGridColumnInfo()
		{
			GridColumnType = ColumnType.BilingualTextColumn;
			DataAlign = GridColumnAlign.Left;
		}

		// 
		// Name of the IBilingualModel
		//
		public string BilingualModelName 
		{
			get {return m_bilingualModelName;}
			set {m_bilingualModelName = value;}
		}

	}
	//
	// Simply Grid - Select column ability.
	//
	public class SelectColumnInfo : TextGridColumnInfo
	{
		string					m_unboundProperty;
		ListItemCollection		m_listItems;
		string					m_recordName;
		GridEventHandler		m_buildList;
		bool					m_combineWithDash;
		bool					m_resetIfInvalid;
		bool					m_showImageLeft;
		bool					m_useBilingual;
		
		/// <summary>
		/// These are tab positions used across the Select Form.
		/// </summary>
		int[]					m_tabStops;						// Tabs across Select Form

		bool					m_allowValueNotInList = false;		// Allow cell values that don't exist in the list.
		string					m_notInListProperty   = "";		// Model Not In List Value
		bool					m_setToNextCell = true;				// Should we set the focus to the next cell
		bool					m_showImageForReadOnly = false;		// Force to show the image on the right handside if the column is readonly
		

		public SelectColumnInfo()
		{
			GridColumnType = ColumnType.SelectColumn;
		}


		// Allow the Cell to change the value to one not in the list?
		//
		public bool AllowValueNotInList
		{
			get {return m_allowValueNotInList;}
			set {m_allowValueNotInList = value;}
		}

		public string NotInListProperty
		{
			get {return m_notInListProperty;}
			set {m_notInListProperty = value;}
		}

		//
		// Should data be combined with dash ?
		//
		public bool CombineWithDash
		{
			get {return m_combineWithDash;}
			set {m_combineWithDash = value;}
		}

		public string UnboundProperty
		{
			get {return m_unboundProperty;}
			set {m_unboundProperty = value;}
		}

		//
		// List of items to build
		//
		public ListItemCollection ListItems
		{
			get {return m_listItems;}
			set {m_listItems = value;}
		}

		//
		// Record Name
		//
		public string RecordName
		{
			get {return m_recordName;}
			set {m_recordName = value;}
		}

		//
		// Build ability.
		//
		public GridEventHandler BuildList
		{
			get {return m_buildList;}
			set {m_buildList = value;}
		}

		public bool ResetIfInvalid
		{
			get {return m_resetIfInvalid;}
			set {m_resetIfInvalid = value;}
		}

		//
		// Show image to the left
		//
		public bool ShowImageLeft
		{
			get {return m_showImageLeft;}
			set {m_showImageLeft = value;}
		}

		//
		// Use bilingual support ?
		//
		public bool UseBilingual
		{
			get {return m_useBilingual;}
			set {m_useBilingual = value;}
		}

		public bool SetToNextCell
		{
			get {return m_setToNextCell;}
			set {m_setToNextCell = value;}
		}

		//
		// Set in Data Grid.
		// 
		public int[] TabStops
		{
			get
			{
				return m_tabStops;
			}
			set
			{
				m_tabStops = value;
			}
		}
		// flag specifies the column will always show the image if the column is readonly. 
		public bool ShowImageForReadOnly
		{
			get { return m_showImageForReadOnly; }
			set { m_showImageForReadOnly = value; }
		}
		// for embedded column's use only 
		// need to split the Select Form Height, Width, and windows id because we are just using a string parameter in constructor
		public int SelectFormHeight { get; set; }
		public int SelectFormWidth { get; set; }
		public string WindowId { get; set; }

    }

	//	
	// DoubleGridColumnInfo
	//
	public class DoubleGridColumnInfo : TextGridColumnInfo
	{
		private short		m_decimals = 2;
		/// <summary>
		/// The default format code is 4 and the default is 2 decimal places.
		/// </summary>
		private uint		m_format = 4;
		private bool		m_useGridViewFormat = true;
		private bool		m_zeroAsBlank;
		private bool		m_allowNegative = true;
        /// <summary>
        /// An empty filter is the default.
        /// </summary>
        private string      m_columnFilterForTotal  = String.Empty;

		public DoubleGridColumnInfo()
		{
			GridColumnType = ColumnType.DoubleGridColumn;
			DataAlign = GridColumnAlign.Right;
		}

		//
		// Decimal places 
		//
		public short Decimals
		{
			get {return m_decimals;}
			set {m_decimals = value;}
		}

		//
		// Format to use.
		//
		public uint Format
		{
			get {return m_format;}
			set {m_format = value;}
		}

		//
		// Use format of grid view ?
		//
		public bool UseGridViewFormat
		{
			get {return m_useGridViewFormat;}
			set {m_useGridViewFormat = value;}
		}

		public bool ZeroAsBlank
		{
			get {return m_zeroAsBlank;}
			set {m_zeroAsBlank = value;}
		}

		//
		// allow negative dollar amounts?
		//
		public bool AllowNegative
		{
			get {return m_allowNegative;}
			set {m_allowNegative = value;}
		}

        public string ColumnFilterForTotal
        {
            get { return m_columnFilterForTotal; }
            set { m_columnFilterForTotal = value; }
        }
	}

	//	
	// MoneyGridColumnInfo 
	//
	public class MoneyGridColumnInfo : DoubleGridColumnInfo
	{
        private ICurrencyInfo m_currency;
		private bool		m_showSymbol = false;
		private bool		m_showForeignSymbol = false;
		private bool		m_useForeignDecplace = false;

		public MoneyGridColumnInfo()
		{
			GridColumnType = ColumnType.MoneyColumn;
		}

		//
		// Currency unit to display in cell.
		//
        public ICurrencyInfo Currency
		{
			get {return m_currency;}
			set {m_currency = value;}
		}

		//
		// Symbol in front of value
		//
		public bool ShowSymbol
		{
			get {return m_showSymbol;}
			set {m_showSymbol = value;}
		}

		//
		// Show Foreign on Home
		//
		public bool ShowForeignSymbol
		{
			get {return m_showForeignSymbol;}
			set {m_showForeignSymbol = value;}
		}

		//
		// Use Foreign Decimal.
		//
		public bool UseForeignDecplace
		{
			get {return m_useForeignDecplace;}
			set {m_useForeignDecplace = value;}
		}
	}

	public class ImageGridColumnInfo : TextGridColumnInfo
	{
		private bool		m_cellImageTransparent;
		private string		m_cellImageFileName				= null;
		private string		m_cellImageFileNameAlt			= null;

		public ImageGridColumnInfo()
		{
			GridColumnType = ColumnType.ImageGridColumn;
		}

		//
		// Image file name to use with this column
		//
		public string CellImageFileName
		{
			get {return m_cellImageFileName;}
			set {m_cellImageFileName = value;}
		}
	
		//
		// Alternative Image file name to use with this column
		//
		public string CellImageFileNameAlt
		{
			get {return m_cellImageFileNameAlt;}
			set {m_cellImageFileNameAlt = value;}
		}

		//
		// Is Image transparent.
		//
		public bool CellImageTransparent
		{
			get {return m_cellImageTransparent;}
			set {m_cellImageTransparent = value;}
		}
	}

	public class MultiImageGridColumnInfo : ImageGridColumnInfo
	{
		/// <summary>
		/// Both maps start empty, so lookups work before anything is assigned; each maps an int key
		/// to a file name or status text.
		/// </summary>
		private Dictionary<int, string>	m_imageFiles	= new Dictionary<int, string>();
		private Dictionary<int, string> m_statusStrings	= new Dictionary<int, string>();

		public MultiImageGridColumnInfo()
		{
			GridColumnType = ColumnType.MultiImageColumn;
		}

		public Dictionary<int, string> ImageFiles
		{
			 get {return m_imageFiles;}
			 set {m_imageFiles = value;}
		}

		public Dictionary<int, string> StatusStrings
		{
			get {return m_statusStrings;}
			set {m_statusStrings = value;}
		}
	}

	//
	// GridBoolean
	//
	public class BooleanGridColumnInfo : TextGridColumnInfo
	{
		/// <summary>
		/// Row selection and a bool column cannot both be on.
		/// </summary>
		private bool					m_doRowSelection				= false;					// Row selection and bool are mutually exclusive
		private bool					m_checkUncheckAll				= false;
		private bool					m_allowUnselectAll				= true;						// allow the user to unselect all rows at once
		private GridValidEventHandler	m_validateRowDataOnHeaderClick	= null;						// used to validate the row before selected
		private GridValidEventHandler	m_checkMarkAllRowsOnHeaderClick = null;
		private GridEventHandler		m_beforeHeaderClick				= null;
		private GridEventHandler		m_afterHeaderClick				= null;
		private GridEventHandler		m_selectAllHandler				= null;
		private GridEventHandler		m_cellClicked					= null;						// fires when the cell is clicked
		private GridEventHandler		m_beforeCellValidating			= null;						// fires on begin editing -> value != null


		public BooleanGridColumnInfo()
		{
			GridColumnType = ColumnType.BooleanGridColumn;
		}

		//
		// Cell Clicked method.
		//
		public GridEventHandler CellClicked
		{
			get {return m_cellClicked;}
			set {m_cellClicked = value;}
		}

		//
		// Set RowSelection mode?
		// Setting this to true will display the select all / unselect all buttons.
		// At this time, only one grid can have row selection at a time.
		//
		public bool DoRowSelection
		{
			get {return m_doRowSelection;}
			set {m_doRowSelection = value;}
		}

		//
		// Display check / uncheck all.
		//
		public bool CheckUncheckAll
		{
			get {return m_checkUncheckAll;}
			set {m_checkUncheckAll = value;}
		}

        public bool AllowUnselectAll
        {
            get { return m_allowUnselectAll; }
            set { m_allowUnselectAll = value; }
        }


		public GridValidEventHandler ValidateRowDataOnHeaderClick
		{
			get {return m_validateRowDataOnHeaderClick;}
			set {m_validateRowDataOnHeaderClick = value;}
		}

		public GridValidEventHandler CheckMarkAllRowsOnHeaderClick
		{
			get {return m_checkMarkAllRowsOnHeaderClick;}
			set {m_checkMarkAllRowsOnHeaderClick = value;}
		}

		public GridEventHandler BeforeHeaderClick
		{
			get {return m_beforeHeaderClick;}
			set {m_beforeHeaderClick = value;}
		}

		public GridEventHandler AfterHeaderClick
		{
			get {return m_afterHeaderClick;}
			set {m_afterHeaderClick = value;}
		}

		public GridEventHandler SelectAllHandler
		{
			get {return m_selectAllHandler;}
			set {m_selectAllHandler = value;}
		}

		public GridEventHandler BeforeCellValidating
		{
			get {return m_beforeCellValidating;}
			set {m_beforeCellValidating = value;}
		}
	}

	//
	// Date
	//
	public class DateGridColumnInfo : TextGridColumnInfo
	{
        private SimplyBaseDate m_columnDate = null;
		private bool					m_alertOnBadFormat = false;
		private bool					m_checkFormatWhenNull=true;

        /// <summary>
        /// The date object passed in is kept as ColumnDate and is not copied here.
        /// </summary>
        public DateGridColumnInfo(SimplyBaseDate date)
		{
			GridColumnType = ColumnType.DateGridColumn;
			ColumnDate = date;
		}

		//
		// Column Date 
		//
        public SimplyBaseDate ColumnDate
		{
			get {return m_columnDate;}
			set {m_columnDate = value;}
		}

		//
		// Display alert message box if date isn't taken
		//
		public bool AlertOnBadFormat
		{
			get {return m_alertOnBadFormat;}
			set {m_alertOnBadFormat = value;}
		}

		//
		// Check formatting when date is NULL.
		//
		public bool CheckFormatWhenNull
		{
			get {return m_checkFormatWhenNull;}
			set {m_checkFormatWhenNull = value;}
		}

        // indicate whether it's needed to display the time portion in the time column 
        public bool ShowTime { get; set; }
	}

	//
	// Check Box Column Info
	//
	public class CheckBoxColumnInfo : BooleanGridColumnInfo
	{
		private bool					m_updateOnClick = false;
        private CBHeaderType            m_headerType = CBHeaderType.Text;

		/// <summary>
		/// The explicit short values let the header type be stored as a number.
		/// </summary>
		public enum CBHeaderType : short
		{
			Text = 0,
			CheckBox = 1,
			Image = 2
		}

		public CheckBoxColumnInfo()
		{
			GridColumnType = ColumnType.CheckBoxColumn;
		}

		//
		// If checkbox is clicked, update model ?
		//
		public bool UpdateOnClick
		{
			get {return m_updateOnClick;}
			set {m_updateOnClick = value;}
		}

        //
        // Header type
        //
        public CBHeaderType HeaderType
        {
            get { return m_headerType; }
            set { m_headerType = value; }
        }

        public string WarningProperty { get; set; }

        public List<string> ImageFiles { get; set; }

        public string StatusProperty { get; set; }
	}

	//
	// Compressed path column info
	//
	public class CompressedPathGridColumnInfo : TextGridColumnInfo
	{
		public CompressedPathGridColumnInfo()
		{
			GridColumnType = ColumnType.CompressedPathColumn;
		}
	}

	//
	// Combo Box column info
	//
	public class ComboBoxColumnInfo : GridColumnInfo
	{
		private	ListItemCollection			m_listItems;
		private string						m_displayMember;
		private string						m_valueMember;
		/// <summary>
		/// Like text columns, combo columns have a default minimum width of 2.
		/// </summary>
		private int 						m_minimumWidth = 2;

		public ComboBoxColumnInfo()
		{
			GridColumnType = ColumnType.ComboBoxColumn;
		}

        public int MinimumWidth
        {
            get { return m_minimumWidth; }
            set { m_minimumWidth = value; }
        }

		//
		// List Items.
		//
		public ListItemCollection ListItems
		{
			get {return m_listItems; }
			set {m_listItems = value;}
		}

		//
		// Display member string.
		//
		public string DisplayMember
		{
			get {return m_displayMember;}
			set {m_displayMember = value;}
		}

		//
		// Value member string.
		//
		public string ValueMember
		{
			get {return m_valueMember;}
			set { m_valueMember = value; }
		}
	}
}
