using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// Column attributes for a column that renders a simple link
    /// </summary>
    public class SimplyLinkColumnInfo : GridColumnInfo
    {
        /// <summary>
        /// LinkBehavior
        /// </summary>
        public enum LinkBehavior 
        { 
            /// <summary>
            /// The underline options are listed in this order, and the constructors pick
            /// HoverUnderline rather than the first value.
            /// </summary>
            SystemDefault,
            AlwaysUnderline,
            HoverUnderline,
            NeverUnderline,
        };

     /// <summary>
     /// Constructor.  Sets the appropriate column type 
     /// </summary>
     public SimplyLinkColumnInfo()
     {
        GridColumnType = ColumnType.SimplyLinkColumn;
        // Both constructors set the same type and behaviour, so a change to one must be made in
        // the other too.
        m_linkBehaviour = LinkBehavior.HoverUnderline;
        m_dropDown = false;
     }

      /// <summary>
     /// Constructor.  Sets the appropriate column type and drop down
     /// </summary>
     /// <param name="dropDown">true for the link to be a drop down button</param>
     public SimplyLinkColumnInfo(bool dropDown)
     {
        GridColumnType = ColumnType.SimplyLinkColumn;
        m_linkBehaviour = LinkBehavior.HoverUnderline;
        // This overload differs from the parameterless one only in letting the caller choose the
        // drop down flag.
        m_dropDown = dropDown;
     }

      /// <summary>
     /// LinkBehaviour
     /// </summary>
     public LinkBehavior LinkBehaviour
     {
        get { return m_linkBehaviour; }
        set { m_linkBehaviour = value; }
     }
     private LinkBehavior m_linkBehaviour;
     /// <summary>
     /// MinimumWidth
     /// </summary>
     public int MinimumWidth
     {
        get { return m_minimumWidth; }
        set { m_minimumWidth = value; }
     }
     /// <summary>
     /// Starts at 2, which keeps the link column from being set to zero width by default.
     /// </summary>
     private int m_minimumWidth = 2;
     /// <summary>
     /// StatusString
     /// </summary>
     public string StatusString
     {
        get { return m_statusString; }
        set { m_statusString = value; }
     }
     private string m_statusString;
     /// <summary>
     /// DropDown
     /// </summary>
     public bool DropDown
     {
        get { return m_dropDown; }
        set { m_dropDown = value; }
     }
     private bool m_dropDown;
      /// <summary>
     /// Enabled
     /// </summary>
     public bool Enabled
     {
        get { return m_enabled; }
        set { m_enabled = value; }
     }
     private bool m_enabled = true;
      /// <summary>
     /// ActiveLinkColor
     /// </summary>
     public Color ActiveLinkColor
     {
        get {
           return m_activeLinkColor;
        }
        set {
           this.m_activeLinkColor = value;
        }
     }
     /// <summary>
     /// Left at the default Color struct (empty) until a caller assigns one, as is the link colour
     /// below.
     /// </summary>
     private Color m_activeLinkColor;
     /// <summary>
     /// LinkColor
     /// </summary>
     public Color LinkColor
     {
        get {
           return m_linkColor;
        }
        set {
           this.m_linkColor = value;
        }
     }
     private Color m_linkColor;
     /// <summary>
     /// CellClicked
     /// </summary>
     public GridEventHandler CellClicked { get; set; }
    }
}
