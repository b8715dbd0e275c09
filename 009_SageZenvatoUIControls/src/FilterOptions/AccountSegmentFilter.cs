/*
 * Provides a filter panel for account segments with three modes chosen by radio buttons: no
 * restriction, a wildcard text pattern, or a From/To range picked from the values of one chosen
 * segment. The SelectedOperation setter is the hub: it checks the matching radio button, fills the
 * From and To lists for the chosen segment, and selects that segment in the Type list, with each
 * of the five lookup operators standing for one segment index. Segment names and value lists are
 * loaded once, lazily, on the first lookup selection or on panel initialization. Enter handlers
 * switch the mode and record the starting text, Leave handlers report old and new text through
 * ValueChanged, and GetValuesFromOperation hands the current mode's values to the filter
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    /// <summary>
    /// This class represents the UI for an AccountSegmentFilter.
    /// </summary>
    [DesignTimeVisible(true)]
    public class AccountSegmentFilter : TextBasedFilterPanel
    {
        #region Protected Constants

        /// <summary>
        /// These are values that refer to the text box fields on this panel.
        /// WARNING: If you add to this enum, make sure it matches the indices on the 3 combo boxes.
        /// </summary>
        protected enum FieldValueChanged
        {
            /// <summary>
            /// The account value from combo box
            /// </summary>
            FromValue,

            /// <summary>
            /// The account value to combo box
            /// </summary>
            ToValue,

            /// <summary>
            /// The account field is a string with wild cards.
            /// </summary>
            Wildcard
        }

        #endregion Protected Constants

        #region Public Constants

        /// <summary>
        /// Specifies the current maximum number of account segments
        /// </summary>
        public const int MaximumAccountSegments = 5;

        #endregion Public Constants

        #region Public Data Types

        /// <summary>
        /// This enum lists the indexes of the account type combo box.
        /// Each one represents one of 5 possible account segments in the dropdown list.
        /// </summary>
        public enum SegmentType
        {
            /// <summary>
            /// 1st Accounting Section
            /// </summary>
            AccountSegment1,
            /// <summary>
            /// 2nd Accounting Section
            /// </summary>
            AccountSegment2,
            /// <summary>
            /// 3rd Accounting Section
            /// </summary>
            AccountSegment3,
            /// <summary>
            /// 4th Accounting Section
            /// </summary>
            AccountSegment4,
            /// <summary>
            /// 5th Accounting Section
            /// </summary>
            AccountSegment5
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Baseline text for the From combo, passed as the old value when the combo loses focus or
        /// changes selection. It is refreshed by the FromValue setter and by m_cmbbox_Type_Enter,
        /// so a value set in code does not later show up as a user change.
        /// </summary>
        private string m_oldFromValue = string.Empty;
        /// <summary>
        /// Baseline text for the To combo, kept the same way as m_oldFromValue.
        /// </summary>
        private string m_oldToValue = string.Empty;
        /// <summary>
        /// Baseline text for the wildcard box, set by the WildcardValue setter and by
        /// m_txtbox_Wildcard_Enter.
        /// </summary>
        private string m_oldWildcardValue = string.Empty;
        /// <summary>
        /// One list of selectable values per segment, indexed by the same position as the Type
        /// combo entries, so entry 2 of the Type list feeds m_SegmentList[2] into From and To. It
        /// stays null until LoadSegmentData runs.
        /// </summary>
        private List<List<string>> m_SegmentList = null;
        /// <summary>
        /// Segment descriptors whose names replace the designer's placeholder entries in the Type
        /// combo, in the same order as m_SegmentList.
        /// </summary>
        private List<AccountSegmentData> m_segmentTypeList = null;
        /// <summary>
        /// Guards LoadSegmentData so the segment data is fetched only once, whichever runs first:
        /// InitializePanel or a lookup operator being set.
        /// </summary>
        private bool m_areSegmentListsCreated = false;

        #endregion

        #region Protected Members

        /// <summary>
        /// The text of the "Type" radio button.
        /// </summary>
        protected readonly string TypeRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.Type", false);

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor. Creates the AccountSegmentFilter.
        /// </summary>
        public AccountSegmentFilter()
        {
            // Builds the controls first, because the SelectedOperation assignment below touches
            // the radio buttons and combos.
            InitializeComponent();
            // Enum.ToObject with -1 yields an operator value that matches no named case. This
            // forces the next assignment of All through the setter's change check, so the All
            // radio really gets checked and the Type list really gets cleared.
            m_selectedOperation = (eFilterOperator)Enum.ToObject(typeof(eFilterOperator), -1); // less than zero, temporarily
            this.SelectedOperation = eFilterOperator.All; // If we don't initiate the subfilter in this fashion, we won't see the controls state properly change.
            // Tags the panel with its kind, stored in the base class field.
            m_panelType = FilterPanelTypes.AccountSegment;
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Sets/gets the filter operation on the panel.  The order of SelectedOperation sets is important here
        /// because there is a such a high level of coupling between the check status of the radio buttons, the
        /// indexing of the operation strings and the corresponding operators.
        /// </summary>
        /// <value></value>
        [DefaultValue(eFilterOperator.All),
        Description("What operation is selected on the panel."),
        Category("Filter Settings")]
        public override eFilterOperator SelectedOperation
        {
            get { return m_selectedOperation; }
            set
            {
                // Assigning the current value does nothing, so repeated sets raise no radio or
                // combo events.
                if (value != m_selectedOperation)
                {
                    // The field is stored before any control is touched. Checking a radio can
                    // raise its CheckedChanged handler, and that handler may assign
                    // SelectedOperation again; with the field already updated, the nested
                    // assignment is skipped when it carries the same value.
                    m_selectedOperation = value;

                    switch (value)
                    {
                        case eFilterOperator.All:
                            m_radio_All.Checked = true;

                            // The All and Wildcard modes use no segment, so the Type combo is left
                            // with no selection. That selection index of -1 is ignored by
                            // m_cmbbox_Type_SelectedIndexChanged.
                            ComboBasedFilterPanel.ClearDropDownListSelection(m_cmbbox_Type);

                            break;
                        case eFilterOperator.Wildcard:
                            m_radio_Wildcard.Checked = true;

                            ComboBasedFilterPanel.ClearDropDownListSelection(m_cmbbox_Type);

                            break;
                        case eFilterOperator.LookupItem:
                        case eFilterOperator.LookupItemOrder:
                        case eFilterOperator.LookupItemList:
                        case eFilterOperator.LookupItemListOrder:
                        case eFilterOperator.LookupItemListBreak:
                            m_radio_Type.Checked = true;

                            // Segment data may not be loaded yet if this setter runs before
                            // InitializePanel.
                            if (!m_areSegmentListsCreated)
                            {
                                LoadSegmentData();
                            }
                            // Refills From and To with the values of the segment this operator
                            // stands for. For example, LookupItemList maps to index 2, so the
                            // lists get m_SegmentList[2].
                            LoadSegmentDataToComboBoxList(GetTypeIndexFromOperator(value));
                            // Shows the matching segment in the Type combo, using the same index
                            // that chose the value lists.
                            ComboBasedFilterPanel.SetDropDownListSelection(m_cmbbox_Type, GetTypeIndexFromOperator(value));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// This is "From" attribute here.
        /// Delegates the work to the property here that matches what radio button the user has selected.
        /// Allows the user to get the "From" value of this subfilter regardless of what radio button selection
        /// they have made.
        /// </summary>
        public override string FromText
        {
            get
            {
                string retVal = string.Empty;

                // The value returned depends on the mode. All gives an empty string, Wildcard
                // gives the pattern text, and every lookup operator gives the From combo text.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.All:
                        break;

                    case eFilterOperator.Wildcard:
                        retVal = this.WildcardValue;
                        break;

                    case eFilterOperator.LookupItem:
                    case eFilterOperator.LookupItemOrder:
                    case eFilterOperator.LookupItemList:
                    case eFilterOperator.LookupItemListOrder:
                    case eFilterOperator.LookupItemListBreak:
                        retVal = this.FromValue;
                        break;
                }

                return retVal;
            }
            set
            {
                // Assignments are routed by mode the same way as the getter. In All mode the value
                // is dropped.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.All:
                        break;

                    case eFilterOperator.Wildcard:
                        WildcardValue = value;
                        break;

                    case eFilterOperator.LookupItem:
                    case eFilterOperator.LookupItemOrder:
                    case eFilterOperator.LookupItemList:
                    case eFilterOperator.LookupItemListOrder:
                    case eFilterOperator.LookupItemListBreak:
                        FromValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// This is "To" attribute here.
        /// Delegates the work to the property here that matches what radio button the user has selected.
        /// Allows the user to set the "To" value of this subfilter regardless of what radio button selection
        /// they have made.
        /// </summary>
        public override string ToText
        {
            get
            {
                string retVal = string.Empty;

                // Only the lookup modes have a "To" value. All and Wildcard return an empty
                // string.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.All:
                        break;

                    case eFilterOperator.Wildcard:
                        break;

                    case eFilterOperator.LookupItem:
                    case eFilterOperator.LookupItemOrder:
                    case eFilterOperator.LookupItemList:
                    case eFilterOperator.LookupItemListOrder:
                    case eFilterOperator.LookupItemListBreak:
                        retVal = this.ToValue;
                        break;
                }

                return retVal;
            }
            set
            {
                // In All and Wildcard modes the assignment is dropped, because those modes have no
                // "To" field.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.All:
                        break;

                    case eFilterOperator.Wildcard:
                        break;

                    case eFilterOperator.LookupItem:
                    case eFilterOperator.LookupItemOrder:
                    case eFilterOperator.LookupItemList:
                    case eFilterOperator.LookupItemListOrder:
                    case eFilterOperator.LookupItemListBreak:
                        ToValue = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets/sets the from field for the controls if the radio button "Type"
        /// is selected.
        /// </summary>
        [DefaultValue(""),
        Description("Default value set for the 'From' value on this panel."),
        Category("Filter Settings")]
        public virtual string FromValue
        {
            get
            {
                return m_cmbbox_From.Text;
            }
            set
            {
                // The baseline is updated only when the text actually changes. Assigning the text
                // already shown leaves m_oldFromValue as it was.
                if (value!= m_cmbbox_From.Text)
                {
                    // The baseline is recorded before the combo changes. Changing the selection
                    // raises SelectedIndexChanged, which is wired to m_cmbbox_From_Leave; with the
                    // baseline already equal to the new text, that handler sees old and new values
                    // that match.
                    m_oldFromValue = value;

                    if (value != string.Empty)
                    {
                        m_cmbbox_From.Text = value;
                    }
                    else
                    {
                        // An empty value clears the selection through ComboBasedFilterPanel rather
                        // than by assigning empty text.
                        ComboBasedFilterPanel.ClearDropDownListSelection(m_cmbbox_From);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the to field for the controls if the radio button "Type"
        /// is selected.
        /// </summary>
        [DefaultValue(""),
        Description("Default value set for the 'To' value on this panel."),
        Category("Filter Settings")]
        public virtual string ToValue
        {
            get
            {
                return m_cmbbox_To.Text;
            }
            set
            {
                if (value != m_cmbbox_To.Text)
                {
                    // Recorded before the combo changes, for the same reason as in FromValue:
                    // m_cmbbox_To_Leave also runs on SelectedIndexChanged.
                    m_oldToValue = value;

                    if (value != string.Empty)
                    {
                        m_cmbbox_To.Text = value;
                    }
                    else
                    {
                        // An empty value clears the selection rather than assigning empty text, as
                        // FromValue does.
                        ComboBasedFilterPanel.ClearDropDownListSelection(m_cmbbox_To);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the main field for the controls if the Account List radio button is selected.
        /// </summary>
        [DefaultValue(""),
        Description("Default value set for the 'Wildcard' value on this panel."),
        Category("Filter Settings")]
        public virtual string WildcardValue
        {
            get
            {
                return m_txtbox_Wildcard.Text;
            }
            set
            {
                if (value != m_txtbox_Wildcard.Text)
                {
                    // Keeps the baseline equal to the text set in code, so the next
                    // m_txtbox_Wildcard_Leave compares against this value.
                    m_oldWildcardValue = value;
                    m_txtbox_Wildcard.Text = value;
                }
            }
        }

        #endregion

        #region Protected Methods and Events

        /// <summary>
        /// Helper function that gets the correct values from the controls on this panel, based
        /// on what operation is requested.
        /// </summary>
        /// <param name="args">The args that can be inspected and set.</param>
        /// <param name="argSet">Whether we're getting the main/secondary set.</param>
        protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
        {
            // The operator comes from the argument set, not from SelectedOperation. The main and
            // secondary sets can therefore each be filled according to their own operator.
            eFilterOperator oper = args.GetOperationFromArgSet(argSet);

            switch (oper)
            {
                case eFilterOperator.All:
                    // All carries no bounds, so both values are empty.
                    args.SetValuesToArgs(argSet, string.Empty, string.Empty);
                    break;

                case eFilterOperator.Wildcard:
                    // A wildcard pattern is a single value, so the second slot is empty.
                    args.SetValuesToArgs(argSet, WildcardValue, string.Empty);
                    break;

                case eFilterOperator.LookupItem:
                case eFilterOperator.LookupItemOrder:
                case eFilterOperator.LookupItemList:
                case eFilterOperator.LookupItemListOrder:
                case eFilterOperator.LookupItemListBreak:
                    // Every lookup operator passes the From/To pair. The operator itself
                    // identifies which segment the pair belongs to.
                    args.SetValuesToArgs(argSet, FromValue, ToValue);
                    break;
            }
        }

        /// <summary>
        /// We have to check whether this panel should be active when we change what the selected operator is.
        /// </summary>
        protected override void UpdateControlState()
        {
            // Only the controls of the checked mode remain in the tab order.
            m_cmbbox_Type.TabStop = m_radio_Type.Checked;
            m_cmbbox_From.TabStop = m_radio_Type.Checked;
            m_cmbbox_To.TabStop = m_radio_Type.Checked;
            m_txtbox_Wildcard.TabStop = m_radio_Wildcard.Checked;

            // Leaving the Type mode discards its segment choice and range. Returning to Type later
            // starts from segment 1 through m_radio_Type_CheckedChanged.
            if (!m_radio_Type.Checked)
            {
                ComboBasedFilterPanel.ClearDropDownListSelection(this.m_cmbbox_Type);
                // These go through the property setters, so the old-value baselines are reset to
                // empty along with the controls.
                FromValue = string.Empty;
                ToValue = string.Empty;
            }

            // Leaving Wildcard mode discards the pattern, so a stale pattern cannot be reported
            // once another mode is active.
            if (!m_radio_Wildcard.Checked)
            {
                WildcardValue = string.Empty;
            }
        }

        protected override void InitializePanel()
        {
            // The base initialization runs first, then the segment data is loaded if
            // SelectedOperation has not already loaded it.
            base.InitializePanel();

            if (!m_areSegmentListsCreated)
            {
                LoadSegmentData();
            }
        }

        /// <summary>
        /// This method initializes the strings for our Subfilter panel.
        /// </summary>
        protected override void InitializeStringResources()
        {
            // Copies the shared label texts inherited from the base panel, plus this panel's own
            // TypeRadioText, onto the controls.
            m_radio_All.Text = AllRadioText;
            m_radio_Type.Text = TypeRadioText;
            m_radio_Wildcard.Text = WildcardRadioText;
            m_label_From.Text = FromLabelText;
            m_label_To.Text = ToLabelText;
            m_label_WildcardHelp.Text = WildcardHelpText;
        }

        /// <summary>
        /// Sets the selected index for the combo box to be the first, if there is a first.
        /// </summary>
        /// <param name="cmbbox"></param>
        private void SetFirstComboBoxValue(ZenvatoComboBoxEx cmbbox)
        {
            // An empty list is left without a selection instead of failing on index 0.
            if (cmbbox.Items.Count > 0)
            {
                cmbbox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Maps each of the five lookup operators to a segment index from 0 to 4. All, Wildcard and
        /// any other operator give -1. Callers in this class pass it only lookup operators.
        /// </summary>
        private int GetTypeIndexFromOperator(eFilterOperator filterOperator)
        {
            int retVal = -1;

            switch (filterOperator)
            {
                case eFilterOperator.LookupItem:
                    retVal = (int) SegmentType.AccountSegment1;
                    break;
                case eFilterOperator.LookupItemOrder:
                    retVal = (int) SegmentType.AccountSegment2;
                    break;
                case eFilterOperator.LookupItemList:
                    retVal = (int) SegmentType.AccountSegment3;
                    break;
                case eFilterOperator.LookupItemListOrder:
                    retVal = (int) SegmentType.AccountSegment4;
                    break;
                case eFilterOperator.LookupItemListBreak:
                    retVal = (int) SegmentType.AccountSegment5;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Reverses GetTypeIndexFromOperator. An index outside 0 to 4 falls back to LookupItem,
        /// which is segment 1.
        /// </summary>
        private eFilterOperator GetOperatorFromTypeIndex(int index)
        {
            eFilterOperator retVal = eFilterOperator.LookupItem;
            
            switch (index)
            {
                case (int)SegmentType.AccountSegment1:
                    retVal = eFilterOperator.LookupItem;
                    break;
                case (int)SegmentType.AccountSegment2:
                    retVal = eFilterOperator.LookupItemOrder;
                    break;
                case (int)SegmentType.AccountSegment3:
                    retVal = eFilterOperator.LookupItemList;
                    break;
                case (int)SegmentType.AccountSegment4:
                    retVal = eFilterOperator.LookupItemListOrder;
                    break;
                case (int)SegmentType.AccountSegment5:
                    retVal = eFilterOperator.LookupItemListBreak;
                    break;
            }

            return retVal;
        }

        private void LoadSegmentData()
        {
            // The descriptor list drives both the Type combo entries and the per-segment value
            // lists, so their positions line up.
            m_segmentTypeList = AccountSegments.GetAccountSegmentTypeList();
            // Replaces the designer's placeholder entries "Segment 1" to "Segment 5" with the
            // names from the descriptors.
            SetSegmentTypeList(m_segmentTypeList, m_cmbbox_Type);

            // Fills m_SegmentList through the out parameter, with one inner list per descriptor.
            AccountSegments.CreateSegmentLists(out m_SegmentList, m_segmentTypeList);

            m_areSegmentListsCreated = true;
        }

        private void LoadSegmentDataToComboBoxList(int index)
        {
            // Both lists are cleared first, so a segment that has no data leaves From and To empty
            // instead of showing the previous segment's values.
            m_cmbbox_From.Items.Clear();
            m_cmbbox_To.Items.Clear();

            // If the data was never loaded, or the segment index is beyond the loaded lists, From
            // and To stay empty.
            if ((m_SegmentList != null) && (index < m_SegmentList.Count))
            {
                foreach (string _type in m_SegmentList[index])
                {
                    // From and To receive identical items, so both ends of the range are picked
                    // from the same set of values.
                    m_cmbbox_From.Items.Add(_type);
                    m_cmbbox_To.Items.Add(_type);
                }
            }
        }

        private void SetSegmentTypeList(List<AccountSegmentData> typeList, ZenvatoComboBoxEx cmbbox)
        {
            cmbbox.Items.Clear();

            foreach (AccountSegmentData _data in typeList)
            {
                cmbbox.Items.Add(_data.Name);
            }
        }

        #endregion

        #region Event Handlers

        private void m_radio_All_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radio_All.Checked)
            {
                // Reports the change through the base class, which presumably leads back to
                // SelectedOperation and UpdateControlState.
                FilterOperatorChanged(eFilterOperator.All);
            }
        }

        private void m_radio_Type_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radio_Type.Checked)
            {
                // Unlike the other two radios, this sets the operation directly. Checking Type by
                // hand therefore always starts at segment 1 (LookupItem), and
                // FilterOperatorChanged is not called here.
                this.SelectedOperation = eFilterOperator.LookupItem;
            }
        }

        private void m_radio_Wildcard_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radio_Wildcard.Checked)
            {
                FilterOperatorChanged(eFilterOperator.Wildcard);
            }
        }

        /// <summary>
        /// Also wired to the Enter events of the From and To combos, so focusing any of the three
        /// combos switches the panel into Type mode.
        /// </summary>
        private void m_cmbbox_Type_Enter(object sender, EventArgs e)
        {
            if (!m_radio_Type.Checked)
            {
                this.SelectedOperation = eFilterOperator.LookupItem;

                // Baselines are taken after the switch, because the mode change refills From and
                // To. The first Leave then compares against the text that was actually showing.
                m_oldFromValue = m_cmbbox_From.Text;
                m_oldToValue = m_cmbbox_To.Text;
            }
        }

        private void m_txtbox_Wildcard_Enter(object sender, EventArgs e)
        {
            if (!m_radio_Wildcard.Checked)
            {
                // Focusing the pattern box selects Wildcard mode, so the user does not have to
                // click the radio first.
                SelectedOperation = eFilterOperator.Wildcard;

                m_oldWildcardValue = m_txtbox_Wildcard.Text;
            }
        }

        private void m_cmbbox_From_Leave(object sender, EventArgs e)
        {
            // Also wired to the combo's SelectedIndexChanged, so picking an item reports the
            // change at once instead of waiting for focus to leave. The integer tells the base
            // which field changed.
            ValueChanged((int)FieldValueChanged.FromValue, m_oldFromValue, m_cmbbox_From.Text);
        }

        private void m_cmbbox_To_Leave(object sender, EventArgs e)
        {
            // Also wired to SelectedIndexChanged, like m_cmbbox_From_Leave.
            ValueChanged((int)FieldValueChanged.ToValue, m_oldToValue, m_cmbbox_To.Text);
        }

        private void m_txtbox_Wildcard_Leave(object sender, EventArgs e)
        {
            // Reports the pattern's old and new text when the box loses focus.
            ValueChanged((int)FieldValueChanged.Wildcard, m_oldWildcardValue, m_txtbox_Wildcard.Text);
        }

        private void m_cmbbox_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing value also changes the operator
            if (m_cmbbox_Type.SelectedIndex != -1)
            {
                // The combo's position gives the operator. For example, index 3 gives
                // LookupItemListOrder, which stands for the fourth segment.
                eFilterOperator newOper = GetOperatorFromTypeIndex(m_cmbbox_Type.SelectedIndex);
                // Setting the operation first fills From and To with the chosen segment's values.
                // Only after that do the SetFirstComboBoxValue calls below have items to select.
                this.SelectedOperation = newOper;

                // The operator is stored on this panel first and then reported to the base class.
                FilterOperatorChanged(newOper);

                // Defaults both ends of the range to the segment's first value. These selection
                // changes raise the From and To handlers, which report the new values.
                SetFirstComboBoxValue(m_cmbbox_From);
                SetFirstComboBoxValue(m_cmbbox_To);
            }
        }

        private void m_label_WildcardHelp_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Asks the base class to open the help topic with this identifier when the "How do
            // wildcards work?" link is clicked.
            this.FireHelpLinkClicked(17624);
        }


        #endregion
        #region Designer Generated Code
        /// <summary>
        /// Container for designer-created components. It is disposed in Dispose when it is not
        /// null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private System.Windows.Forms.Panel m_panel_RadioButtons;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
        private ZenvatoRadioButton m_radio_All;
        private ZenvatoRadioButton m_radio_Type;
        private ZenvatoRadioButton m_radio_Wildcard;
        private ZenvatoLabel m_label_From;
        private ZenvatoLabel m_label_To;
        private ZenvatoLabel m_label_WildcardHelp;
        private ZenvatoTextBox m_txtbox_Wildcard;
        /// <summary>
        /// Lists the segments. Its selected index is the segment index shared with m_SegmentList
        /// and with the lookup operators.
        /// </summary>
        private ZenvatoComboBoxEx m_cmbbox_Type;
        /// <summary>
        /// Start of the range. Its items are replaced whenever a segment is chosen.
        /// </summary>
        private ZenvatoComboBoxEx m_cmbbox_From;
        /// <summary>
        /// End of the range. It holds the same items as m_cmbbox_From.
        /// </summary>
        private ZenvatoComboBoxEx m_cmbbox_To;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the child controls after this class's components.
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo1 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo2 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo3 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo4 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo5 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo hotSpotInfo6 = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_radio_All = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_Type = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_Wildcard = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_label_From = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_To = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_WildcardHelp = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_cmbbox_Type = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_cmbbox_From = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_cmbbox_To = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_txtbox_Wildcard = new Sage.Zenvato.UI.Controls.ZenvatoTextBox();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 6;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32F));
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 4, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_WildcardHelp, 2, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_cmbbox_Type, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_cmbbox_From, 3, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_cmbbox_To, 5, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_Wildcard, 1, 5);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 6;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(490, 99);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_panel_RadioButtons
            // 
            this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
            this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 5);
            this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 5);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 94);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Type, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Wildcard, 0, 4);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 5;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 94);
            this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
            // 
            // m_radio_All
            // 
            this.m_radio_All.AutoSize = true;
            this.m_radio_All.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo1.Color = null;
            hotSpotInfo1.HelpId = null;
            hotSpotInfo1.HoverColor = null;
            hotSpotInfo1.ID = null;
            hotSpotInfo1.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo1.Value = "All";
            this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo1};
            this.m_radio_All.Location = new System.Drawing.Point(0, 1);
            this.m_radio_All.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_All.Name = "m_radio_All";
            this.m_radio_All.Size = new System.Drawing.Size(95, 22);
            this.m_radio_All.StatusString = null;
            this.m_radio_All.TabIndex = 0;
            this.m_radio_All.TabStop = true;
            this.m_radio_All.UseVisualStyleBackColor = true;
            this.m_radio_All.CheckedChanged += new System.EventHandler(this.m_radio_All_CheckedChanged);
            // 
            // m_radio_Type
            // 
            this.m_radio_Type.AutoSize = true;
            this.m_radio_Type.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo2.Color = null;
            hotSpotInfo2.HelpId = null;
            hotSpotInfo2.HoverColor = null;
            hotSpotInfo2.ID = null;
            hotSpotInfo2.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo2.Value = "Type";
            this.m_radio_Type.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo2};
            this.m_radio_Type.Location = new System.Drawing.Point(0, 36);
            this.m_radio_Type.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_Type.Name = "m_radio_Type";
            this.m_radio_Type.Size = new System.Drawing.Size(95, 22);
            this.m_radio_Type.StatusString = null;
            this.m_radio_Type.TabIndex = 1;
            this.m_radio_Type.TabStop = true;
            this.m_radio_Type.UseVisualStyleBackColor = true;
            this.m_radio_Type.CheckedChanged += new System.EventHandler(this.m_radio_Type_CheckedChanged);
            // 
            // m_radio_Wildcard
            // 
            this.m_radio_Wildcard.AutoSize = true;
            this.m_radio_Wildcard.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo3.Color = null;
            hotSpotInfo3.HelpId = null;
            hotSpotInfo3.HoverColor = null;
            hotSpotInfo3.ID = null;
            hotSpotInfo3.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo3.Value = "Use wildcards";
            this.m_radio_Wildcard.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo3};
            this.m_radio_Wildcard.Location = new System.Drawing.Point(0, 71);
            this.m_radio_Wildcard.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_Wildcard.Name = "m_radio_Wildcard";
            this.m_radio_Wildcard.Size = new System.Drawing.Size(95, 23);
            this.m_radio_Wildcard.StatusString = null;
            this.m_radio_Wildcard.TabIndex = 2;
            this.m_radio_Wildcard.TabStop = true;
            this.m_radio_Wildcard.UseVisualStyleBackColor = true;
            this.m_radio_Wildcard.CheckedChanged += new System.EventHandler(this.m_radio_Wildcard_CheckedChanged);
            // 
            // m_label_From
            // 
            this.m_label_From.AutoSize = true;
            this.m_label_From.BackColor = System.Drawing.Color.Transparent;
            this.m_label_From.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo4.Color = null;
            hotSpotInfo4.HelpId = null;
            hotSpotInfo4.HoverColor = null;
            hotSpotInfo4.ID = null;
            hotSpotInfo4.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo4.Value = "From:  ";
            this.m_label_From.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo4};
            this.m_label_From.Location = new System.Drawing.Point(209, 40);
            this.m_label_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_From.Name = "m_label_From";
            this.m_label_From.Size = new System.Drawing.Size(42, 23);
            this.m_label_From.StatusString = null;
            this.m_label_From.TabIndex = 1;
            this.m_label_From.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_To
            // 
            this.m_label_To.AutoSize = true;
            this.m_label_To.BackColor = System.Drawing.Color.Transparent;
            this.m_label_To.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo5.Color = null;
            hotSpotInfo5.HelpId = null;
            hotSpotInfo5.HoverColor = null;
            hotSpotInfo5.ID = null;
            hotSpotInfo5.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.SolidUnderline;
            hotSpotInfo5.Value = "To:  ";
            this.m_label_To.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo5};
            this.m_label_To.Location = new System.Drawing.Point(352, 40);
            this.m_label_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_To.Name = "m_label_To";
            this.m_label_To.Size = new System.Drawing.Size(35, 23);
            this.m_label_To.StatusString = null;
            this.m_label_To.TabIndex = 3;
            this.m_label_To.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_WildcardHelp
            // 
            this.m_label_WildcardHelp.AutoSize = true;
            this.m_label_WildcardHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_tableLayoutPanel.SetColumnSpan(this.m_label_WildcardHelp, 4);
            this.m_label_WildcardHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            hotSpotInfo6.Color = null;
            hotSpotInfo6.HelpId = null;
            hotSpotInfo6.HoverColor = null;
            hotSpotInfo6.ID = null;
            hotSpotInfo6.Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.DashedUnderline;
            hotSpotInfo6.Value = "How do wildcards work?";
            this.m_label_WildcardHelp.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        hotSpotInfo6};
            this.m_label_WildcardHelp.Location = new System.Drawing.Point(217, 75);
            this.m_label_WildcardHelp.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.m_label_WildcardHelp.Name = "m_label_WildcardHelp";
            this.m_label_WildcardHelp.Size = new System.Drawing.Size(273, 24);
            this.m_label_WildcardHelp.StatusString = null;
            this.m_label_WildcardHelp.TabIndex = 6;
            this.m_label_WildcardHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label_WildcardHelp.HotSpotClicked += new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotEventHandler(this.m_label_WildcardHelp_HotSpotClicked);
            // 
            // m_cmbbox_Type
            // 
            this.m_cmbbox_Type.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbbox_Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmbbox_Type.Items.AddRange(new object[] {
            "Segment 1",
            "Segment 2",
            "Segment 3",
            "Segment 4",
            "Segment 5"});
            this.m_cmbbox_Type.Location = new System.Drawing.Point(95, 40);
            this.m_cmbbox_Type.Margin = new System.Windows.Forms.Padding(0);
            this.m_cmbbox_Type.Name = "m_cmbbox_Type";
            this.m_cmbbox_Type.SelectedValue = null;
            this.m_cmbbox_Type.Size = new System.Drawing.Size(114, 20);
            this.m_cmbbox_Type.TabIndex = 0;
            this.m_cmbbox_Type.SelectedIndexChanged += new System.EventHandler(this.m_cmbbox_Type_SelectedIndexChanged);
            this.m_cmbbox_Type.Enter += new System.EventHandler(this.m_cmbbox_Type_Enter);
            // 
            // m_cmbbox_From
            // 
            this.m_cmbbox_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbbox_From.Location = new System.Drawing.Point(251, 40);
            this.m_cmbbox_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_cmbbox_From.Name = "m_cmbbox_From";
            this.m_cmbbox_From.SelectedValue = null;
            this.m_cmbbox_From.Size = new System.Drawing.Size(101, 20);
            this.m_cmbbox_From.TabIndex = 2;
            this.m_cmbbox_From.Leave += new System.EventHandler(this.m_cmbbox_From_Leave);
            this.m_cmbbox_From.SelectedIndexChanged += new System.EventHandler(this.m_cmbbox_From_Leave);
            this.m_cmbbox_From.Enter += new System.EventHandler(this.m_cmbbox_Type_Enter);
            // 
            // m_cmbbox_To
            // 
            this.m_cmbbox_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cmbbox_To.Location = new System.Drawing.Point(387, 40);
            this.m_cmbbox_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_cmbbox_To.Name = "m_cmbbox_To";
            this.m_cmbbox_To.SelectedValue = null;
            this.m_cmbbox_To.Size = new System.Drawing.Size(103, 20);
            this.m_cmbbox_To.TabIndex = 4;
            this.m_cmbbox_To.Leave += new System.EventHandler(this.m_cmbbox_To_Leave);
            this.m_cmbbox_To.SelectedIndexChanged += new System.EventHandler(this.m_cmbbox_To_Leave);
            this.m_cmbbox_To.Enter += new System.EventHandler(this.m_cmbbox_Type_Enter);
            // 
            // m_txtbox_Wildcard
            // 
            this.m_txtbox_Wildcard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtbox_Wildcard.Location = new System.Drawing.Point(95, 75);
            this.m_txtbox_Wildcard.Margin = new System.Windows.Forms.Padding(0);
            this.m_txtbox_Wildcard.MaxLength = 46;
            this.m_txtbox_Wildcard.Name = "m_txtbox_Wildcard";
            this.m_txtbox_Wildcard.PromptColor = System.Drawing.SystemColors.GrayText;
            this.m_txtbox_Wildcard.Size = new System.Drawing.Size(114, 20);
            this.m_txtbox_Wildcard.TabIndex = 5;
            this.m_txtbox_Wildcard.Leave += new System.EventHandler(this.m_txtbox_Wildcard_Leave);
            this.m_txtbox_Wildcard.Enter += new System.EventHandler(this.m_txtbox_Wildcard_Enter);
            // 
            // AccountSegmentFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(265, 99);
            this.Name = "AccountSegmentFilter";
            this.Size = new System.Drawing.Size(490, 99);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
