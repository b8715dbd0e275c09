/*
 * A filter panel that lets the user choose between all records and a from/to range typed into two
 * text boxes. The two radio buttons, the SelectedOperation property and the backing field
 * m_selectedOperation are kept in step. Entering either text box switches to the range option and
 * snapshots both texts; leaving a box reports the snapshot and the current text through
 * ValueChanged. When the all option is active, the text accessors read as empty,
 * UpdateControlState clears the boxes, and GetValuesFromOperation passes empty strings into the
 * filter arguments.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.DataTypes.FilterOptions;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    [DesignTimeVisible ( true )]
    public partial class AllRangeFilterText : TextBasedFilterPanel
    {        
        /// <summary>
        /// Creates a new AllRangeFilterText object.
        /// </summary>        
        public AllRangeFilterText ()
        {
            InitializeComponent ();
            // Set after InitializeComponent so the field agrees with the designer, which starts
            // with m_radio_All checked.
            m_selectedOperation = eFilterOperator.RecordAll;
            m_panelType = FilterPanelTypes.AllRangeText;
        }
        /// <summary>
        /// Gets or sets the default filter operator for this panel.
        /// </summary>
        [Category ( "Filter Settings" )]
        [DefaultValue ( eFilterOperator.RecordAll )]
        [Description ( "Which operation is selected by default for this panel." )]
        public override eFilterOperator SelectedOperation
        {
            get
            {
                return m_selectedOperation;
            }
            set
            {
                // Assigning the current value does nothing, so the radio buttons are not touched
                // and no CheckedChanged fires.
                if ( value != m_selectedOperation )
                {
                    // The field is updated before a radio button is checked, so code reached from
                    // the CheckedChanged handlers already sees the new operator.
                    m_selectedOperation = value;
                    switch ( value )
                    {
                        case eFilterOperator.RecordAll:
                            m_radio_All.Checked = true;
                            break;
                        case eFilterOperator.RecordRange:
                            m_radio_Range.Checked = true;
                            break;                        
                        // Other operators only update the field and leave both radio buttons as
                        // they are.
                        default:
                            break;
                    }
                }
            }
        }
        public override string FromText
        {
            get
            {
                string fromValue = string.Empty;
                // Under RecordAll this returns an empty string even if the From box still holds
                // text.
                switch ( SelectedOperation )
                {
                    case eFilterOperator.RecordAll:
                        break;
                    case eFilterOperator.RecordRange:
                        fromValue = FromValue;
                        break;
                    default:
                        break;
                }
                return fromValue;
            }
            set
            {
                // Writes are ignored unless the range option is active, so a value assigned while
                // on RecordAll is lost rather than stored.
                switch ( SelectedOperation )
                {
                    case eFilterOperator.RecordAll:
                        break;
                    case eFilterOperator.RecordRange:
                        FromValue = value;
                        break;
                    default:
                        break;
                }
            }
        }
        public override string ToText
        {
            get
            {
                string fromValue = string.Empty;
                // Mirrors FromText but reads the To box.
                switch ( SelectedOperation )
                {
                    case eFilterOperator.RecordAll:
                        break;
                    case eFilterOperator.RecordRange:
                        fromValue = ToValue;
                        break;
                    default:
                        break;
                }
                return fromValue;
            }
            set
            {
                switch ( SelectedOperation )
                {
                    case eFilterOperator.RecordAll:
                        break;
                    case eFilterOperator.RecordRange:
                        ToValue = value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default 'from' value for the options first input box.
        /// </summary>
        [Category ( "Filter Settings" )]
        [DefaultValue ( "" )]
        [Description ( "Default value set for the 'From' value on this panel." )]
        public string FromValue
        {
            get
            {
                return m_txtbox_From.Text;
            }
            set
            {
                // The old text is captured only on a real change; assigning the same string leaves
                // m_oldFromValue as it was.
                if ( value != m_txtbox_From.Text )
                {
                    m_oldFromValue = m_txtbox_From.Text;
                    m_txtbox_From.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the default 'to' value for the options second input box.
        /// </summary>
        [Category ( "Filter Settings" )]
        [DefaultValue ( "" )]
        [Description ( "Default value for the 'To' value on this panel." )]
        public string ToValue
        {
            get
            {
                return m_txtbox_To.Text;
            }
            set
            {
                // Same rule as FromValue: m_oldToValue changes only when the text actually
                // differs.
                if ( value != m_txtbox_To.Text )
                {
                    m_oldToValue = m_txtbox_To.Text;
                    m_txtbox_To.Text = value;
                }
            }
        }      

        /// <summary>
        /// Determines whether eligible controls are enabled or disabled based on the selected option.
        /// </summary>
        protected override void UpdateControlState ()
        {
            // The text boxes are reachable by Tab only while the range option is checked.
            m_txtbox_From.TabStop = m_radio_Range.Checked;
            m_txtbox_To.TabStop = m_radio_Range.Checked;
            if ( false == m_radio_Range.Checked )
            {
                // Clearing goes through the property setters, so the old-value fields take the
                // cleared text, e.g. "100" becomes m_oldFromValue.
                FromValue = string.Empty;
                ToValue = string.Empty;
                m_txtbox_From.PromptText = string.Empty;
                m_txtbox_To.PromptText = string.Empty;
            }
            else
            {
                // The prompt hints are shown only in range mode and are removed otherwise.
                m_txtbox_From.PromptText = FirstRecordPromptText;
                m_txtbox_To.PromptText = LastRecordPromptText;
            }
        }

        /// <summary>
        /// Sets the values of the argument set depending on what options are selected.
        /// </summary>
        /// <param name="args">Event args.</param>
        /// <param name="argSet">Argument set to use when setting the values from the panel to the event args.</param>
        protected override void GetValuesFromOperation ( FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet )
        {
            // The operator comes from the argument set, not from this panel's own selection.
            switch ( args.GetOperationFromArgSet ( argSet ) )
            {
                case eFilterOperator.RecordRange:
                    {
                        args.SetValuesToArgs ( argSet, FromValue, ToValue );
                        break;
                    }
                case eFilterOperator.RecordAll:
                    {
                        // All records is passed as an empty From and To pair.
                        args.SetValuesToArgs ( argSet, "", "" );
                        break;
                    }
                // Any other operator leaves the arguments unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Initializes string resources for localization of filter panel.
        /// </summary>
        protected override void InitializeStringResources ()
        {
            m_radio_All.Text = AllRadioText;
            m_radio_Range.Text = RangeRadioText;
            m_label_From.Text = FromLabelText;
            m_label_To.Text = ToLabelText;
        }

        /// <summary>
        /// CheckedChanged fires on both the button being cleared and the one being set; checking
        /// Checked reports only the newly selected option, so each switch is reported once.
        /// </summary>
        private void m_radio_All_CheckedChanged ( object sender, EventArgs e )
        {
            if ( ( sender as RadioButton ).Checked )
            {
                FilterOperatorChanged ( eFilterOperator.RecordAll );
            }
        }

        private void m_radio_Range_CheckedChanged ( object sender, EventArgs e )
        {
            if ( ( sender as RadioButton ).Checked )
            {
                FilterOperatorChanged ( eFilterOperator.RecordRange );
            }
        }

        /// <summary>
        /// Selects the range option and remembers the current values when a range box gets the focus.
        /// </summary>
        private void m_txtbox_Range_Enter ( object sender, EventArgs e )
        {
            // Focusing a box selects the range option; if it is already selected, the setter
            // returns early.
            SelectedOperation = eFilterOperator.RecordRange;
            // The snapshot is taken after the switch, so the Leave handlers compare the edit
            // against the text as it stood when editing began.
            m_oldFromValue = m_txtbox_From.Text;
            m_oldToValue = m_txtbox_To.Text;
        }

        private void m_txtbox_From_Leave ( object sender, EventArgs e )
        {
            // The report is made on every Leave, even when the text did not change; the code
            // identifies the From box as 0.
            ValueChanged ( (int)FieldValueChanged.FromValue, m_oldFromValue, m_txtbox_From.Text );
        }

        private void m_txtbox_To_Leave ( object sender, EventArgs e )
        {
            // Reported with code 1, the ToValue member of FieldValueChanged.
            ValueChanged ( (int)FieldValueChanged.ToValue, m_oldToValue, m_txtbox_To.Text );
        }

        /// <summary>
        /// Members take the implicit values 0 and 1, which are passed to ValueChanged as integers.
        /// </summary>
        protected enum FieldValueChanged
        {
            FromValue,
            ToValue
        }
    }
}
