using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// This class is used to create a customizable field control on 
    /// a winform.
    /// </summary>
    [DesignTimeVisible(true)]
    public partial class ZenvatoCustomizableFieldsControl : ZenvatoUserControl
    {
        #region Delegates and Events

        public delegate void CustomizeFieldsEventHandler( object sender, EventArgs e );

        #region CustomizeClicked event
        /// <summary>
        /// Notifies control container that the user wants to customize the fields for the Application.
        /// </summary>
        [Category("Action")]
        [Description("Occurs when the user clicks the 'customize these fields for your business' link.")]
        public event CustomizeFieldsEventHandler CustomizeClicked;
        #endregion

        #endregion

        #region Protected Member Variables
        
        /// <summary>
        /// Five slots, one for each designer field, filled by the constructor.
        /// </summary>
        protected Control[] m_controlList = new Control[5];
        protected Control[] m_labelList = new Control[5];
        protected Control[] m_numberList = new Control[5];
        #endregion

        #region Private Member Variables

        /// <summary>
        /// These are indexes into the layout panel's ColumnStyles in the designer's order: 120 px
        /// margin, 16 px number, 50% field, 120 px gutter, 16 px number, 50% field, 120 px margin.
        /// If that order changes, these must change too.
        /// </summary>
        private const int m_leftMarginColumn = 0;
        private const int m_leftControlColumn = 1;
        private const int m_centerGutterColumn = 3;
        private const int m_rightControlColumn = 4;
        private const int m_rightMarginColumn = 6;

        #endregion

        #region Constructors

        #region Default constructor
        public ZenvatoCustomizableFieldsControl()
            : base()
        {
            InitializeComponent();

            // No one can tab onto the link control
            m_linkLabelCustomize.TabStop = false;

            m_groupBox.Text = "Customizable Fields";

            // Seeds ControlWidth from the designer width without going through its setter, so the
            // column styles are left as designed.
            m_currentControlWidth = m_textBox1.Width;

            // Index i holds field i+1 in all three lists. Fields 1 to 3 sit in the left column and
            // fields 4 and 5 in the right.
            this.ControlList[0] = m_textBox1;
            this.ControlList[1] = m_textBox2;
            this.ControlList[2] = m_textBox3;
            this.ControlList[3] = m_textBox4;
            this.ControlList[4] = m_textBox5;

            this.LabelList[0] = m_label1;
            this.LabelList[1] = m_label2;
            this.LabelList[2] = m_label3;
            this.LabelList[3] = m_label4;
            this.LabelList[4] = m_label5;

            this.NumberList[0] = m_lblNumber1;
            this.NumberList[1] = m_lblNumber2;
            this.NumberList[2] = m_lblNumber3;
            this.NumberList[3] = m_lblNumber4;
            this.NumberList[4] = m_lblNumber5;

            // Runs after the lists are filled, because the handler reads every entry of
            // ControlList. A list assigned later through a protected setter gets no handler.
            for ( int i = 0; i < this.ControlList.GetLength( 0 ); i++ )
            {
                this.ControlList[i].EnabledChanged += new EventHandler( this.TextBox_EnabledChanged );
            }
        }

        #endregion

        #endregion

        #region Protected Member Variables

        protected int m_currentControlWidth;

        #endregion

        #region Public Properties

        #region LeftControlOffset
        /// <summary>
        /// The gap between left edge of the control and the left edge of the left controls. 
        /// </summary>
        [Category("Layout")]
        [Description("The offset from the group box to the left column of controls.")]
        public float LeftControlOffset
        {
            // This column is sized as Absolute, so Width here is in pixels.
            get { return this.m_layoutPanel.ColumnStyles[m_leftMarginColumn].Width; }
            set { this.m_layoutPanel.ColumnStyles[m_leftMarginColumn].Width = value; }
        }
        #endregion

        #region RightControlOffset
        /// <summary>
        /// The gap between the right controls and the right edge of the control.
        /// </summary>
        [Category("Layout")]
        [Description("The offset from the group box to the right column of controls.")]
        public float RightControlOffset
        {
            get { return this.m_layoutPanel.ColumnStyles[m_rightMarginColumn].Width; }
            set { this.m_layoutPanel.ColumnStyles[m_rightMarginColumn].Width = value; }
        }
        #endregion

        #region CenterGutter
        /// <summary>
        /// The amount of space between the center columns.
        /// </summary>
        [Category("Layout")]
        [Description("Width of the gutter that divides the two columns of controls.")]
        public float CenterGutter
        {
            get { return this.m_layoutPanel.ColumnStyles[m_centerGutterColumn].Width; }
            set { this.m_layoutPanel.ColumnStyles[m_centerGutterColumn].Width = value; }
        }
        #endregion

        #region Title
        /// <summary>
        /// Setting the group box title
        /// </summary>
        [Category("Appearance")]
        [Description("Group box title")]
        public string Title
        {
            get { return this.m_groupBox.Text; }
            set { this.m_groupBox.Text = value; }
        }
        #endregion

        #region ControlWidth
        /// <summary>
        /// Resize the width of the text box controls.
        /// </summary>
        [Category("Layout")]
        [Description("Edit text box width")]
        public int ControlWidth
        {
            get { return m_currentControlWidth; }
            set
            {
                m_currentControlWidth = value;

                // The value must be at least 16 so that the second column of each pair does not go
                // negative. For example, 202 gives 16 and 186.
                this.m_layoutPanel.ColumnStyles[m_leftControlColumn + 1].SizeType = SizeType.Absolute;
                this.m_layoutPanel.ColumnStyles[m_rightControlColumn + 1].SizeType = SizeType.Absolute;
                this.m_layoutPanel.ColumnStyles[m_leftControlColumn].Width = 16;
                this.m_layoutPanel.ColumnStyles[m_leftControlColumn + 1].Width = value - 16;
                this.m_layoutPanel.ColumnStyles[m_rightControlColumn].Width = 16;
                this.m_layoutPanel.ColumnStyles[m_rightControlColumn + 1].Width = value - 16;
            }
        }
        #endregion

        #region ControlList
        /// <summary>
        /// Numbered input fields.
        /// </summary>
        [Browsable( false )]
        public Control[] ControlList
        {
            get { return this.m_controlList; }
            protected set { this.m_controlList = value; }
        }
        #endregion

        #region LabelList
        [Browsable( false )]
        public Control[] LabelList
        {
            get { return this.m_labelList; }
            protected set { this.m_labelList = value; }
        }
        #endregion

        #region NumberList
        [Browsable( false )]
        public Control[] NumberList
        {
            get { return this.m_numberList; }
            protected set { this.m_numberList = value; }
        }
        #endregion

        #endregion

        #region Private Methods

        #region TextBox_EnabledChanged
        /// <summary>
        /// Enable/Disable tab stop on the container when the underlying textboxes are enabled/disabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_EnabledChanged( object sender, EventArgs e )
        {
            // if any of the controls are enabled, then this group should be a tab stop
            bool bTabStop = false;
            // Stops at the first enabled box. If none is enabled, the panel leaves the tab order.
            for ( int i = 0; i < ControlList.GetLength(0) && !bTabStop; i++ )
            {
                bTabStop = ControlList[i].Enabled;
            }
            // put the control into the tab order
            this.TabStop = bTabStop;
        }
        #endregion

        #region OnLinkClicked
        /// <summary>
        /// User clicked the customize these fields link.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLinkClicked( object sender, HotSpotMouseEventArgs e )
        {
            // The handler is copied first so that a subscriber removed after the null check cannot
            // cause a null call.
            CustomizeFieldsEventHandler handler = CustomizeClicked;
            if ( null != handler )
            {
                // Subscribers get empty EventArgs rather than the mouse details of the hotspot
                // click.
                EventArgs args = new EventArgs();
                handler( this, args );
            }
        }
        #endregion
        #endregion

    }

}
