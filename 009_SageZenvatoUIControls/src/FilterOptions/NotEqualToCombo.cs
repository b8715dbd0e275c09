/*
 * A filter panel that lets the user pick one of four operators (all, range, equal to, not equal
 * to) with radio buttons, each paired with its own drop-down combos. Caller-supplied string lists
 * are copied into the combos, and the From and Not-equal-to combos share one list. When a radio
 * changes, UpdateControlState re-applies shared default indexes to the active combos and clears
 * the inactive ones. Enter handlers snapshot a combo's index, and Leave handlers, also wired to
 * SelectedIndexChanged, report differences through ValueChanged. GetValuesFromOperation then
 * copies the active combo's text and index into the filter arguments.
 */
namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using EDO = Sage.Zenvato.DataTypes.FilterOptions;
    using Sage.Zenvato.Common;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Collections;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;

    /// <summary>
    /// Combo selections are held as indexes that are derived from each combo's text, and -1 is used
    /// throughout to mean no selection.
    /// </summary>
    [ System.ComponentModel.DesignTimeVisible(true)
    ]
    public class NotEqualToCombo : ComboBasedFilterPanel
    {
        /// <summary>
        /// These members are cast to int and passed to ValueChanged as the field id, so by
        /// declaration order EqualTo is 0, FromValue 1, ToValue 2 and NotEqualTo 3; reordering them
        /// changes the ids that are sent.
        /// </summary>
        protected enum FieldValueChanged
        {
            EqualTo,
            FromValue,
            ToValue,
            NotEqualTo,
        };

        /// <summary>
        /// Index snapshots taken on Enter and before each programmatic selection change; the Leave
        /// handlers compare against them so ValueChanged fires only when the index actually
        /// differs.
        /// </summary>
        int m_oldEqualToValue = -1;
        int m_oldFromValue    = -1;
        int m_oldToValue      = -1;
        int m_oldNotEqualToValue = -1;

        /// <summary>
        /// Remembered indexes reapplied by UpdateControlState; m_defaultFromValue is shared by the
        /// equal-to, range-from and not-equal-to combos, so a pick in one carries over when the
        /// operator changes.
        /// </summary>
        int m_defaultToValue   = 0;
        int m_defaultFromValue = 0;

        // Internally used members
        List<string> m_selectionList = new List<string>();
        /// <summary>
        /// Backs both the From and the Not-equal-to combos, so those two hold identical items and
        /// an index in one names the same item in the other.
        /// </summary>
        List<string> m_fromNotEqualToList = new List<string>();
        List<string> m_toList = new List<string>();
        List<string> m_equalToList = new List<string>();
        /// <summary>
        /// Caption for the not-equal-to radio, read once per instance and applied in
        /// InitializeStringResources.
        /// </summary>
        protected readonly string NotEqualToRadioText = ResourceManager.Instance.GetString("FilterOptionPanel.NotEqualTo", false);

        /// <summary>
        /// Constructor
        /// </summary>
        public NotEqualToCombo()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // All matches the radio that the designer code checks initially, so field and UI agree
            // from construction.
            m_selectedOperation = EDO.eFilterOperator.All;
            m_panelType         = FilterPanelTypes.NotEqualToCombo;
        }

        #region Properties

        [ Category("Filter Settings")
        , DefaultValue(EDO.eFilterOperator.All)
        , Description("Which operation is selected by default for this panel.")
        ]
        public override EDO.eFilterOperator SelectedOperation
        {
            get { return m_selectedOperation; }
            set 
            {
                // Checking a radio raises its CheckedChanged handler, which calls
                // FilterOperatorChanged, so the guard avoids re-raising for an unchanged value; an
                // operator outside the four cases updates the field without touching any radio.
                if (value != m_selectedOperation)
                {
                    m_selectedOperation = value;

                    switch(value)
                    {
                        //Which operator is being selected?
                        case EDO.eFilterOperator.EqualTo:
                            m_radio_EqualTo.Checked = true;
                            break;

                        case EDO.eFilterOperator.All:
                            m_radio_All.Checked = true;
                            break;

                        case EDO.eFilterOperator.InclusiveRange:
                            m_radio_Range.Checked = true;
                            break;

                        case EDO.eFilterOperator.NotEqualTo:
                            m_radio_NotEqualTo.Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the single or first value to whichever combo belongs to the current operator; for
        /// All the getter returns an empty string and the setter does nothing.
        /// </summary>
        public override string FromText
        {
            get
            {
                string aTheString = string.Empty;

                switch(SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: aTheString = m_combo_From.Text; break;
                    case EDO.eFilterOperator.EqualTo       : aTheString = m_combo_EqualTo.Text;  break;
                    case EDO.eFilterOperator.NotEqualTo    : aTheString = m_combo_NotEqualTo.Text;  break;
                }

                return aTheString;
            }
            set
            {
                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: m_combo_From.Text = value; break;
                    case EDO.eFilterOperator.EqualTo       : m_combo_EqualTo.Text = value;  break;
                    case EDO.eFilterOperator.NotEqualTo    : m_combo_NotEqualTo.Text = value;  break;
                }
            }
        }

        /// <summary>
        /// Only the range operator has a second value, so every other operator reads empty and
        /// ignores writes.
        /// </summary>
        public override string ToText
        {
            get
            {
                String aTheString = String.Empty;

                switch(SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: aTheString = m_combo_To.Text; break;
                }

                return aTheString;
            }
            set
            {
                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: m_combo_To.Text = value; break;
                }
            }
        }

        /// <summary>
        /// Routes to the index property of the active operator's combo; -1 is returned under All.
        /// </summary>
        public override int FromIndex
        {
            get 
            {
                int aTheIndex = -1;

                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: aTheIndex = FromValue; break;
                    case EDO.eFilterOperator.EqualTo       : aTheIndex = EqualToValue;  break;
                    case EDO.eFilterOperator.NotEqualTo    : aTheIndex = NotEqualToValue;  break;
                }

                return aTheIndex;
            }
            set 
            {
                switch(SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: FromValue = value; break;
                    case EDO.eFilterOperator.EqualTo       : EqualToValue = value; break;
                    case EDO.eFilterOperator.NotEqualTo    : NotEqualToValue = value;  break;
                }
            }
        }

        public override int ToIndex
        {
            get 
            {
                int aTheIndex = -1;

                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: aTheIndex = ToValue; break;
                }

                return aTheIndex;
            }
            set 
            {
                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.InclusiveRange: ToValue = value; break;
                }
            }
        }

        /// <summary>
        /// Default value in the list.  Single select options use this value
        /// for the selected index.
        /// </summary>
        [ Category("Filter Settings")
        , DefaultValue(-1)
        , Description("Default value set for the 'Equal-To' value on this panel.")
        ]
        public int EqualToValue
		{
			// The index comes from looking up the combo's text in its items rather than from
			// SelectedIndex, e.g. items {"A","B"} with text "B" gives 1, and text not in the list
			// gives -1.
			get 
			{
                return m_combo_EqualTo.Items.IndexOf(m_combo_EqualTo.Text);
			}
			set 
			{
                // The previous index is stored first, so if the selection change raises
                // SelectedIndexChanged, which is wired to m_combo_EqualTo_Leave, that handler sees
                // the change against this snapshot.
                if (EqualToValue != value)
                {
                    m_oldEqualToValue = EqualToValue;
                    SetDropDownListSelection(m_combo_EqualTo, value);
                }
			}
		}

        /// <summary>
        /// Default value in the list.  Single select options use this value
        /// for the selected index.
        /// </summary>
        [ Category("Filter Settings")
        , DefaultValue(-1)
        , Description("Default value set for the 'Equal-To' value on this panel.")
        ]
        public int FromValue
		{
			get 
			{
                return m_combo_From.Items.IndexOf(m_combo_From.Text);
			}
			set 
			{
                // Same pattern as EqualToValue: the snapshot is taken before the From combo's
                // selection is changed.
                if (FromValue != value)
                {
                    m_oldFromValue = FromValue;
                    SetDropDownListSelection(m_combo_From, value);
                }
			}
		}

        /// <summary>
        /// Default value in the list.  Single select options use this value
        /// for the selected index.
        /// </summary>
        [ Category("Filter Settings")
        , DefaultValue(-1)
        , Description("Default value set for the 'Equal-To' value on this panel.")
        ]
        public int ToValue
		{
			get 
			{
                return m_combo_To.Items.IndexOf(m_combo_To.Text);
			}
			set 
			{
                // Same pattern for the To combo; writing -1 clears its selection through
                // SetDropDownListSelection.
                if (ToValue != value)
                {
                    m_oldToValue = ToValue;
                    SetDropDownListSelection(m_combo_To, value);
                }
			}
		}

        /// <summary>
        /// Default value in the list.  Single select options use this value
        /// for the selected index.
        /// </summary>
        [ Category("Filter Settings")
        , DefaultValue(-1)
        , Description("Default value set for the 'Equal-To' value on this panel.")
        ]
        public int NotEqualToValue
		{
			get 
			{
                return m_combo_NotEqualTo.Items.IndexOf(m_combo_NotEqualTo.Text);
			}
			set 
			{
                // Same pattern for the Not-equal-to combo, whose items come from the shared From
                // list.
                if (NotEqualToValue != value)
                {
                    m_oldNotEqualToValue = NotEqualToValue;
                    SetDropDownListSelection(m_combo_NotEqualTo, value);
                }
			}
		}
        
        /// <summary>
        /// Returns the list behind the first-value combo for the current operator: All, range and
        /// not-equal-to share one list, equal-to has its own, and any other operator yields null;
        /// assignments are ignored.
        /// </summary>
        public List<string> CurrentFromList
        {
            set 
            {
            }
            get
            {
                switch (SelectedOperation)
                {
                    case EDO.eFilterOperator.All:
                    case EDO.eFilterOperator.InclusiveRange:
                    case EDO.eFilterOperator.NotEqualTo:
                        return FromNotEqualToSelectionList;

                   case EDO.eFilterOperator.EqualTo:
                        return EqualToSelectionList;

                    default:
                        {
                            return null;
                        }

                }
            }            
        }
        
        /// <summary>
        /// List of items to fill the From combo with.
        /// </summary>
        public List<string> FromNotEqualToSelectionList
		{
			get 
			{
				return m_fromNotEqualToList;
			}
			// Replacing the list reloads both combos that use it; changing the list in place does
			// not reach the combos until one of the LoadSelectionList overloads runs again.
			set 
			{
				m_fromNotEqualToList = value;

                // Synch up our internal list with these items.
                LoadSelectionList(m_combo_From, m_fromNotEqualToList);
                LoadSelectionList(m_combo_NotEqualTo, m_fromNotEqualToList);
			}
		}

        /// <summary>
        /// List of items to fill the To combo with.
        /// </summary>
        public  List<string> ToSelectionList
        {
	        get 
	        { 
		        return m_toList;
	        }
	        set 
	        {
                // The To combo is reloaded from the new list at once, dropping its old items.
                m_toList = value;                
                LoadSelectionList(m_combo_To, m_toList);
	        }
        }

        /// <summary>
        /// List of items to fill the Equal-To combo with.
        /// </summary>
        public List<string> EqualToSelectionList
        {
	        get 
	        {
		        return m_equalToList;
	        }
	        set 
	        {
                m_equalToList = value;
                // The equal-to list is separate from the From list, so UpdateControlState matches
                // items between them by text rather than by index.
                LoadSelectionList(m_combo_EqualTo, m_equalToList);                
	        }
        }

        /// <summary>
        /// Default value in the list.  Range options use this value
        /// for the default setting of the 'from' value.
        /// </summary>
        public int DefaultFromValue
		{
			get 
			{
				return m_defaultFromValue;
			}
			set 
			{
                m_defaultFromValue = value;
			}
		}

        /// <summary>
        /// Default value in the list.  Range options use this value
        /// for the default setting of the 'to' value.
        /// </summary>
        public int DefaultToValue
		{
			get 
			{
				return m_defaultToValue;
			}
			// The check uses the list's current count, so ToSelectionList must be set first; with
			// three items, 2 is stored and 3 is ignored, and any value below the count, including
			// -1, is stored.
			set 
			{
                // is this a valid value to set?
                if (value < m_toList.Count)
                {
                    m_defaultToValue = value;
                }
			}
		}

        #endregion

        #region Public implementation
        #endregion

        #region Protected implementation
        
        /// <summary>
        /// Load selection mechanism.
        /// </summary>
        protected override void LoadSelectionList()
        {
            // Load Selection List will fill the appropriate 
            // selection combo with the selection list items.

            LoadSelectionList(m_combo_From, m_fromNotEqualToList);
            // The not-equal-to combo is filled from the same list as From, keeping their indexes
            // aligned.
            LoadSelectionList(m_combo_NotEqualTo, m_fromNotEqualToList);
            LoadSelectionList(m_combo_To, m_toList);
            LoadSelectionList(m_combo_EqualTo, m_equalToList);
        }

        /// <summary>
        /// Clears and re-adds in list order, so combo index i is list item i; a null list throws
        /// when the foreach starts.
        /// </summary>
        protected void LoadSelectionList(ZenvatoComboBoxEx theCombo, List<String> theList)
        {
            theCombo.Items.Clear();

            foreach (String aTheString in theList)
            {
                theCombo.Items.Add(aTheString);
            }
        }

        /// <summary>
        /// Updates the UI based on the current state of the data.
        /// </summary>
        protected override void UpdateControlState()
        {
            // Only the combos of the checked operator take part in tab order.
            m_combo_From.TabStop    = m_radio_Range.Checked;
            m_combo_To.TabStop      = m_radio_Range.Checked;
            m_combo_EqualTo.TabStop = m_radio_EqualTo.Checked;
            m_combo_NotEqualTo.TabStop = m_radio_NotEqualTo.Checked;

            if(m_radio_EqualTo.Checked)
            {
                // The shared default is clamped to the From items, then its string is found by
                // exact text in the equal-to combo, e.g. default 2 over {"A","B","C"} gives "C",
                // which in {"C","D"} is index 0, or -1 if absent.
                ValidateDefault(ref m_defaultFromValue, m_combo_From.Items);

                if(m_defaultFromValue != -1)
                {
                    string theSingleValueStringToSync = (string)m_combo_From.Items[m_defaultFromValue];
                    EqualToValue = m_combo_EqualTo.FindStringExact(theSingleValueStringToSync);
                }
            }
            else if(m_radio_Range.Checked)
            {
                // Both range defaults are clamped to their own combos before being applied, so an
                // index past the end falls back to 0 or to -1 for an empty list.
                ValidateDefault(ref m_defaultFromValue, m_combo_From.Items);
                ValidateDefault(ref m_defaultToValue, m_combo_To.Items);

                // Setup our default values and update the controls.
                FromValue = m_defaultFromValue;
                ToValue   = m_defaultToValue;

            }
            else if (m_radio_NotEqualTo.Checked)
            {
                    // Validated against the not-equal-to items, which match the From items, so the
                    // shared index can be applied directly.
                    ValidateDefault(
                        ref m_defaultFromValue,                        
                        m_combo_NotEqualTo.Items);

                    if (m_defaultFromValue != -1)
                    {
                        NotEqualToValue = m_defaultFromValue;
                    }
            }

            // are we doing a range selection?
            if(!m_radio_Range.Checked)
            {
                // clear the range selections
                FromValue = -1;
                // These -1 writes go through the setters, so each combo's old index is snapshotted
                // before it is cleared.
                ToValue   = -1;

                // The first-record and last-record prompts appear only while the range operator is
                // active.
                m_combo_From.PromptText = String.Empty;
                m_combo_To.PromptText = String.Empty;
            }
            else
            {
                m_combo_From.PromptText  = FirstRecordPromptText;
                m_combo_To.PromptText    = LastRecordPromptText;
            }

            // are we doing single select mode?
            if(!m_radio_EqualTo.Checked)
            {
                // make sure we reset the selected index.                
                EqualToValue = -1; 
            }

            // are we doing single select mode?
            if (!m_radio_NotEqualTo.Checked)
            {
                // make sure we reset the selected index.                
                NotEqualToValue = -1;
            }
        }

        /// <summary>
        /// Fills in the data from the arg set passed in.
        /// </summary>
        protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
        {
            // The operator is read from the arguments for this set, not from SelectedOperation,
            // and indexes come from SelectedIndex rather than from the text lookup the index
            // properties use.
            switch(args.GetOperationFromArgSet(argSet))
            {
                case EDO.eFilterOperator.EqualTo   : 
                    // Single-value operators send an empty second text and -1 as the second index.
                    args.SetValuesToArgs(argSet, 
                        m_combo_EqualTo.Text, 
                        "", 
                        m_combo_EqualTo.SelectedIndex, -1); 
                    break;

                // All carries no values, so both texts are empty and both indexes are -1.
                case EDO.eFilterOperator.All       : 
                    args.SetValuesToArgs(argSet, 
                        "", 
                        "", 
                        -1, 
						-1); 
                    break;

                case EDO.eFilterOperator.InclusiveRange: 
                    args.SetValuesToArgs(argSet, 
                        m_combo_From.Text, 
                        m_combo_To.Text, 
                        m_combo_From.SelectedIndex, 
                        m_combo_To.SelectedIndex); 
                    break;

                case EDO.eFilterOperator.NotEqualTo:
                    args.SetValuesToArgs(argSet,
                             m_combo_NotEqualTo.Text,
                             "",
                             m_combo_NotEqualTo.SelectedIndex, -1);
                    break;
            }
        }

        /// <summary>
        /// Captions come from the base-class strings plus NotEqualToRadioText.
        /// </summary>
        protected override void InitializeStringResources()
        {
            m_radio_All.Text = AllRadioText;
            m_radio_Range.Text = RangeRadioText;
            m_radio_EqualTo.Text = EqualToRadioText;
            m_radio_NotEqualTo.Text = NotEqualToRadioText;
            m_label_From.Text = FromLabelText;
            m_label_To.Text = ToLabelText;
        }

        protected override void SetFieldIndex(int field, int value)
        {
        }
        #endregion

        #region UI Callbacks

        /// <summary>
        /// CheckedChanged fires both for the radio losing the check and for the one gaining it, so
        /// only the newly checked radio reports an operator change.
        /// </summary>
        private void m_radio_All_CheckChanged(object sender, EventArgs e)
        {
            if((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(EDO.eFilterOperator.All);
            }
        }

        private void m_radio_Range_CheckChanged(object sender, EventArgs e)
        {
            if((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(EDO.eFilterOperator.InclusiveRange); 
            }
        }

        private void m_radio_EqualTo_CheckChanged(object sender, EventArgs e)
        {
            // Workaround for: 13786 - the selected index change event is fired prior
            // to the selected index changing, so we can't properly determine which item
            // we need to check in order to disable proper list items.
            // 
            // Our work around is to go to the 'From' list and set the default To index.
            // While the index won't get set right away in this situation, at least the
            // logic will work on the checking.
            if((sender as RadioButton).Checked == false)
            {
                // The item chosen in equal-to mode is carried over by exact text into the From
                // list's index and kept as the shared default, so switching to range or
                // not-equal-to starts on the same item; a failed match leaves the default
                // unchanged.
                string theSelectedString = (string)m_combo_EqualTo.SelectedItem;

                // find a corresponding index in the from list.
                int theIndex = m_combo_From.FindStringExact(theSelectedString);

                // if something found, then set it.
                if(theIndex != -1)
                {
                    m_defaultFromValue = theIndex;
                }
            }
            else
            {
                FilterOperatorChanged(EDO.eFilterOperator.EqualTo);
            }
        }

        private void m_radio_NotEqualTo_CheckChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(EDO.eFilterOperator.NotEqualTo);
            }
        }

        /// <summary>
        /// Entering a combo first makes its operator current, which checks the matching radio, and
        /// then snapshots the index so any selection made while switching is part of the baseline.
        /// </summary>
        private void m_combo_EqualTo_Enter(object sender, EventArgs e)
        {
            SelectedOperation = EDO.eFilterOperator.EqualTo;
            m_oldEqualToValue = EqualToValue;
        }

        /// <summary>
        /// Both the From and To combos use this handler, so entering either one snapshots both
        /// range indexes.
        /// </summary>
        private void m_combo_Range_Enter(object sender, EventArgs e)
        {
            SelectedOperation = EDO.eFilterOperator.InclusiveRange;
            m_oldFromValue = FromValue;
            m_oldToValue = ToValue;
        }

        private void m_combo_NotEqualTo_Enter(object sender, EventArgs e)
        {
            SelectedOperation = EDO.eFilterOperator.NotEqualTo;
            m_oldNotEqualToValue = NotEqualToValue;
            
        }

        /// <summary>
        /// Also wired to SelectedIndexChanged, so it runs on every selection change as well as on
        /// focus loss, reporting only when the index differs from the snapshot.
        /// </summary>
        private void m_combo_EqualTo_Leave(object sender, EventArgs e)
        {
            if (EqualToValue != m_oldEqualToValue)
            {
                ValueChanged((int)FieldValueChanged.EqualTo, EqualToValue);
            }
        }

        private void m_combo_From_Leave(object sender, EventArgs e)
        {
            if (FromValue != m_oldFromValue)
            {
                ValueChanged((int)FieldValueChanged.FromValue, FromValue);
            }

            // Only a real selection becomes the new default; clearing to -1 keeps the last
            // remembered From index.
            if (FromValue != -1)
            {
                m_defaultFromValue = FromValue;
            }
        }

        private void m_combo_To_Leave(object sender, EventArgs e)
        {
            if (ToValue != m_oldToValue)
            {
                ValueChanged((int)FieldValueChanged.ToValue, ToValue);
            }

            if (ToValue != -1)
            {
                // The last real To pick becomes the range default that UpdateControlState
                // reapplies.
                m_defaultToValue = ToValue;
            }
        }

        private void m_combo_NotEqualTo_Leave(object sender, System.EventArgs e)
        {
            if (NotEqualToValue != m_oldNotEqualToValue)
            {
                ValueChanged((int)FieldValueChanged.NotEqualTo, NotEqualToValue);
            }

            if (NotEqualToValue != -1)
            {
                // This writes the shared From default, so picking item 2 here also makes item 2
                // the starting From value when switching to range.
                m_defaultFromValue = NotEqualToValue;
            }
        }
        #endregion

        #region Private helper functions

        /// <summary>
        /// Only indexes at or past the end are corrected: with three items 5 becomes 0, with no
        /// items it becomes -1, and values below the count are left as they are.
        /// </summary>
        private void ValidateDefault(ref int defaultIndex, ICollection items)
        {
            // is this a valid value to set?
            if (defaultIndex >= items.Count)
            {
                if (items.Count > 0)
                {
                    defaultIndex = 0;
                }
                else
                {
                    defaultIndex = - 1;    
                }
            }
        }
        #endregion

        #region Dispose Pattern
        /// <summary>
        /// The designer container is released only on an explicit dispose, before the base class
        /// disposes the panel.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_panel_RadioButtons = new System.Windows.Forms.Panel();
            this.m_tableLayoutPanel_RadioButtons = new System.Windows.Forms.TableLayoutPanel();
            this.m_radio_NotEqualTo = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_EqualTo = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_All = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_radio_Range = new Sage.Zenvato.UI.Controls.ZenvatoRadioButton();
            this.m_combo_EqualTo = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_combo_From = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_combo_To = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_combo_NotEqualTo = new Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx();
            this.m_label_From = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_label_To = new Sage.Zenvato.UI.Controls.ZenvatoLabel();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_panel_RadioButtons.SuspendLayout();
            this.m_tableLayoutPanel_RadioButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 6;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.m_tableLayoutPanel.Controls.Add(this.m_panel_RadioButtons, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_combo_EqualTo, 2, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_combo_From, 2, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_combo_To, 4, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_combo_NotEqualTo, 2, 7);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_From, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_label_To, 3, 3);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 9;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(490, 133);
            this.m_tableLayoutPanel.TabIndex = 0;
            // 
            // m_panel_RadioButtons
            // 
            this.m_panel_RadioButtons.Controls.Add(this.m_tableLayoutPanel_RadioButtons);
            this.m_panel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panel_RadioButtons.Location = new System.Drawing.Point(0, 5);
            this.m_panel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_panel_RadioButtons.Name = "m_panel_RadioButtons";
            this.m_tableLayoutPanel.SetRowSpan(this.m_panel_RadioButtons, 7);
            this.m_panel_RadioButtons.Size = new System.Drawing.Size(95, 128);
            this.m_panel_RadioButtons.TabIndex = 0;
            // 
            // m_tableLayoutPanel_RadioButtons
            // 
            this.m_tableLayoutPanel_RadioButtons.ColumnCount = 1;
            this.m_tableLayoutPanel_RadioButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_NotEqualTo, 0, 6);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_EqualTo, 0, 4);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_All, 0, 0);
            this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_Range, 0, 2);
            this.m_tableLayoutPanel_RadioButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel_RadioButtons.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel_RadioButtons.Margin = new System.Windows.Forms.Padding(0);
            this.m_tableLayoutPanel_RadioButtons.Name = "m_tableLayoutPanel_RadioButtons";
            this.m_tableLayoutPanel_RadioButtons.RowCount = 7;
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this.m_tableLayoutPanel_RadioButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_tableLayoutPanel_RadioButtons.Size = new System.Drawing.Size(95, 128);
            this.m_tableLayoutPanel_RadioButtons.TabIndex = 0;
            // 
            // m_radio_NotEqualTo
            // 
            this.m_radio_NotEqualTo.AutoSize = true;
            this.m_radio_NotEqualTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_radio_NotEqualTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "Not equal to"}};
            this.m_radio_NotEqualTo.Location = new System.Drawing.Point(0, 106);
            this.m_radio_NotEqualTo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_NotEqualTo.Name = "m_radio_NotEqualTo";
            this.m_radio_NotEqualTo.Size = new System.Drawing.Size(95, 22);
            this.m_radio_NotEqualTo.StatusString = null;
            this.m_radio_NotEqualTo.TabIndex = 1;
            this.m_radio_NotEqualTo.UseVisualStyleBackColor = true;
            this.m_radio_NotEqualTo.CheckedChanged += new System.EventHandler(this.m_radio_NotEqualTo_CheckChanged);
            // 
            // m_radio_EqualTo
            // 
            this.m_radio_EqualTo.AutoSize = true;
            this.m_radio_EqualTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_radio_EqualTo.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "Equal to"}};
            this.m_radio_EqualTo.Location = new System.Drawing.Point(0, 71);
            this.m_radio_EqualTo.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_EqualTo.Name = "m_radio_EqualTo";
            this.m_radio_EqualTo.Size = new System.Drawing.Size(95, 22);
            this.m_radio_EqualTo.StatusString = null;
            this.m_radio_EqualTo.TabIndex = 2;
            this.m_radio_EqualTo.UseVisualStyleBackColor = true;
            this.m_radio_EqualTo.CheckedChanged += new System.EventHandler(this.m_radio_EqualTo_CheckChanged);
            // 
            // m_radio_All
            // 
            this.m_radio_All.AutoSize = true;
            this.m_radio_All.Checked = true;
            this.m_radio_All.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_radio_All.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "All"}};
            this.m_radio_All.Location = new System.Drawing.Point(0, 1);
            this.m_radio_All.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_All.Name = "m_radio_All";
            this.m_radio_All.Size = new System.Drawing.Size(95, 22);
            this.m_radio_All.StatusString = null;
            this.m_radio_All.TabIndex = 0;
            this.m_radio_All.TabStop = true;
            this.m_radio_All.UseVisualStyleBackColor = true;
            this.m_radio_All.CheckedChanged += new System.EventHandler(this.m_radio_All_CheckChanged);
            // 
            // m_radio_Range
            // 
            this.m_radio_Range.AutoSize = true;
            this.m_radio_Range.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_radio_Range.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "Range"}};
            this.m_radio_Range.Location = new System.Drawing.Point(0, 36);
            this.m_radio_Range.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.m_radio_Range.Name = "m_radio_Range";
            this.m_radio_Range.Size = new System.Drawing.Size(95, 22);
            this.m_radio_Range.StatusString = null;
            this.m_radio_Range.TabIndex = 3;
            this.m_radio_Range.UseVisualStyleBackColor = true;
            this.m_radio_Range.CheckedChanged += new System.EventHandler(this.m_radio_Range_CheckChanged);
            // 
            // m_combo_EqualTo
            // 
            this.m_combo_EqualTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_combo_EqualTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_combo_EqualTo.DropDownWidth = 200;
            this.m_combo_EqualTo.Location = new System.Drawing.Point(130, 75);
            this.m_combo_EqualTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_combo_EqualTo.Name = "m_combo_EqualTo";
            this.m_combo_EqualTo.SelectedValue = null;
            this.m_combo_EqualTo.Size = new System.Drawing.Size(112, 20);
            this.m_combo_EqualTo.TabIndex = 1;
            this.m_combo_EqualTo.TabStop = false;
            this.m_combo_EqualTo.Leave += new System.EventHandler(this.m_combo_EqualTo_Leave);
            this.m_combo_EqualTo.SelectedIndexChanged += new System.EventHandler(this.m_combo_EqualTo_Leave);
            this.m_combo_EqualTo.Enter += new System.EventHandler(this.m_combo_EqualTo_Enter);
            // 
            // m_combo_From
            // 
            this.m_combo_From.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_combo_From.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_combo_From.DropDownWidth = 200;
            this.m_combo_From.Location = new System.Drawing.Point(130, 40);
            this.m_combo_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_combo_From.Name = "m_combo_From";
            this.m_combo_From.SelectedValue = null;
            this.m_combo_From.Size = new System.Drawing.Size(112, 20);
            this.m_combo_From.TabIndex = 2;
            this.m_combo_From.TabStop = false;
            this.m_combo_From.Leave += new System.EventHandler(this.m_combo_From_Leave);
            this.m_combo_From.SelectedIndexChanged += new System.EventHandler(this.m_combo_From_Leave);
            this.m_combo_From.Enter += new System.EventHandler(this.m_combo_Range_Enter);
            // 
            // m_combo_To
            // 
            this.m_combo_To.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_combo_To.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_combo_To.DropDownWidth = 200;
            this.m_combo_To.Location = new System.Drawing.Point(277, 40);
            this.m_combo_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_combo_To.Name = "m_combo_To";
            this.m_combo_To.SelectedValue = null;
            this.m_combo_To.Size = new System.Drawing.Size(112, 20);
            this.m_combo_To.TabIndex = 3;
            this.m_combo_To.TabStop = false;
            this.m_combo_To.Leave += new System.EventHandler(this.m_combo_To_Leave);
            this.m_combo_To.SelectedIndexChanged += new System.EventHandler(this.m_combo_To_Leave);
            this.m_combo_To.Enter += new System.EventHandler(this.m_combo_Range_Enter);
            // 
            // m_combo_NotEqualTo
            // 
            this.m_combo_NotEqualTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_combo_NotEqualTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_combo_NotEqualTo.DropDownWidth = 200;
            this.m_combo_NotEqualTo.Location = new System.Drawing.Point(130, 110);
            this.m_combo_NotEqualTo.Margin = new System.Windows.Forms.Padding(0);
            this.m_combo_NotEqualTo.Name = "m_combo_NotEqualTo";
            this.m_combo_NotEqualTo.SelectedValue = null;
            this.m_combo_NotEqualTo.Size = new System.Drawing.Size(112, 20);
            this.m_combo_NotEqualTo.TabIndex = 4;
            this.m_combo_NotEqualTo.TabStop = false;
            this.m_combo_NotEqualTo.Leave += new System.EventHandler(this.m_combo_NotEqualTo_Leave);
            this.m_combo_NotEqualTo.SelectedIndexChanged += new System.EventHandler(this.m_combo_NotEqualTo_Leave);
            this.m_combo_NotEqualTo.Enter += new System.EventHandler(this.m_combo_NotEqualTo_Enter);
            // 
            // m_label_From
            // 
            this.m_label_From.AutoSize = true;
            this.m_label_From.BackColor = System.Drawing.Color.Transparent;
            this.m_label_From.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_label_From.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "From:  "}};
            this.m_label_From.Location = new System.Drawing.Point(95, 40);
            this.m_label_From.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_From.Name = "m_label_From";
            this.m_label_From.Size = new System.Drawing.Size(35, 23);
            this.m_label_From.StatusString = null;
            this.m_label_From.TabIndex = 5;
            this.m_label_From.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_label_To
            // 
            this.m_label_To.AutoSize = true;
            this.m_label_To.BackColor = System.Drawing.Color.Transparent;
            this.m_label_To.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_label_To.HotSpots = new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo[] {
        new Sage.DALRONO.RALNONO.Framework.UI.Controls.HotSpotInfo {
            Color = null,
            HelpId = null,
            HoverColor = null,
            ID = null,
            Type = Sage.DALRONO.RALNONO.Framework.UI.Controls.Enum_HotSpotType.Text,
            Value = "To:  "}};
            this.m_label_To.Location = new System.Drawing.Point(242, 40);
            this.m_label_To.Margin = new System.Windows.Forms.Padding(0);
            this.m_label_To.Name = "m_label_To";
            this.m_label_To.Size = new System.Drawing.Size(35, 23);
            this.m_label_To.StatusString = null;
            this.m_label_To.TabIndex = 6;
            this.m_label_To.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // NotEqualToCombo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(265, 133);
            this.Name = "NotEqualToCombo";
            this.Size = new System.Drawing.Size(490, 133);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            this.m_panel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.ResumeLayout(false);
            this.m_tableLayoutPanel_RadioButtons.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Windows Form Designer Controls

        /// <summary>
        /// Outer grid: radio buttons in the first column, and label and combo pairs on alternating
        /// rows with spacer rows between them.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private ZenvatoRadioButton m_radio_All;
        private System.Windows.Forms.Panel m_panel_RadioButtons;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel_RadioButtons;
        private ZenvatoComboBoxEx m_combo_EqualTo;
        private ZenvatoRadioButton m_radio_NotEqualTo;
        private ZenvatoRadioButton m_radio_EqualTo; 
        private ZenvatoRadioButton m_radio_Range;
        private ZenvatoComboBoxEx m_combo_From;
        private ZenvatoComboBoxEx m_combo_To;
        private ZenvatoComboBoxEx m_combo_NotEqualTo; 
        private ZenvatoLabel m_label_From;
        private ZenvatoLabel m_label_To;
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
