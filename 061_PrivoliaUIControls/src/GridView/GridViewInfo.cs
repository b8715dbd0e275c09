/*
 * Keeps the column descriptions for one grid and saves and restores the user's column layout
 * through a user container obtained from a shared support singleton. Save writes one column state
 * per column, in display order, holding the column ID and width. Load reads those states back and
 * uses each state's position in the list as that column's display index. Columns with no saved
 * state are either hidden and later put back next to the column they followed, or shown at default
 * width after the saved ones. Default order and widths are captured with SetDefaultDisplayOrder
 * and SetWidthsAsDefault, and RestoreGridColumns reapplies them.
 */
using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.DataTypes.Interfaces;

namespace Privolia.UI.Controls.GridView
{
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

    /// <summary>
    /// This class is to manage the columns in a grid view control. It creates a collection of GridColumnInfo objects that describe the properties and data source
    /// of each column. It includes methods that allow displaying both raw and formatted data (but the formatted display might be removed)
    /// </summary>
    public class GridViewInfo
   {
      /// <summary>
      /// GridViewInfo
      /// </summary>
      public GridViewInfo()
      {
         // ColumnList has no setter, so this list is the one instance the object works on for its
         // whole life.
         m_columnList = new List<GridColumnInfo>();
         // LoadGridViewInfo and RestoreGridViewInfo run whatever these public delegates hold, so
         // they call LoadGridColumns and RestoreGridColumns until a caller assigns others.
         LoadGridColumnsDelegate = new GridOperation(LoadGridColumns);
         RestoreGridColumnsDelegate = new GridOperation(RestoreGridColumns);
      }
      /// <summary>
      /// ID
      /// </summary>
      public int ID
      {
         get { return m_id; }
         set { m_id = value; }
      }
      private int m_id;
        /// <summary>
        /// DataSource
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; }
        }

        private object m_dataSource;
        /// <summary>
        /// ColumnList
        /// </summary>
        public List<GridColumnInfo> ColumnList
        {
            get { return m_columnList; }
        }

        private List<GridColumnInfo> m_columnList;
        /// <summary>
        /// ZeroShowAsBlank
        /// </summary>
        public bool ZeroShowAsBlank
        {
            get { return m_isZeroBlank; }
            set { m_isZeroBlank = value; }
        }
        private bool m_isZeroBlank;
        /// <summary>
        /// LineValidating
        /// </summary>
        public GridValidEventHandler LineValidating
        {
            get { return m_lineValidating; }
            set { m_lineValidating = value; }
        }
        private GridValidEventHandler m_lineValidating = null;

        /// <summary>
        /// Name of method to call to load this GridViewInfo's column info
        /// </summary>
        public delegate void GridOperation();
        /// <summary>
        /// LoadGridColumnsDelegate
        /// </summary>
        public GridOperation LoadGridColumnsDelegate;
        /// <summary>
        /// RestoreGridColumnsDelegate
        /// </summary>
        public GridOperation RestoreGridColumnsDelegate;

        /// <summary>
        /// Provides the instance from which to retrieve and save field data (fields transaction)
        /// </summary>
        public ValidatingComponent DataBindingInstance
        {
            get
            {
                return m_dataBindingInstance;
            }
            set
            {
                m_dataBindingInstance = value;
            }
        }
        private ValidatingComponent m_dataBindingInstance = null;
        /// <summary>
        /// UseCharacterWidth
        /// </summary>
        public bool UseCharacterWidth
        {
            get { return m_useCharacterWidth; }
            set { m_useCharacterWidth = value; }
        }
        /// <summary>
        /// When set, Save stores widths as character counts and Load multiplies them back by
        /// CharacterWidth, so a width of 95 with CharacterWidth 7 is saved as 14 and restored as
        /// 98.
        /// </summary>
        private bool m_useCharacterWidth = false;
        /// <summary>
        /// CharacterWidth
        /// </summary>
        public int CharacterWidth
        {
            get { return m_characterWidth; }
            set { m_characterWidth = value; }
        }
        private int m_characterWidth = 0;
        /// <summary>
        /// StoreContainerSize
        /// </summary>
        public bool StoreContainerSize
        {
            get { return m_storeContainerSize; }
            set { m_storeContainerSize = value; }
        }
        /// <summary>
        /// When true, Save writes a (0, 0) entry first, Load fails if no states exist, and
        /// FindColumnStateByColumnID starts counting positions at -1 so that entry takes no display
        /// slot.
        /// </summary>
        private bool m_storeContainerSize = false;
        /// <summary>
        /// When true, Save also writes hidden columns, and because Load shows every column it finds
        /// a state for, such columns come back visible.
        /// </summary>
        private bool m_saveHiddenColumns = false;
        /// <summary>
        /// SaveHiddenColumns
        /// </summary>
        public bool SaveHiddenColumns
        {
            get { return m_saveHiddenColumns; }
            set { m_saveHiddenColumns = value; }
        }
        /// <summary>
        /// Load and Save copy this, ScreenHeight, ScreenDPI and ID into the user container in the
        /// same way, each cast to short.
        /// </summary>
        private int m_screenWidth = 0;
        /// <summary>
        /// ScreenWidth
        /// </summary>
        public int ScreenWidth
        {
            get { return m_screenWidth; }
            set { m_screenWidth = value; }
        }
        private int m_screenHeight = 0;
        /// <summary>
        /// ScreenHeight
        /// </summary>
        public int ScreenHeight
        {
            get { return m_screenHeight; }
            set { m_screenHeight = value; }
        }
        private int m_screenDPI = 0;
        /// <summary>
        /// ScreenDPI
        /// </summary>
        public int ScreenDPI
        {
            get { return m_screenDPI; }
            set { m_screenDPI = value; }
        }

       /// <summary>
       /// LoadGridViewInfo
       /// </summary>
       public void LoadGridViewInfo()
       {
           // Invoking the delegate throws NullReferenceException if a caller has set it to null.
           LoadGridColumnsDelegate();
       }
       /// <summary>
       /// LoadGridColumns
       /// </summary>
       public void LoadGridColumns()
       {
          // Load's true or false result is discarded here.
          Load();
       }
       /// <summary>
       /// RestoreGridViewInfo
       /// </summary>
       public void RestoreGridViewInfo()
       {
           RestoreGridColumnsDelegate();
       }
       /// <summary>
       /// SetDefaultDisplayOrder
       /// </summary>
       public void SetDefaultDisplayOrder()
       {
          // Numbers the columns by their current list position and records that number as the
          // default that RestoreDefaultDisplayOrder returns to.
          int tIndex = 0;
          foreach (GridColumnInfo column in ColumnList)
          {
            column.DisplayIndex = tIndex++;
            column.DefaultDisplayIndex = column.DisplayIndex;
          }
       }
       /// <summary>
       /// RestoreDefaultDisplayOrder
       /// </summary>
       public void RestoreDefaultDisplayOrder()
       {
          foreach (GridColumnInfo column in ColumnList)
          {
            // Only DisplayIndex changes; the list itself keeps its order until a caller sorts it.
            column.DisplayIndex = column.DefaultDisplayIndex;
          }
       }
       /// <summary>
       /// RestoreGridColumns
       /// </summary>
       public void RestoreGridColumns()
       {
          // Order is restored before widths; both read only the defaults stored on each column.
          RestoreDefaultDisplayOrder();
          RestoreDefaultWidths();
       }
       /// <summary>
       /// SaveGridColumns
       /// </summary>
       public void SaveGridColumns()
       {
          // Save is passed as a callback to the support object rather than called here.
          Sage50UIControlSupport.Instance.SaveGridColumns(Save);
       }
       /// <summary>
       /// SetWidthsAsDefault
       /// </summary>
       public void SetWidthsAsDefault()
       {
          foreach (GridColumnInfo column in ColumnList)
          {
             // Captures the current widths so a later RestoreDefaultWidths returns to them.
             column.DefaultWidth = column.Width;
          }
       }
       /// <summary>
       /// RestoreDefaultWidths
       /// </summary>
       public void RestoreDefaultWidths()
       {
          foreach (GridColumnInfo column in ColumnList)
          {
             column.Width = column.DefaultWidth;
          }
       }
       /// <summary>
       /// ResetColumnListDisplayIndex
       /// </summary>
       public void ResetColumnListDisplayIndex()
       {
          // Same numbering as SetDefaultDisplayOrder but leaves the defaults alone; Load ends with
          // this so display indexes match list positions.
          int tIndex = 0;
          foreach (GridColumnInfo column in ColumnList)
             column.DisplayIndex = tIndex++;
       }

       /// <summary>
       /// Load
       /// </summary>
       /// <returns>bool</returns>
       public bool Load()
       {
           // Builds the container exactly as Save does, then maps saved states onto columns,
           // removes hideable unsaved columns, sorts, reinserts them and renumbers.
           IUserContainer userContainer = Sage50UIControlSupport.Instance.CreateUserContainer();

           userContainer.UserId = Sage50UIControlSupport.Instance.GetCurrentUserID();
           userContainer.CntId = (short)ID;
           userContainer.StrLine = 1;
           userContainer.ScrWidth = (short)ScreenWidth;
           userContainer.ScrHeight = (short)ScreenHeight;
           userContainer.ScrDPI = (short)ScreenDPI;

           // On any of these conditions the method returns false before touching a column.
           if (userContainer.Load() == false ||
              (StoreContainerSize == true && userContainer.ColumnStates.Count == 0) ||
              ColumnList == null || ColumnList.Count == 0)
               return false;

           // First make copy of possible column states
           IColumnState columnState = null;
           int displayIndex = 0;

           List<Tuple<int, GridColumnInfo>> hiddenColumns = new List<Tuple<int, GridColumnInfo>>();

           // Unsaved columns that cannot hide get display indexes from here on, after every saved
           // position; e.g. with 3 states they take 3, 4, and so on.
           int idIndex = userContainer.ColumnStates.Count;
           // Sort the column list
           ColumnList.Sort(CompareColumnByDisplayIndex);

           // The list was sorted by the old display indexes, so lastDisplayedColumnID follows the
           // order the user last saw.
           int columnIndex = 0;
           int lastDisplayedColumnID = -1;
           while (columnIndex < ColumnList.Count)
           {
               GridColumnInfo columnInfo = ColumnList[columnIndex];

               // A match makes the column visible and takes its width and position from the saved
               // state.
               if (FindColumnStateByColumnID(columnInfo.ColumnID, userContainer.ColumnStates, out columnState, out displayIndex) == true)
               {
                   columnInfo.Hidden = false;
                   columnInfo.Width = columnState.ColumnSize;
                   if (UseCharacterWidth == true)
                       columnInfo.Width *= CharacterWidth;
                   // The display index is the state's position in the saved list, which Save wrote
                   // in display order.
                   columnInfo.DisplayIndex = displayIndex;
                   // Track last displayed column ID for columns that are newly inserted
                   lastDisplayedColumnID = columnInfo.ColumnID;
                }
               else
               {
                   // A hideable column with no saved state is taken out of the list and remembered
                   // with the ID of the column before it.
                   if (columnInfo.CanHide == true)
                   {
                       columnInfo.Hidden = true;
                       // The index is not advanced because RemoveAt moves the next column into
                       // this slot.
                       ColumnList.RemoveAt(columnIndex);
                       hiddenColumns.Add(new Tuple<int, GridColumnInfo>(lastDisplayedColumnID, columnInfo));
                       // Later hidden columns anchor to this one, so a run of hidden columns keeps
                       // its order when reinserted.
                       lastDisplayedColumnID = columnInfo.ColumnID;
                       // Just remove this from the column list because it has been hidden
                       continue;
                   }
                   
                   // A column that cannot hide is shown at its default width at the end of the
                   // saved order.
                   columnInfo.Hidden = false;
                   columnInfo.Width = columnInfo.DefaultWidth;
                   columnInfo.DisplayIndex = idIndex++;
               }
               // Go to next column
               columnIndex++;
           }

           // re-sort
           ColumnList.Sort(CompareColumnByDisplayIndex);

           // Hidden columns are processed in the order they were removed, so each anchor that is
           // itself a hidden column is already back in the list.
           foreach (var CIpair in hiddenColumns)
           {
               GridColumnInfo column = CIpair.Item2;
               lastDisplayedColumnID = CIpair.Item1;
               // -1 means no column preceded it, so it goes to the front.
               if (lastDisplayedColumnID == -1)
               {
                   // Insert this at the front of the list
                   ColumnList.Insert(0, column);
                   column = null;
                   continue;
               }

               // Looks for the anchor column and inserts right after it.
               columnIndex = 0;
               while (columnIndex < ColumnList.Count)
               {
                   GridColumnInfo currentColumn = ColumnList[columnIndex];
                   if (lastDisplayedColumnID == currentColumn.ColumnID)
                   {
                       // Found the column after which this column will be inserted
                       ColumnList.Insert(columnIndex + 1, column);
                       column = null;
                       break;
                   }
                   columnIndex++;
               }
               // If the anchor ID is not in the list the column is appended at the end.
               if (column != null)
               {
                   // Use the default order and place it at the end
                   ColumnList.Add(column);
                   column = null;
               }
           }

           // Renumbers 0 to n-1 in list order, closing gaps such as those left by the -1 offset.
           ResetColumnListDisplayIndex();

           return true;
       }

       /// <summary>
       /// Save
       /// </summary>
       public void Save()
       {
           // Container setup matches Load so the same saved record is written.
           IUserContainer userContainer = Sage50UIControlSupport.Instance.CreateUserContainer();

           userContainer.UserId = Sage50UIControlSupport.Instance.GetCurrentUserID();
           userContainer.CntId = (short)ID;
           userContainer.StrLine = 1;
           userContainer.ScrWidth = (short)ScreenWidth;
           userContainer.ScrHeight = (short)ScreenHeight;
           userContainer.ScrDPI = (short)ScreenDPI;

           // The Load result is ignored and all old states are cleared, so only the current layout
           // is written.
           userContainer.Load();
           userContainer.ColumnStates.Clear();

           if (StoreContainerSize == true)
           {
               // Push onto the list column state for container size
               userContainer.ColumnStates.Add(Sage50UIControlSupport.Instance.CreateColumnState(0, 0));
           }
           GridColumnInfo column = null;
           var count = ColumnList.Count;
           // Walks display indexes 0 to count-1; a column whose DisplayIndex is outside that range
           // is not saved, and for a duplicated index only the first match is.
           for (int columnIndex = 0; columnIndex < count; columnIndex++)
           {
               column = GetColumnByDisplayIndex(columnIndex);
               if (column != null)
               {
                   // Hidden columns are written only when SaveHiddenColumns is set.
                   if (column.Hidden == false || SaveHiddenColumns == true)
                   {

                       // Save the column width in character widths
                       int CWwidth = column.Width;
                       // Rounds to the nearest character count; CharacterWidth 0 leaves the pixel
                       // width as is.
                       if (UseCharacterWidth == true && CharacterWidth != 0)
                           CWwidth = (int)Math.Round(((double)column.Width / (double)CharacterWidth));

                       userContainer.ColumnStates.Add(Sage50UIControlSupport.Instance.CreateColumnState(column.ColumnID, CWwidth));
                    }
               }
           }

           userContainer.Save();
        }


      /// <summary>
      /// GetColumnByColumnID
      /// </summary>
      /// <param name="columnID">columnID</param>
      /// <returns>GridColumnInfo</returns>
      public GridColumnInfo GetColumnByColumnID(int columnID)
      {
         // Returns the first column with that ID, or null when none matches.
         foreach (GridColumnInfo column in ColumnList)
         {
            if (column.ColumnID == columnID)
               return column;
         }
         return null;
      }

      /// <summary>
      /// CompareColumnByDisplayIndex
      /// </summary>
      /// <param name="column1">column1</param>
      /// <param name="column2">column2</param>
      /// <returns>int</returns>
      public static int CompareColumnByDisplayIndex(GridColumnInfo column1, GridColumnInfo column2)
      {
         // Orders by ascending DisplayIndex; List.Sort is unstable, so columns with equal indexes
         // may change places.
         if (column1.DisplayIndex < column2.DisplayIndex)
            return -1;
         if (column1.DisplayIndex == column2.DisplayIndex)
            return 0;
         return 1;
      }

        /// <summary>
        /// Returns the matching state and its display index, taken from its position in the list.
        /// </summary>
        private bool FindColumnStateByColumnID(int columnID, List<IColumnState> columnStates, out IColumnState columnStateFound, out int displayIndex)
        {
            columnStateFound = null;
            displayIndex = 0;

            // With StoreContainerSize the placeholder is at position 0, so states [(0,0), (5,w),
            // (2,w)] give column 5 index 0 and column 2 index 1.
            int displayIndexUse = (StoreContainerSize == true) ? -1 : 0;
            foreach (IColumnState state in columnStates)
            {
                if (state.ColumnId == columnID)
                {
                    columnStateFound = state;
                    displayIndex = displayIndexUse;
                    return true;
                }
                displayIndexUse++;
            }
            return false;
        }

       /// <summary>
       /// Returns the first column with that display index, or null when none has it.
       /// </summary>
       private GridColumnInfo GetColumnByDisplayIndex(int displayIndex)
       {
          foreach (GridColumnInfo column in ColumnList)
          {
            if (column.DisplayIndex == displayIndex)
               return column;
          }
          return null;
       }

    }
}
