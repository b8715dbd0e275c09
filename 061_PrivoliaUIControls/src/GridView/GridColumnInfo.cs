/*
 * Plain settings object describing one grid column: header text or its string-file lookup, sizing,
 * ordering, alignment, read-only and visibility rules, sorting and header image options. Every
 * property is a simple get/set over a backing field with no validation or change notification, so
 * setting one has no effect until other code reads it. Defaults come from the field initializers.
 * The subclasses' constructors set GridColumnType and, for some, DataAlign.
 */
namespace Privolia.UI.Controls.GridView
{
   /// <summary>
   /// GridColumnInfo
   /// </summary>
   public class GridColumnInfo
   {
      /// <summary>
      /// GridColumnType
      /// </summary>
      public ColumnType GridColumnType
      {
         get { return m_columnType; }
         set { m_columnType = value; }
      }
      /// <summary>
      /// No initializer: this holds the enum's zero value until a subclass constructor assigns the
      /// column type.
      /// </summary>
      private ColumnType m_columnType;
      /// <summary>
      /// ColumnID
      /// </summary>
      public int ColumnID
      {
         get { return m_columnID; }
         set { m_columnID = value; }
      }
      private int m_columnID;
      /// <summary>
      /// DataPropertyName
      /// </summary>
      public string DataPropertyName
      {
         get { return m_dataPropertyName; }
         set { m_dataPropertyName = value; }
      }
      /// <summary>
      /// This and the other header strings start empty rather than null, unlike the three
      /// property-name strings further down.
      /// </summary>
      private string m_dataPropertyName = "";
      /// <summary>
      /// HeaderTextStringFile
      /// </summary>
      public string HeaderTextStringFile
      {
         get { return m_headerTextStringFile; }
         set { m_headerTextStringFile = value; }
      }
      private string m_headerTextStringFile = "";
      /// <summary>
      /// HeaderTextStringID
      /// </summary>
      public string HeaderTextStringID
      {
         get { return m_headerTextStringID; }
         set { m_headerTextStringID = value; }
      }
      private string m_headerTextStringID = "";
        /// <summary>
        /// HeaderText
        /// </summary>
        public string HeaderText
        {
            // HeaderText is stored separately from the string-file and string-ID pair; this class
            // does not choose between them.
            get { return m_headerText; }
            set { m_headerText = value; }
        }

        private string m_headerText = "";
      /// <summary>
      /// Width
      /// </summary>
      public int Width
      {
         get { return m_width; }
         set { m_width = value; }
      }
      /// <summary>
      /// Starts at 0; no minimum is enforced here, so a caller that never sets it gets a zero width
      /// value.
      /// </summary>
      private int m_width;
      /// <summary>
      /// FillWeight
      /// </summary>
      public float FillWeight
      {
         get { return m_fillWeight; }
         set { m_fillWeight = value; }
      }
      /// <summary>
      /// FillWeight starts at 0, and no range is applied when it is set.
      /// </summary>
      private float m_fillWeight = 0;
      /// <summary>
      /// DefaultWidth
      /// </summary>
      public int DefaultWidth
      {
         get { return m_defaultWidth; }
         set { m_defaultWidth = value; }
      }
      /// <summary>
      /// -1 lies outside the range of real widths; it is also the starting value for
      /// DefaultImageSize and DefaultDisplayIndex.
      /// </summary>
      private int m_defaultWidth = -1;

      /// <summary>
      /// DefaultImageSize
      /// </summary>
      public int DefaultImageSize
      {
         get { return m_defaultImageSize; }
         set { m_defaultImageSize = value; }
      }
      /// <summary>
      /// ColumnDrillInfo treats a DateColumn.DefaultImageSize of -1 as unset and sizes the drill
      /// button from the cell height; any other value makes the button a square of that size, e.g.
      /// 16 gives a 16 by 16 button.
      /// </summary>
      private int m_defaultImageSize = -1;

