/*
 * Builds and configures WinForms grid columns from descriptor objects, and sizes them. A grid is
 * first set up from its GridViewInfo: data source, zero display, colour schema and line validator.
 * Its columns are then created from info.ColumnList, in list order. CreateGridColumn picks a
 * column class from each descriptor's GridColumnType and hands it to a matching Initialize*
 * method. These initializers chain: most call InitializeTextGridColumn, which calls
 * InitializeGridColumn for the settings every column shares, and each then adds its own type's
 * settings. Separate helpers apply grouping, push a currency to money columns, measure a character
 * width through GDI and share a width among columns by fill weight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Helper class for grid view
    /// </summary>
    public static class GridViewUtility
    {
        /// <summary>
        /// Setup must run before the columns are built. An auto-filter column wraps grid.DataSource
        /// in a BindingSource, and a later SetupGridView would overwrite that wrapper with
        /// info.DataSource. The columns are also built from info after LoadAndSetupGridView has
        /// called info.LoadGridViewInfo.
        /// </summary>
        public static void LoadAndInitializeGridView(SimplyGridView grid, GridViewInfo info, FormWithGridView window, ModelWithGridView model)
        {
            LoadAndSetupGridView(grid, info, window, model);
            CreateGridColumns(grid, info);
        }

        /// <summary>
        /// Initialize the grid when the grid view information is constructed by developer
        /// </summary>
        public static void InitializeGridView(SimplyGridView grid, GridViewInfo info)
        {
            SetupGridView(grid, info);
            CreateGridColumns(grid, info);
        }

        /// <summary>
        /// Does nothing when PrimaryGrouping is null. Grid columns are matched to descriptors by
        /// DisplayIndex (their shown position), not by their index in the Columns collection.
        /// Example: primary DisplayIndex 2 and a secondary list holding DisplayIndex 4. The column
        /// shown at 2 becomes the primary grouping and keeps its sort mode. The one at 4 is added
        /// as a secondary grouping and made NotSortable, and every other column is also made
        /// NotSortable.
        /// </summary>
        public static void InitializeGroupGridView(SimplyGroupGridView grid, GroupGridViewInfo info)
        {
            if (info.PrimaryGrouping != null)
            {
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    DataGridViewColumn groupCol = grid.Columns[i];
                    // DisplayIndex is read once per column, so both checks and the delegate below
                    // compare against the same position.
                    int columnIndex = groupCol.DisplayIndex;
                    // disable sort functionality when grid view grouped
                    if (info.PrimaryGrouping.DisplayIndex != columnIndex)
                        groupCol.SortMode = DataGridViewColumnSortMode.NotSortable;

                    // The secondary list is consulted only when the column is not the primary one,
                    // so a position listed in both becomes the primary grouping only.
                    if (info.PrimaryGrouping.DisplayIndex == columnIndex)
                        grid.SetPrimaryGrouping(groupCol);
                    else if (info.SecondaryGrouping != null && info.SecondaryGrouping.Exists(delegate(GridColumnInfo x) { return x.DisplayIndex == columnIndex; }))
                        grid.AddSecondaryGrouping(groupCol);
                }
            }
        }

        /// <summary>
        /// Initialize the grid when the grid view information is passed by a business data object
        /// </summary>    
        public static void InitializeGridView(BindingAgent agent, SimplyGridView grid, GridViewInfo info)
        {
            // When agent is null, the column overload skips all Visible bindings, so this behaves
            // like the overload without an agent.
            SetupGridView(grid, info);
            CreateGridColumns(agent, grid, info);
        }

        /// <summary>
        /// Get the average character width 
        /// </summary>
        /// <param name="window">window to show the grid</param>
        /// <returns>the average characted width</returns>
        public static int GetGridCharacterWidth(Form window)
        {
            // Measures the width of the digit "0" in the form's font on the form's own device
            // context, less the font's overhang. This gives a per-character width in pixels for
            // the window's resolution.
            int charWidth = 0;
            // get a screen device
            using (Graphics g = window.CreateGraphics())
            {
                // get device context of the screen
                IntPtr hdc = g.GetHdc();
                // get font of the control window
                System.Drawing.Font font = window.Font;
                // ToHfont creates a new GDI font handle. It is selected into the device context
                // here and freed at the DeleteObject call below.
                IntPtr hfont = font.ToHfont();
                // select the font to the screen
                IntPtr hOldFont = (IntPtr)Win32GdiInterop.SelectObject(hdc, hfont);
                // initialize the text information
                Win32GdiInterop.TEXTMETRIC tm = new Win32GdiInterop.TEXTMETRIC();
                Win32GdiInterop.GetTextMetrics(hdc, ref tm);
                Win32GdiInterop.Size size = new Win32GdiInterop.Size();
                // Only one character is measured, the digit "0". Example: an extent cx of 7 and
                // tmOverhang of 0 give a width of 7. With an overhang of 1 the result is 6.
                Win32GdiInterop.GetTextExtentPoint32(hdc, "0", 1, ref size);
                // Selecting the old font back returns the handle of the font created by ToHfont.
                // Passing that result to DeleteObject frees it, and the device context keeps its
                // original font when it is released.
                Win32GdiInterop.DeleteObject((IntPtr)Win32GdiInterop.SelectObject(hdc, hOldFont));

                // Get the character width
                charWidth = size.cx - tm.tmOverhang;

                // release the font context
                g.ReleaseHdc(hdc);
            }

            return charWidth;
        }

        /// <summary>
        /// Replaces any existing data source, and assigns a fresh JournalCellColorSchema on every
        /// call, so calling it again resets the colour schema.
        /// </summary>
        public static void SetupGridView(SimplyGridView grid, GridViewInfo info)
        {
            grid.DataSource = info.DataSource;
            grid.ZeroShowAsBlank = info.ZeroShowAsBlank;
            JournalCellColorSchema journalColorSchema = new JournalCellColorSchema();
            grid.ColorSchema = journalColorSchema;
            grid.LineValidating = info.LineValidating;
        }

        /// <summary>
        /// Reordering is done by the grid itself from the given info.
        /// </summary>
        public static void ReorderGridColumns(SimplyGridView grid, GridViewInfo info)
        {
            grid.ReorderGridColumns(info);
        }

        /// <summary>
        /// Column layout is written back into info by the grid.
        /// </summary>
        public static void SaveGridColumns(SimplyGridView grid, GridViewInfo info)
        {            
              grid.SaveGridColumnsInfo(info);
        }

        /// <summary>
        /// Only MoneyColumn instances are changed. Every other column keeps its settings, and a
        /// grid with no money columns is left untouched.
        /// </summary>
        public static void UpdateCurrencyForMoneyColumns(SimplyGridView grid, ICurrencyInfo currencyInfo)
        {
            foreach (DataGridViewColumn col in grid.Columns)
            {
                ISimplyGridColumn simplyCol = col as ISimplyGridColumn;
                if (col is MoneyColumn)
                    (col as MoneyColumn).CurrencyUsed = currencyInfo;
            }
        }

        /// <summary>
        /// Columns are appended in ColumnList order without clearing existing ones, so a second
        /// call adds a second set. Their shown order comes from each descriptor's DisplayIndex, set
        /// in InitializeGridColumn.
        /// </summary>
        public static void CreateGridColumns(SimplyGridView grid, GridViewInfo info)
        {
            foreach (GridColumnInfo columnInfo in info.ColumnList)
            {
                grid.Columns.Add(CreateGridColumn(grid, columnInfo));
            }
        }

        /// <summary>
        /// Same as the overload without an agent, except that a column's Visible property can also
        /// be bound to a model property.
        /// </summary>
        public static void CreateGridColumns(BindingAgent agent, SimplyGridView grid, GridViewInfo info)
        {
            foreach (GridColumnInfo columnInfo in info.ColumnList)
            {
                // The column is added to the grid before any mapping is registered, so the binding
                // agent receives a column that already belongs to the grid.
                DataGridViewColumn newColumn = CreateGridColumn(grid, columnInfo);
                grid.Columns.Add(newColumn);
                // if the Visible property is mapped to a Model, then bind the column Visible (not valid for "") & VisiblePropertyName(not Blank)
                if (agent != null && !Sage50UIControlSupport.IsStringAllBlanks(columnInfo.VisiblePropertyName))
                {                    
                    agent.AddControlMapping(newColumn, "Visible", 
                        info.DataBindingInstance, columnInfo.VisiblePropertyName, default(ValidateAndPushEvent));
                }
            }
        }

        /// <summary>
        /// Each descriptor is cast with "as" to the subtype its GridColumnType implies. A
        /// mismatched descriptor therefore reaches the initializer as null. Any type not listed
        /// throws NotSupportedException. Date, check box, combo box and auto-filter columns also
        /// receive the grid, for drill info, header events or data source wrapping.
        /// </summary>
        public static DataGridViewColumn CreateGridColumn(SimplyGridView grid, GridColumnInfo info)
        {
            switch (info.GridColumnType)
            {
                case ColumnType.TextColumn:
                    TextColumn textColumn = new TextColumn();
                    InitializeTextGridColumn(textColumn, info as TextGridColumnInfo);
                    return textColumn;
                case ColumnType.NumberColumn:
                    NumberColumn numberColumn = new NumberColumn();
                    InitializeNumberGridColumn(numberColumn, info as NumberGridColumnInfo);
                    return numberColumn;
                case ColumnType.ImageNumberColumn:
                    ImageNumberColumn imageNumberColumn = new ImageNumberColumn();
                    InitializeImageNumberGridColumn(imageNumberColumn, info as ImageNumberGridColumnInfo);
                    return imageNumberColumn;
                case ColumnType.DoubleGridColumn:
                    DecimalColumn decimalColumn = new DecimalColumn();
                    InitializeDecimalGridColumn(decimalColumn, info as DoubleGridColumnInfo);
                    return decimalColumn;
                case ColumnType.MoneyColumn:
                    MoneyColumn moneyColumn = new MoneyColumn();
                    InitializeMoneyGridColumn(moneyColumn, info as MoneyGridColumnInfo);
                    return moneyColumn;
                case ColumnType.BooleanGridColumn:
                    BooleanColumn booleanColumn = new BooleanColumn();
                    InitializeBooleanGridColumn(booleanColumn, info as BooleanGridColumnInfo);
                    return booleanColumn;
                case ColumnType.DateGridColumn:
                    DateColumn dateColumn = new DateColumn();
                    InitializeDateGridColumn(grid, dateColumn, info as DateGridColumnInfo);
                    return dateColumn;
                case ColumnType.DropdownTextColumn:
                    DropdownTextColumn dropdownTextColumn = new DropdownTextColumn();
                    InitializeDropdownTextGridColumn(dropdownTextColumn, info as DropdownTextGridColumnInfo);
                    return dropdownTextColumn;
                case ColumnType.ImageGridColumn:
                    ImageColumn imageColumn = new ImageColumn();
                    InitializeImageGridColumn(imageColumn, info as ImageGridColumnInfo);
                    return imageColumn;
                case ColumnType.CheckBoxColumn:
                    CheckBoxColumn checkboxColumn = new CheckBoxColumn();
                    InitializeCheckboxGridColumn(checkboxColumn, info as CheckBoxColumnInfo, grid);
                    return checkboxColumn;
                // A compressed path column is set up by the plain text initializer, so it takes
                // only the TextColumn settings.
                case ColumnType.CompressedPathColumn:
                    CompressedPathColumn compressedPathColumn = new CompressedPathColumn();
                    InitializeTextGridColumn(compressedPathColumn, info as CompressedPathGridColumnInfo);
                    return compressedPathColumn;
                case ColumnType.ComboBoxColumn:
                    ComboBoxColumn comboboxColumn = new ComboBoxColumn();
                    InitializeComboboxGridColumn(comboboxColumn, info as ComboBoxColumnInfo, grid);
                    return comboboxColumn;
                case ColumnType.ImageTextGridColumn:
                    ImageTextColumn imageTextColumn = new ImageTextColumn();
                    InitializeImageTextGridColumn(imageTextColumn, info as ImageTextGridColumnInfo);
                    return imageTextColumn;
                case ColumnType.TextBoxColumn:
                    TextBoxColumn textBoxColumn = new TextBoxColumn();
                    InitializeTextBoxGridColumn(textBoxColumn, info as TextBoxGridColumnInfo);
                    return textBoxColumn;
                case ColumnType.AutoFilterTextBoxColumn:
                    AutoFilterTextBoxColumn autoFilterColumn = new AutoFilterTextBoxColumn();
                    InitializeAutoFilterTextGridColumn(autoFilterColumn, info as AutoFilterTextBoxColumnInfo, grid);
                    return autoFilterColumn;
                case ColumnType.MultiImageColumn:
                    MultiImageColumn multiImageColumn = new MultiImageColumn();
                    InitializeMultiImageGridColumn(multiImageColumn, info as MultiImageGridColumnInfo);
                    return multiImageColumn;
                case ColumnType.SimplyLinkColumn:
                    SimplyLinkColumn simplyLinkColumn = new SimplyLinkColumn();
                    // The drop-down cell template must be in place before initialization.
                    // InitializeSimplyLinkGridColumn casts CellTemplate to DataGridViewLinkCell
                    // and writes the link settings onto it, so a later swap would lose them.
                    if ((info as SimplyLinkColumnInfo).DropDown)
                    {
                        simplyLinkColumn.CellTemplate = new SimplyDropDownLinkCell();
                    }
                    InitializeSimplyLinkGridColumn(simplyLinkColumn, info as SimplyLinkColumnInfo);
                    return simplyLinkColumn;
                case ColumnType.ImageLinkColumn:
                    // The image link initializer runs the whole link setup first and then adds the
                    // image settings.
                    ImageLinkColumn imageLinkColumn = new ImageLinkColumn();
                    InitializeImageLinkGridColumn(imageLinkColumn, info as ImageLinkGridColumnInfo);
                    return imageLinkColumn;
                default:
                    throw new NotSupportedException("The grid column type is not supported");
            }
        }

        /// <summary>
        /// Applies the settings shared by every column type. Header text is copied only when it is
        /// not empty, so an empty value keeps the column's default header. FillWeight is copied
        /// only when positive, because a DataGridViewColumn rejects a weight of zero or less.
        /// Resizable and SortMode are cast straight from the info's enums, so their numeric values
        /// must match the WinForms enums. Visible is the inverse of Hidden.
        /// </summary>
        public static void InitializeGridColumn(DataGridViewColumn column, GridColumnInfo info)
        {
            // This minimum of 2 is a baseline only: the check box, text, combo box and link
            // initializers overwrite it with info.MinimumWidth.
            column.MinimumWidth = 2;
            if (info.HeaderText != String.Empty)
                column.HeaderText = info.HeaderText;
            column.Width = info.Width;
            if (info.FillWeight > 0.0f)
                column.FillWeight = info.FillWeight;
            column.DisplayIndex = info.DisplayIndex;
            column.DataPropertyName = info.DataPropertyName;
            column.ReadOnly = info.ReadOnly;
            column.Resizable = (DataGridViewTriState)info.Resizable;
            column.SortMode = (DataGridViewColumnSortMode)info.SortMode;
            column.Visible = !info.Hidden;
        }

        /// <summary>
        /// Copies the header image settings. When DrawHeaderButton is set, the default header cell
        /// is replaced by an ImageButtonColumnHeaderCell holding the header image value. The value
        /// is read before the file name is cleared at the end of the block. The column must also be
        /// a DataGridViewColumn, since it is cast to one to swap the header cell.
        /// </summary>
        public static void InitializeGridColumnHeaderImageInfo(IImageHeaderColumn column, GridColumnInfo info)
        {
            column.ColumnHeaderImageInfo.HeaderImageFileName = info.HeaderImageFileName;
            column.ColumnHeaderImageInfo.HeaderImageTransparent = info.HeaderImageTransparent;
            column.ColumnHeaderImageInfo.DrawHeaderButton = info.DrawHeaderButton;
            if (column.ColumnHeaderImageInfo.DrawHeaderButton)
            {
                ImageButtonColumnHeaderCell headerCell = new ImageButtonColumnHeaderCell();
                headerCell.HeaderImageValue = column.ColumnHeaderImageInfo.HeaderImageValue;
                (column as DataGridViewColumn).HeaderCell = headerCell as DataGridViewColumnHeaderCell;
                column.ColumnHeaderImageInfo.HeaderImageFileName = null;
            }
        }

        /// <summary>
        /// Copies the check-all header options and the header click, cell validating and select-all
        /// callbacks straight from the descriptor; null handlers are copied as null.
        /// </summary>
        public static void InitializeGridBooleanColumnHeaderInfo(IBooleanHeaderColumn column, BooleanGridColumnInfo info)
        {

            column.BooleanColumnHeaderInfo.DoRowSelection = info.DoRowSelection;
            column.BooleanColumnHeaderInfo.CheckUncheckAll = info.CheckUncheckAll;
            column.BooleanColumnHeaderInfo.AllowUnselectAll = info.AllowUnselectAll;
            column.BooleanColumnHeaderInfo.ValidateRowDataOnHeaderClick = info.ValidateRowDataOnHeaderClick;
            column.BooleanColumnHeaderInfo.CheckMarkAllRowsOnHeaderClick = info.CheckMarkAllRowsOnHeaderClick;
            column.BooleanColumnHeaderInfo.BeforeHeaderClick = info.BeforeHeaderClick;
            column.BooleanColumnHeaderInfo.AfterHeaderClick = info.AfterHeaderClick;
            column.BooleanColumnHeaderInfo.BeforeCellValidating = info.BeforeCellValidating;
            column.BooleanColumnHeaderInfo.SelectAllHandler = info.SelectAllHandler;
        }

        /// <summary>
        /// The header type picks the header cell. Image runs the header image setup, and CheckBox
        /// installs a CheckBoxColumnHeaderCell and wires its events to this grid. Any other type
        /// keeps the default header. The check box cell is swapped into the template after the
        /// header work, with its update-on-click flag taken from the descriptor.
        /// </summary>
        public static void InitializeCheckboxGridColumn(CheckBoxColumn column, CheckBoxColumnInfo info, SimplyGridView grid)
        {
            InitializeGridColumn(column, info);
            InitializeGridBooleanColumnHeaderInfo(column, info);
            column.HeaderType = info.HeaderType;
            if (column.HeaderType == CheckBoxColumnInfo.CBHeaderType.Image)
                InitializeGridColumnHeaderImageInfo(column, info);
            else if (column.HeaderType == CheckBoxColumnInfo.CBHeaderType.CheckBox)
            {
                CheckBoxColumnHeaderCell cbheaderCell = new CheckBoxColumnHeaderCell();
                column.HeaderCell = cbheaderCell as DataGridViewColumnHeaderCell;
                column.InitializeCheckBoxHeaderEvents(grid);
            }
            column.CellTemplate = new CheckBoxCell(false, info.UpdateOnClick);
            column.WarningProperty = info.WarningProperty;
            column.StatusProperty = info.StatusProperty;
            column.ImageFiles = info.ImageFiles;
            column.Required = info.Required;
            // Replaces the baseline minimum width of 2 set by InitializeGridColumn.
            column.MinimumWidth = info.MinimumWidth;
            column.Frozen = info.Frozen;
            // Auto-sizing is switched off only when the descriptor forbids it; otherwise the
            // column keeps its current AutoSizeMode.
            if (!info.CanAutoSize)
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            column.HeaderAlignment = (System.Windows.Forms.HorizontalAlignment)info.HeaderAlign;
            column.DataAlignment = (System.Windows.Forms.HorizontalAlignment)info.DataAlign;
            column.ColumnID = info.ColumnID;
            column.StatusString = info.StatusString;
            // CellClicked is assigned, so it replaces any earlier callback. The three handlers
            // below are added with +=, so initializing the same column twice would attach them
            // twice.
            if (info.CellClicked != null)
                column.CellClicked = info.CellClicked;
            // Add the handler to handle validation
            if (info.CellValidating != null)
                column.CellValidating += info.CellValidating;
            // Add the handler to handle editable
            if (info.CellEditable != null)
                column.CellEditable += info.CellEditable;
            // Add the handler to handle the value change event
            if (info.CellValueChanged != null)
                column.CellValueChanged += info.CellValueChanged;
        }

        /// <summary>
        /// This is the common base for most column types: number, decimal, money, boolean, date,
        /// dropdown, image, multi-image, image text, text box, auto-filter and compressed path
        /// columns all run it first. After the fields below, it attaches each non-null cell event
        /// handler from the descriptor. It then sets the template's cell alignment for Right, Left
        /// and Center data alignment; any other value leaves the template's alignment as it was.
        /// </summary>
        public static void InitializeTextGridColumn(TextColumn column, TextGridColumnInfo info)
        {
            InitializeGridColumn(column, info);
            // This can replace the header cell with an image button cell. The auto-filter
            // initializer later wraps whatever header cell is in place at that point.
            InitializeGridColumnHeaderImageInfo(column, info);
            column.HeaderTextStringFile = info.HeaderTextStringFile;
            column.HeaderTextStringID = info.HeaderTextStringID;
            column.ColumnID = info.ColumnID;
            column.HeaderAlignment = (System.Windows.Forms.HorizontalAlignment)info.HeaderAlign;
            column.DataAlignment = (System.Windows.Forms.HorizontalAlignment)info.DataAlign;
            column.MaxLength = info.MaxLength;
            column.GreyoutReadOnly = info.GreyoutReadOnly;
            column.OriginalReadOnly = info.ReadOnly;
            // wraping
            column.CellTemplate.Style.WrapMode = (DataGridViewTriState)info.WrapMode;
            column.OriginalReadOnly = info.ReadOnly;
            column.SkipReadOnlyCell = info.SkipReadOnlyCell;
            column.StatusString = info.StatusString;
            column.Required = info.Required;
            // Overwrites the baseline minimum width of 2 from InitializeGridColumn.
            column.MinimumWidth = info.MinimumWidth;
            column.Frozen = info.Frozen;
            column.DefaultDisplayIndex = info.DefaultDisplayIndex;
            column.StateDataPropertyName = info.StateDataPropertyName;
            column.BoolColumnIdCellClick = info.BoolColumnIdCellClick;
            column.TrueStateColor = info.TrueStateColor;
            column.FalseStateColor = info.FalseStateColor;
            column.TrueStateBackColor = info.TrueStateBackColor;
            column.FalseStateBackColor = info.FalseStateBackColor;
            column.FalseStateText = info.FalseStateText;
            column.FalseStateIcon = info.FalseStateIcon;

            // With CanAutoSize false, the column is fixed to AutoSizeMode None; otherwise it keeps
            // whatever mode it already has.
            if (!info.CanAutoSize)
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            // Add the handler when a cell beginning edit is invoked
            if (info.CellBeforeEdit != null)
                column.CellBeforeEdit += info.CellBeforeEdit;
            // Add the handler when a cell became editable (get/set)
            if (info.CellEditable != null)
                column.CellEditable += info.CellEditable;
            // Add the handler when a cell value need to be formatting
            if (info.CellFormatting != null)
                column.CellFormatting += info.CellFormatting;
            // Add the handler when a cell need to be skipped
            if (info.CellSkip != null)
                column.CellSkip += info.CellSkip;
            // Add the handler when a cell validated event is invoked
            if (info.CellValidated != null)
                column.CellValidated += info.CellValidated;
            // Add the handler when a cell value need to be validate
            if (info.CellValidating != null)
                column.CellValidating += info.CellValidating;
            // Add the handler when a cell value is changed
            if (info.CellValueChanged != null)
                column.CellValueChanged += info.CellValueChanged;
            // Align data
            if (info.DataAlign == GridColumnAlign.Right)
                column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            else if (info.DataAlign == GridColumnAlign.Left)
                column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            else if (info.DataAlign == GridColumnAlign.Center)
                column.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// Runs the text setup, then adds zero-as-empty display and the unbound data property.
        /// </summary>
        public static void InitializeNumberGridColumn(NumberColumn column, NumberGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.ShowZerosAsEmpty = info.ShowZeroAsEmpty;
            column.UnboundDataProperty = info.UnboundDataProperty;
        }

        public static void InitializeImageNumberGridColumn(ImageNumberColumn column, ImageNumberGridColumnInfo info)
        {
            InitializeNumberGridColumn(column, info);
            // The bitmap is loaded once, from the descriptor's file name, when the column is
            // initialized.
            column.Image = Sage50UIControlSupport.GetBitmapByFileName(info.ImageFileName);
        }

        /// <summary>
        /// Only the text settings are applied; the descriptor adds nothing further here.
        /// </summary>
        public static void InitializeDropdownTextGridColumn(TextColumn column, DropdownTextGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
        }

        /// <summary>
        /// Applies the shared settings plus the header string source and the alignments. Unlike the
        /// text setup, it installs no header image and attaches no cell handlers.
        /// </summary>
        public static void InitializeButtonGridColumn(ButtonColumn column, GridColumnInfo info)
        {
            InitializeGridColumn(column, info);
            column.HeaderTextStringFile = info.HeaderTextStringFile;
            column.HeaderTextStringID = info.HeaderTextStringID;
            column.ColumnID = info.ColumnID;
            column.HeaderAlignment = (System.Windows.Forms.HorizontalAlignment)info.HeaderAlign;
            column.DataAlignment = (System.Windows.Forms.HorizontalAlignment)info.DataAlign;
        }

        /// <summary>
        /// Stores the image file names and the transparency flag on the column. Bitmaps are created
        /// later by the column from these names for each row that has data.
        /// </summary>
        public static void InitializeImageGridColumn(ImageColumn column, ImageGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.Frozen = info.Frozen;
            column.CellImageFileName = info.CellImageFileName;
            column.CellImageFileNameAlt = info.CellImageFileNameAlt;
            column.CellImageTransparent = info.CellImageTransparent;
        }

        /// <summary>
        /// Builds on the image column setup, adding the list of image files and their matching
        /// status strings.
        /// </summary>
        public static void InitializeMultiImageGridColumn(MultiImageColumn column, MultiImageGridColumnInfo info)
        {
            InitializeImageGridColumn(column, info);
            column.ImageFiles = info.ImageFiles;
            column.StatusStrings = info.StatusStrings;
        }

        /// <summary>
        /// UseGridViewFormat is set before the check below because the check reads the column's
        /// property. When the grid's format is used, the column's own ZeroAsBlank stays unchanged.
        /// </summary>
        public static void InitializeDecimalGridColumn(DecimalColumn column, DoubleGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.Decimals = info.Decimals;
            column.Format = info.Format;
            column.UseGridViewFormat = info.UseGridViewFormat;
            column.AllowNegative = info.AllowNegative;
            column.ColumnFilterForTotal = info.ColumnFilterForTotal;
            if (!column.UseGridViewFormat)
                column.ZeroAsBlank = info.ZeroAsBlank;
        }

        /// <summary>
        /// A money column gets the full decimal setup first, then its currency and symbol and
        /// decimal-place options.
        /// </summary>
        public static void InitializeMoneyGridColumn(MoneyColumn column, MoneyGridColumnInfo info)
        {
            InitializeDecimalGridColumn(column, info);
            column.CurrencyUsed = info.Currency;
            column.ShowSymbol = info.ShowSymbol;
            column.ShowForeignSymbol = info.ShowForeignSymbol;
            column.UseForeignDecplace = info.UseForeignDecplace;
        }

        /// <summary>
        /// CellClicked is assigned without a null check, so a null in the descriptor clears any
        /// earlier callback.
        /// </summary>
        public static void InitializeBooleanGridColumn(BooleanColumn column, BooleanGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            InitializeGridBooleanColumnHeaderInfo(column, info);
            column.CellClicked = info.CellClicked;
        }

        /// <summary>
        /// Only ShowTime is set when the grid or ColumnDate is null. Otherwise the column gets
        /// drill info tied to the grid, shown on row enter, together with the image size and date
        /// format checks.
        /// </summary>
        public static void InitializeDateGridColumn(SimplyGridView grid, DateColumn column, DateGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.ShowTime = info.ShowTime;
            if (grid != null && info.ColumnDate != null)
            {
                column.ColumnDrillInfo = new DateDrillInfo(grid, info.ColumnDate);
                column.ColumnDrillInfo.ShowOnRowEnter = true;
                column.DefaultImageSize = info.DefaultImageSize;
                column.AlertOnBadFormat = info.AlertOnBadFormat;
                column.CheckFormatWhenNull = info.CheckFormatWhenNull;
            }
        }

        /// <summary>
        /// Records the virtual screen size and horizontal DPI on info for every grid. Only when
        /// info.ID is non-zero does it do more: it registers the info with the window, keyed by
        /// grid, and with the model, skipping either if already present. It then measures the
        /// character width if needed and calls info.LoadGridViewInfo.
        /// </summary>
        public static void LoadAndSetupGridView(SimplyGridView grid, GridViewInfo info, FormWithGridView window, ModelWithGridView model)
        {
            info.ScreenWidth = SystemInformation.VirtualScreen.Width;
            info.ScreenHeight = SystemInformation.VirtualScreen.Height;
            // The Graphics object is needed only to read the DPI, and is disposed right away.
            Graphics g = window.CreateGraphics();
            int dpiX = (int)g.DpiX;
            g.Dispose();
            info.ScreenDPI = dpiX;

            if (info.ID != 0)
            {
                if (!window.GridViews.ContainsKey(grid))
                {
                    window.GridViews.Add(grid, info);
                }
                if (!model.GridViewInfoList.Contains(info))
                {
                    model.GridViewInfoList.Add(info);
                }
                // A non-zero CharacterWidth is kept, so the GDI measurement runs at most once per
                // info unless the width is reset to zero.
                if (info.UseCharacterWidth && info.CharacterWidth == 0)
                {
                    info.CharacterWidth = GridViewUtility.GetGridCharacterWidth(window);
                }
                info.LoadGridViewInfo();
            }
            // Setup runs whatever the ID is, and after loading.
            GridViewUtility.SetupGridView(grid, info);
        }

        /// <summary>
        /// Cells draw with no drop-down button. HeaderText is copied here without the empty check
        /// used in InitializeGridColumn, so an empty descriptor value clears the header. List items
        /// are appended to any items the column already has.
        /// </summary>
        public static void InitializeComboboxGridColumn(ComboBoxColumn column, ComboBoxColumnInfo info, SimplyGridView grid)
        {
            InitializeGridColumn(column, info);
            column.Required = info.Required;
            column.MinimumWidth = info.MinimumWidth;
            column.HeaderAlignment = (System.Windows.Forms.HorizontalAlignment)info.HeaderAlign;
            column.DataAlignment = (System.Windows.Forms.HorizontalAlignment)info.DataAlign;
            column.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            column.ColumnID = info.ColumnID;
            column.HeaderText = info.HeaderText;
            if (info.FillWeight > 0.0f)
                column.FillWeight = info.FillWeight;
            column.DataPropertyName = info.DataPropertyName;
            column.DisplayMember = info.DisplayMember;
            column.ValueMember = info.ValueMember;
            if (info.ListItems.Count > 0)
            {
                foreach (ListItemBase item in info.ListItems.ListCollection)
                    column.Items.Add(item);
            }
        }

        /// <summary>
        /// Runs the text setup, then sets the image list and the image placement and transparency
        /// options. The fill weight is copied only when it is non-zero.
        /// </summary>
        public static void InitializeImageTextGridColumn(ImageTextColumn column, ImageTextGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.Frozen = info.Frozen;
            column.ImageList = info.ImageList;
            if (!(info.FillWeight == 0.0d))
                column.FillWeight = info.FillWeight;
            column.DataPropertyName = info.DataPropertyName;
            column.MinImageWidth = info.MinImageWidth;
            column.AlignVCenter = info.AlignVCenter;
            column.ImageAlignRight = info.ImageAlignRight;
            column.ImageFollowing = info.ImageFollowing;
            column.CellImageTransparent = info.CellImageTransparent;
        }

        /// <summary>
        /// Runs the whole link setup first, including link colours and the click callback, then
        /// adds the image list, the image placement and the read-only and frozen flags.
        /// </summary>
        public static void InitializeImageLinkGridColumn(ImageLinkColumn column, ImageLinkGridColumnInfo info)
        {
            InitializeSimplyLinkGridColumn(column, info);
            column.ImageList = info.ImageList;
            if (!(info.FillWeight == 0.0d))
                column.FillWeight = info.FillWeight;
            column.DataPropertyName = info.DataPropertyName;
            column.MinImageWidth = info.MinImageWidth;
            column.AlignVCenter = info.AlignVCenter;
            column.ImageAlignRight = info.ImageAlignRight;
            column.StateDataPropertyName = info.StateDataPropertyName;
            column.CellImageTransparent = info.CellImageTransparent;
            column.OriginalReadOnly = info.ReadOnly;
            column.Frozen = info.Frozen;
        }

        /// <summary>
        /// The new header cell wraps the one left by the text setup, which may already be an image
        /// button header. The grid's data source is replaced by a BindingSource over the current
        /// source, so each auto-filter column in one grid adds another wrapping layer.
        /// </summary>
        public static void InitializeAutoFilterTextGridColumn(AutoFilterTextBoxColumn column, AutoFilterTextBoxColumnInfo info, SimplyGridView grid)
        {
            InitializeTextGridColumn(column, info);
            column.HeaderCell = new AutoFilterColumnHeaderCell(column.HeaderCell);            
            grid.DataSource = new BindingSource(grid.DataSource, null);
            column.FilteringEnabled = info.FilteringEnabled;
            column.AutomaticSortingEnabled = info.AutomaticSortingEnabled;
            column.Frozen = info.Frozen;
            if (!(info.FillWeight == 0.0d))
                column.FillWeight = info.FillWeight;
            column.DataPropertyName = info.DataPropertyName;
        }

        /// <summary>
        /// Applies the shared settings, then the link look on the cell template. An enabled link
        /// uses the descriptor's behaviour and colours, with defaults when none is set. A disabled
        /// link is grey and never underlined.
        /// </summary>
        public static void InitializeSimplyLinkGridColumn(SimplyLinkColumn column, SimplyLinkColumnInfo info)
        {
            InitializeGridColumn(column, info);
            column.HeaderTextStringFile = info.HeaderTextStringFile;
            column.HeaderTextStringID = info.HeaderTextStringID;
            column.Required = info.Required;
            column.MinimumWidth = info.MinimumWidth;
            column.HeaderAlignment = (System.Windows.Forms.HorizontalAlignment)info.HeaderAlign;
            column.DataAlignment = (System.Windows.Forms.HorizontalAlignment)info.DataAlign;           
            column.ColumnID = info.ColumnID;
            column.StatusString = info.StatusString;
            // The link settings go on the cell template, as the column's own setters do when it is in no grid yet.
            var template = (DataGridViewLinkCell)column.CellTemplate;
            // With visited-state tracking off, a clicked link keeps its normal colour.
            template.TrackVisitedState = false;
            column.CellClicked = info.CellClicked;
            // set the link type
            if (info.Enabled)
            {
                // LinkBehaviour is cast directly to the WinForms LinkBehavior enum.
                template.LinkBehavior = (LinkBehavior)info.LinkBehaviour;
                // set color
                template.LinkColor = (info.LinkColor.ToArgb() == 0 ? UIConst.LinkColor : info.LinkColor);
                template.ActiveLinkColor = (info.LinkColor.ToArgb() == 0 ? UIConst.ActiveLinkColor : info.ActiveLinkColor);
                column.SelectionLinkColor = (info.LinkColor.ToArgb() == 0 ? UIConst.LinkColor : info.LinkColor);
                column.SelectionActiveLinkColor = (info.LinkColor.ToArgb() == 0 ? UIConst.ActiveLinkColor : info.ActiveLinkColor);
            }
            else
            {
                template.LinkBehavior = LinkBehavior.NeverUnderline;
                template.LinkColor = System.Drawing.SystemColors.GrayText;
                template.ActiveLinkColor = System.Drawing.SystemColors.GrayText;
                column.SelectionLinkColor = System.Drawing.SystemColors.GrayText;
                column.SelectionActiveLinkColor = System.Drawing.SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Runs the text setup, then adds the horizontal and vertical padding used inside each
        /// cell's text box.
        /// </summary>
        public static void InitializeTextBoxGridColumn(TextBoxColumn column, TextBoxGridColumnInfo info)
        {
            InitializeTextGridColumn(column, info);
            column.Frozen = info.Frozen;
            if (!(info.FillWeight == 0.0d))
                column.FillWeight = info.FillWeight;
            column.DataPropertyName = info.DataPropertyName;
            column.TextBoxPaddingOnX = info.TextBoxPaddingOnX;
            column.TextBoxPaddingOnY = info.TextBoxPaddingOnY;
        }

        /// <summary>
        /// Works only on the descriptors and never touches grid columns. Each column except the
        /// last gets floor(width × weight / total weight), and the last gets whatever remains, so
        /// the widths add up exactly to gridWidth − space. Example: gridWidth 501, space 20 and
        /// weights 1 and 2 give 481 and 160 for the first column, and 481 − 160 = 321 for the last.
        /// An empty ColumnList changes nothing.
        /// </summary>
        public static void AutoResizeGridColumns(int gridWidth, GridViewInfo gridViewInfo, int space)
        {
            // subtract the fixed space from the grid width
            gridWidth -= space;
            int i;
            GridColumnInfo colInfo;

            float totalFillWeight = 0;
            int leftWidth = 0;

            // get the total fill weight
            for (i = 0; i < gridViewInfo.ColumnList.Count; i++)
            {
                colInfo = gridViewInfo.ColumnList[i];
                totalFillWeight += colInfo.FillWeight;
            }
            // calculate the column width by its fill weight, the last column takes the rest
            for (i = 0; i < gridViewInfo.ColumnList.Count; i++)
            {
                colInfo = gridViewInfo.ColumnList[i];
                if (i == gridViewInfo.ColumnList.Count - 1)
                    colInfo.Width = gridWidth - leftWidth;
                else
                {
                    colInfo.Width = (int)Math.Floor(gridWidth * colInfo.FillWeight / totalFillWeight);
                    leftWidth += colInfo.Width;
                }
                // DefaultWidth is set to the computed width, so the result also becomes the
                // column's default.
                colInfo.DefaultWidth = colInfo.Width;
            }
        }

    }
}
