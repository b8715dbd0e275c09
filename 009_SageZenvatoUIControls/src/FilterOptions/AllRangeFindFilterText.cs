using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

using Sage.Zenvato.DataTypes.FilterOptions;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    /// <summary>
    /// Panel extension that provides text fields to allow a range, filter all items, or filters for the specific value typed.
    /// </summary>
    [DesignTimeVisible( true )]
    public partial class AllRangeFindFilterText : TextBasedFilterPanel
    {
        /// <summary>
        /// Baselines start empty, so a Leave before any Enter compares against an empty string.
        /// </summary>
        private string m_oldFromValue = string.Empty;
        private string m_oldToValue = string.Empty;
        private string m_oldFindValue = string.Empty;

        #region Public Properties

        /// <summary>
        /// This is the selected operation used to build the 'Where' clause.
        /// </summary>
        [Category( "Filter Settings" ), DefaultValue( eFilterOperator.All ),
        Description( "Which operation is selected by default for this panel." )]
        public override eFilterOperator SelectedOperation
        {
            // The field is written before the radio is checked, so a CheckedChanged handler that
            // reads SelectedOperation already sees the new value.
            get { return m_selectedOperation; }
            set
            {
                // Checking a radio raises its CheckedChanged handler. Skipping equal values stops
                // a second FilterOperatorChanged call when the operator has not changed.
                if( value != m_selectedOperation )
                {
                    m_selectedOperation = value;

                    switch( value )
                    {
                        case eFilterOperator.All: m_radio_All.Checked = true; break;
                        case eFilterOperator.Range: m_radio_Range.Checked = true; break;
                        case eFilterOperator.Find: m_radio_Find.Checked = true; break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text to display in the 'From' text box
        /// </summary>
        public override string FromText
        {
            get
            {
                string sRet = string.Empty;

                switch( SelectedOperation )
                {
                    // From doubles as the Find text in Find mode. In All mode it always reads
                    // empty, and setting it has no effect.
                    case eFilterOperator.Range:
                        sRet = FromValue;
                        break;

                    case eFilterOperator.Find:
                        sRet = FindValue;
                        break;
                }

                return sRet;
            }
            set
            {
                switch( SelectedOperation )
                {
                    case eFilterOperator.Range:
                        FromValue = value;
                        break;

                    case eFilterOperator.Find:
                        FindValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the text to display in the 'To' text box
        /// </summary>
        public override string ToText
        {
            get
            {
                string sRet = string.Empty;

                // To has meaning only for Range. In other modes it reads empty and writes are
                // ignored.
                switch( SelectedOperation )
                {
                    case eFilterOperator.Range:
                        sRet = ToValue;
                        break;
                }

                return sRet;
            }
            set
            {
                switch( SelectedOperation )
                {
                    case eFilterOperator.Range:
                        ToValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of the 'From' text box.
        /// </summary>
        [Category( "Filter Settings" ), DefaultValue( "" ),
        Description( "Default value set for the 'From' value on this panel." )]
        public string FromValue
        {
            get { return m_txtbox_From.Text; }
            set 
            {
                if( value != m_txtbox_From.Text )
                {
                    // The old value is saved only when the text really changes. Writing the same
                    // text keeps the earlier baseline.
                    m_oldFromValue = m_txtbox_From.Text;
                    m_txtbox_From.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of the 'To' text box.
        /// </summary>
        [Category( "Filter Settings" ), DefaultValue( "" ),
        Description( "Default value for the 'To' value on this panel." )]
        public string ToValue
        {
            get { return m_txtbox_To.Text; }
            set
            {
                if( value != m_txtbox_To.Text )
                {
                    m_oldToValue = m_txtbox_To.Text;
                    m_txtbox_To.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of the 'Find' text box.
        /// </summary>
        [Category( "Filter Settings" ), DefaultValue( "" ),
        Description( "Default value for the 'Find' value on this panel." )]
        public string FindValue
        {
            get { return m_txtbox_Find.Text; }
            set
            {
                if( value != m_txtbox_Find.Text )
                {
                    m_oldFindValue = m_txtbox_Find.Text;
                    m_txtbox_Find.Text = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public AllRangeFindFilterText()
        {
            InitializeComponent();

            // This matches the designer, which checks m_radio_All, and the DefaultValue of
            // SelectedOperation. The setter's equality check then skips re-checking it.
            m_selectedOperation = eFilterOperator.All;

            m_panelType = FilterPanelTypes.AllRangeFindText;
        }

        #region Control State
        /// <summary>
        /// Disables the text controls based on which radio button is selected.
        /// </summary>
        protected override void UpdateControlState()
        {
            // Only the boxes for the checked mode are in the tab order. The designer starts all
            // three with TabStop false, to match the default All mode.
            m_txtbox_From.TabStop = m_radio_Range.Checked;
            m_txtbox_To.TabStop = m_radio_Range.Checked;

            m_txtbox_Find.TabStop = m_radio_Find.Checked;

            if( m_radio_Range.Checked )
            {
                m_txtbox_From.PromptText = FirstRecordPromptText;
                m_txtbox_To.PromptText = LastRecordPromptText;
            }
            else
            {
                // Leaving Range empties both boxes through the setters, which first store the
                // previous text as the old value. A stale range is never reported after the mode
                // changes.
                FromValue = string.Empty;
                ToValue = string.Empty;

                m_txtbox_From.PromptText = string.Empty;
                m_txtbox_To.PromptText = string.Empty;
            }

            if( m_radio_Find.Checked )
            {
                m_txtbox_Find.PromptText = FindContactPromptText;
            }
            else
            {
                // Find is cleared the same way whenever its radio is not checked. In All mode, all
                // three boxes end up empty with no prompt text.
                FindValue = string.Empty;

                m_txtbox_Find.PromptText = string.Empty;
            }
        }
        #endregion

        #region Values

        /// <summary>
        /// Gets the arguments by operation
        /// </summary>
        protected override void GetValuesFromOperation( FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet )
        {
            switch( args.GetOperationFromArgSet( argSet ) )
            {
                case eFilterOperator.All:
                    // All sends two empty values, so no bounds reach the report filter.
                    args.SetValuesToArgs( argSet, "", "" );
                    break;

                case eFilterOperator.Range:
                    args.SetValuesToArgs( argSet, FromValue, ToValue );
                    break;

                case eFilterOperator.Find:
                    // A name search uses only the first value slot. The second is always empty.
                    args.SetValuesToArgs( argSet, FindValue, "" );
                    break;
            }
        }

        #endregion

        #region Strings

        /// <summary>
        /// Initializes all strings to their loaded values.
        /// </summary>
        protected override void InitializeStringResources()
        {
            m_radio_All.Text = AllRadioText;
            m_radio_Range.Text = RangeRadioText;
            m_label_From.Text = FromLabelText;
            m_label_To.Text = ToLabelText;

            // Find By Name

            // One Name Radio Button
            m_radio_Find.Text = FindRadioText;
            // 'Help'
            m_label_FindHelp.Text = FindContactHelpText;
        }
        #endregion

        #region Field Changed Events

        /// <summary>
        /// Occurs when the m_radioButtons Checked status change.  If checked, the operator has changed.
        /// </summary>
        private void m_radio_All_CheckedChanged( object sender, EventArgs e )
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Reacting only when Checked is true gives one notification per switch.
            if( ( sender as RadioButton ).Checked )
            {
                FilterOperatorChanged( eFilterOperator.All );
            }
        }

        /// <summary>
        /// Occurs when the m_radioButtons Checked status change.  If checked, the operator has changed.
        /// </summary>
        private void m_radio_Range_CheckedChanged( object sender, EventArgs e )
        {
            if( ( sender as RadioButton ).Checked )
            {
                FilterOperatorChanged( eFilterOperator.Range );
            }
        }

        /// <summary>
        /// Occurs when the m_radioButtons Checked status change.  If checked, the operator has changed.
        /// </summary>
        private void m_radio_Find_CheckedChanged( object sender, EventArgs e )
        {
            if( ( sender as RadioButton ).Checked )
            {
                FilterOperatorChanged( eFilterOperator.Find );
            }
        }

        /// <summary>
        /// Sets the 'SelectedOperation' to 'Range'
        /// </summary>
        private void m_txtbox_Range_Enter( object sender, EventArgs e )
        {
            // The operator switches before the snapshot. Typing in a box therefore selects its
            // mode, and clearing the other boxes cannot alter this box's old value.
            SelectedOperation = eFilterOperator.Range;

            // The text on entry becomes the baseline for the Leave handlers. For example, entering
            // with "A" and leaving with "B" reports the change from "A" to "B".
            m_oldFromValue = m_txtbox_From.Text;
            m_oldToValue = m_txtbox_To.Text;
        }
        /// <summary>
        /// Sets the 'SelectedOperation' to 'Find'
        /// </summary>
        private void m_txtbox_Find_Enter( object sender, EventArgs e )
        {
            SelectedOperation = eFilterOperator.Find;

            m_oldFindValue = m_txtbox_Find.Text;
        }

        /// <summary>
        /// Enumerated value for the FieldChanged events.
        /// </summary>
        protected enum FieldValueChanged
        {
            /// <summary>
            /// These values are sent as plain ints to ValueChanged, so renumbering them changes
            /// what receivers see.
            /// </summary>
            FromValue = 0,
            ToValue = 1,
            FindValue = 2
        }

        /// <summary>
        /// Occurs when the From field changes.  If changed, the value has changed.
        /// </summary>
        private void m_txtbox_From_Leave( object sender, EventArgs e )
        {
            // This runs on every Leave, even when the text is unchanged. Any change filtering is
            // left to ValueChanged, which receives both values.
            ValueChanged( (int) FieldValueChanged.FromValue, m_oldFromValue, m_txtbox_From.Text );
        }
        /// <summary>
        /// Occurs when the To field changes.  If changed, the value has changed.
        /// </summary>
        private void m_txtbox_To_Leave( object sender, EventArgs e )
        {
            ValueChanged( (int) FieldValueChanged.ToValue, m_oldToValue, m_txtbox_To.Text );
        }
        /// <summary>
        /// Occurs when the 'Find' field changes.  If changed, the value has changed.
        /// </summary>
        private void m_txtbox_Find_Leave( object sender, EventArgs e )
        {
            ValueChanged( (int) FieldValueChanged.FindValue, m_oldFindValue, m_txtbox_Find.Text );
        }

        #endregion

        /// <summary>
        /// Launches the HelpId for 'Find by Name' when the 'Help' link is clicked.
        /// </summary>
        private void m_label_FindHelp_Click( object sender, HotSpotMouseEventArgs e )
        {
            FireHelpLinkClicked( 17776 );
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
    }
}