      /// <summary>
      /// DisplayIndex
      /// </summary>
      public int DisplayIndex
      {
         get { return m_displayIndex; }
         set { m_displayIndex = value; }
      }
      /// <summary>
      /// DisplayIndex starts at 0 while DefaultDisplayIndex starts at -1, so the two differ until
      /// both are set.
      /// </summary>
      private int m_displayIndex;
      /// <summary>
      /// DefaultDisplayIndex
      /// </summary>
      public int DefaultDisplayIndex
      {
         get { return m_defaultDisplayIndex; }
         set { m_defaultDisplayIndex = value; }
      }
      private int m_defaultDisplayIndex = -1;
      /// <summary>
      /// HeaderAlign
      /// </summary>
      public GridColumnAlign HeaderAlign
      {
         get { return m_headerAlign; }
         set { m_headerAlign = value; }
      }
      /// <summary>
      /// Headers default to centred. DataAlign has no initializer and takes the enum's zero value
      /// unless a subclass constructor sets it, as the text (Left) and double (Right) column infos
      /// do.
      /// </summary>
      private GridColumnAlign m_headerAlign = GridColumnAlign.Center;
      /// <summary>
      /// DataAlign
      /// </summary>
      public GridColumnAlign DataAlign
      {
         get { return m_dataAlign; }
         set { m_dataAlign = value; }
      }
      private GridColumnAlign m_dataAlign;
      /// <summary>
      /// ReadOnly
      /// </summary>
      public bool ReadOnly
      {
         get { return m_readOnly; }
         set { m_readOnly = value; }
      }
      private bool m_readOnly = false;
      /// <summary>
      /// GreyoutReadOnly
      /// </summary>
      public bool GreyoutReadOnly
      {
         get { return m_greyoutReadOnly; }
         set { m_greyoutReadOnly = value; }
      }
      private bool m_greyoutReadOnly = false;
      /// <summary>
      /// Resizable
      /// </summary>
      public GridViewTriState Resizable
      {
         get { return m_resizable; }
         set { m_resizable = value; }
      }
      /// <summary>
      /// A three-state value, so "not specified" can be told apart from an explicit true or false.
      /// </summary>
      private GridViewTriState m_resizable = GridViewTriState.NotSet;
      /// <summary>
      /// SortMode
      /// </summary>
      public GridColumnSortMode SortMode
      {
         get { return m_sortMode; }
         set { m_sortMode = value; }
      }
      private GridColumnSortMode m_sortMode = GridColumnSortMode.NotSortable;
      /// <summary>
      /// HeaderTextCustomizable
      /// </summary>
      public bool HeaderTextCustomizable
      {
         get { return m_headerTextCustomizable; }
         set { m_headerTextCustomizable = value; }
      }
      private bool m_headerTextCustomizable = false;

      /// <summary>
      /// HeaderTextContainsProjectName
      /// </summary>
      public bool HeaderTextContainsProjectName
      {
          get { return m_headerTextContainsProjectName; }
          set { m_headerTextContainsProjectName = value; }
      }
      private bool m_headerTextContainsProjectName = false;

      /// <summary>
      /// CanHide
      /// </summary>
      public bool CanHide
      {
         get { return m_canHide; }
         set { m_canHide = value; }
      }
      /// <summary>
      /// CanHide and Hidden are independent flags; nothing here stops Hidden being true while
      /// CanHide is false.
      /// </summary>
      private bool m_canHide = true;
      /// <summary>
      /// Hidden
      /// </summary>
      public bool Hidden
      {
         get { return m_hidden; }
         set { m_hidden = value; }
      }
      private bool m_hidden = false;
      /// <summary>
      /// VisiblePropertyName
      /// </summary>
      public string VisiblePropertyName
      {
       get { return m_VisiblePropertyName; }
       set { m_VisiblePropertyName = value; }
      }
      /// <summary>
      /// The three property-name strings default to null, so an unset name is null rather than
      /// empty.
      /// </summary>
      private string m_VisiblePropertyName;
      /// <summary>
      /// ReadOnlyPropertyName
      /// </summary>
      public string ReadOnlyPropertyName
      {
       get { return m_readOnlyPropertyName; }
       set { m_readOnlyPropertyName = value; }
      }
      private string m_readOnlyPropertyName;
      /// <summary>
      /// GreyoutReadOnlyPropertyName
      /// </summary>
      public string GreyoutReadOnlyPropertyName
      {
       get { return m_greyoutReadOnlyPropertyName; }
       set { m_greyoutReadOnlyPropertyName = value; }
      }
      private string m_greyoutReadOnlyPropertyName;

      /// <summary>
      /// Required
      /// </summary>
      public bool Required
      {
         get { return m_required; }
         set { m_required = value; }
      }

      private bool m_required = false;
      /// <summary>
      /// CanAutoSize
      /// </summary>
      public bool CanAutoSize
      {
         get { return m_canAutoSize; }
         set { m_canAutoSize = value; }
      }
      /// <summary>
      /// Along with CanHide and HeaderImageTransparent, this is one of the three boolean options
      /// that start true; every other flag here starts false.
      /// </summary>
      private bool m_canAutoSize = true;
      
      /// <summary>
      /// The title image file name.
      /// </summary>
      public string HeaderImageFileName
      {
          get { return m_headerImageFileName; }
          set { m_headerImageFileName = value; }
      }
      private string m_headerImageFileName = null;

      /// <summary>
      /// Determines whether to make whole title bar transparent or not.
      /// </summary>
      public bool HeaderImageTransparent
      {
          get { return m_headerImageTransparent; }
          set { m_headerImageTransparent = value; }
      }
      private bool m_headerImageTransparent = true;

      /// <summary>
      /// Determines whether to draw ... button in column title
      /// </summary>
      public bool DrawHeaderButton
      {
          get { return m_drawHeaderButton; }
          set { m_drawHeaderButton = value; }
      }
      private bool m_drawHeaderButton = false;
   }
}
