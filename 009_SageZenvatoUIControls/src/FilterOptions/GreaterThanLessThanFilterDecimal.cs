/*
 * Decimal filter panel that lets the user pick one of five operations (all, range, equal to,
 * greater than, less than) with radio buttons and type the matching bounds into decimal edit
 * boxes. Checking a radio, or entering one of its boxes (which checks it), leads to
 * FilterOperatorChanged in the base panel. Leaving a box reports its old and new text through
 * ValueChanged. The m_old* fields carry each box's text from its Enter event, or from just before
 * a programmatic set, to that later report. UpdateControlState keeps only the active operation's
 * boxes reachable by Tab and filled, and GetValuesFromOperation turns an operation into a pair of
 * strings for FilterChangedArguments.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    [DesignTimeVisible(true)]
    public partial class GreaterThanLessThanFilterDecimal : TextBasedFilterPanel
    {
        /// <summary>
        /// Text each box held when it was last entered, or just before its value setter overwrote
        /// it. It is passed as the old value when that box loses focus. The Range boxes share one
        /// Enter handler, so both of their snapshots are refreshed together.
        /// </summary>
        string m_oldFromValue = string.Empty;
        string m_oldToValue = string.Empty;
        string m_oldEqualToValue = string.Empty;
        string m_oldGreaterThanValue = string.Empty;
        string m_oldLessThanValue = string.Empty;
        /// <summary>
        /// Identifies which box changed when ValueChanged is called. Members are cast to int, so
        /// their order fixes the numbers 0 to 4 the base receives, and reordering them changes what
        /// each number means.
        /// </summary>
        protected enum FieldValueChanged
        {
            FromValue,
            ToValue,
            EqualToValue,
            GreaterThanValue,
            LessThanValue,
        }

        /// <summary>
        /// Backs ShowComparisonOperators and is read only by SetVisibilityOfComparisonOperations.
        /// </summary>
        bool m_showComparisonOperations = true;

        /// <summary>
        /// Parameterless form builds the full five-operation layout.
        /// </summary>
        public GreaterThanLessThanFilterDecimal()
            : this(eFilterOperator.All)
        {
        }

        /// <summary>
        /// The filterOp argument only alters layout, and the panel starts with All selected
        /// whatever is passed. With Range it hides the equal-to radio and box and moves the
        /// greater-than and less-than controls up two rows each so no gap is left: radios go from
        /// rows 6 and 8 to 4 and 6, and boxes from rows 7 and 9 to 5 and 7.
        /// </summary>
        public GreaterThanLessThanFilterDecimal(eFilterOperator filterOp)
        {
            this.InitializeComponent();

            this.m_selectedOperation = eFilterOperator.All;
            this.m_panelType = FilterPanelTypes.GreaterThanLessThanDecimal;

            if (eFilterOperator.Range == filterOp)
            {
                this.m_radio_EqualTo.Visible = false;
                this.m_txtbox_EqualTo.Visible = false;
                this.m_tableLayoutPanel_RadioButtons.Controls.Remove(this.m_radio_GreaterThan);
                this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_GreaterThan, 0, 4);
                this.m_tableLayoutPanel_RadioButtons.Controls.Remove(this.m_radio_LessThan);
                this.m_tableLayoutPanel_RadioButtons.Controls.Add(this.m_radio_LessThan, 0, 6);
                this.m_tableLayoutPanel.Controls.Remove(this.m_txtbox_GreaterThan);
                this.m_tableLayoutPanel.Controls.Remove(this.m_txtbox_LessThan);
                this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_GreaterThan, 2, 5);
                this.m_tableLayoutPanel.Controls.Add(this.m_txtbox_LessThan, 2, 7);
            }
        }

        [Category("Filter Settings")]
        [DefaultValue(eFilterOperator.All)]
        [Description("Operation selected on the filter panel.")]
        public override eFilterOperator SelectedOperation
        {
            get { return this.m_selectedOperation; }
            // Does nothing when the value is unchanged, so entering a box whose operation is
            // already selected raises no operator change. Otherwise the field is stored first and
            // then the matching radio is checked; that radio's CheckedChanged handler is what
            // calls FilterOperatorChanged. A value outside these five cases updates the field but
            // checks no radio.
            set
            {
                if (value != this.m_selectedOperation)
                {
                    this.m_selectedOperation = value;
                    switch (value)
                    {
                        case eFilterOperator.All:
                            this.m_radio_All.Checked = true;
                            break;
                        case eFilterOperator.Range:
                            this.m_radio_Range.Checked = true;
                            break;
                        case eFilterOperator.EqualTo:
                            this.m_radio_EqualTo.Checked = true;
                            break;
                        case eFilterOperator.GreaterThan:
                            this.m_radio_GreaterThan.Checked = true;
                            break;
                        case eFilterOperator.LessThan:
                            this.m_radio_LessThan.Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the generic first value onto whichever box the current operation uses. Under All,
        /// get returns an empty string and set is ignored.
        /// </summary>
        public override string FromText
        {
            get
            {
                string value = string.Empty;
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Range: value = FromValue; break;
                    case eFilterOperator.EqualTo: value = EqualToValue; break;
                    case eFilterOperator.GreaterThan: value = GreaterThanValue; break;
                    case eFilterOperator.LessThan: value = LessThanValue; break;
                }

                return value;
            }
            set
            {
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Range: FromValue = value; break;
                    case eFilterOperator.EqualTo: EqualToValue = value; break;
                    case eFilterOperator.GreaterThan: GreaterThanValue = value; break;
                    case eFilterOperator.LessThan: LessThanValue = value; break;
                }
            }
        }

        /// <summary>
        /// Only Range has a second bound, so for every other operation get returns an empty string
        /// and set does nothing.
        /// </summary>
        public override string ToText
        {
            get
            {
                string value = string.Empty;
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Range:
                        value = ToValue;
                        break;
                }

                return value;
            }
            set
            {
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Range:
                        ToValue = value;
                        break;
                }
            }
        }

        [Category("Filter Settings")]
        [DefaultValue("")]
        [Description("Value of the 'From' field on the panel.")]
        public string FromValue
        {
            // Returns the parsed decimal, not the raw text, formatted with "F" under the current
            // culture. In a culture whose default is two decimal digits, a box holding 12.5 yields
            // "12.50".
            get { return this.m_txtbox_From.Value.ToString("F"); }
            // Compares against the raw Text, not the formatted value. It saves the previous Text
            // as the old value before overwriting, so a later focus loss on this box reports the
            // change from that text.
            set
            {
                if (value != this.m_txtbox_From.Text)
                {
                    this.m_oldFromValue = m_txtbox_From.Text;
                    this.m_txtbox_From.Text = value;
                }
            }
        }

        [Category("Filter Settings")]
        [DefaultValue("")]
        [Description("Value of the 'To' field on the panel.")]
        public string ToValue
        {
            // Same pattern as FromValue: the formatted decimal goes out, and raw text is compared
            // and snapshotted on set.
            get { return this.m_txtbox_To.Value.ToString("F"); }
            set
            {
                if (value != this.m_txtbox_To.Text)
                {
                    this.m_oldToValue = m_txtbox_To.Text;
                    this.m_txtbox_To.Text = value;
                }
            }
        }
        [Category("Filter Settings")]
        [DefaultValue("")]
        [Description("Value of the 'Equal-To' field on the panel.")]
        public string EqualToValue
        {
            get { return this.m_txtbox_EqualTo.Value.ToString("F"); }
            set
            {
                if (value != this.m_txtbox_EqualTo.Text)
                {
                    this.m_oldEqualToValue = m_txtbox_EqualTo.Text;
                    this.m_txtbox_EqualTo.Text = value;
                }
            }
        }

        [Category("Filter Settings")]
        [DefaultValue("")]
        [Description("Value of the 'Greater-Than' field on the panel.")]
        public string GreaterThanValue
        {
            get { return this.m_txtbox_GreaterThan.Value.ToString("F"); }
            set
            {
                if (value != this.m_txtbox_GreaterThan.Text)
                {
                    this.m_oldGreaterThanValue = m_txtbox_GreaterThan.Text;
                    this.m_txtbox_GreaterThan.Text = value;
                }
            }
        }

        [Category("Filter Settings")]
        [DefaultValue("")]
        [Description("Value of the 'Less-Than' field on the panel.")]
        public string LessThanValue
        {
            get { return this.m_txtbox_LessThan.Value.ToString("F"); }
            set
            {
                if (value != this.m_txtbox_LessThan.Text)
                {
                    this.m_oldLessThanValue = m_txtbox_LessThan.Text;
                    this.m_txtbox_LessThan.Text = value;
                }
            }
        }

        [Category("Filter Settings")]
        [DefaultValue(true)]
        [Description("Show or hide the equal-to, greater-than, and less that filters operations.")]
        public bool ShowComparisonOperators
        {
            get { return this.m_showComparisonOperations; }

            // Applies visibility on every set, even when the value is unchanged. Setting it to
            // true after Range construction also shows the equal-to controls that the constructor
            // hid.
            set
            {
                this.m_showComparisonOperations = value;
                this.SetVisibilityOfComparisonOperations();
            }
        }

        /// <summary>
        /// Only the box or boxes of the checked operation can be reached by Tab. Inactive boxes are
        /// cleared through their value setters, which also moves their previous text into the
        /// old-value fields. The range boxes show the first and last record prompts only while
        /// Range is checked.
        /// </summary>
        protected override void UpdateControlState()
        {
            this.m_txtbox_From.TabStop = this.m_radio_Range.Checked;
            this.m_txtbox_To.TabStop = this.m_radio_Range.Checked;
            this.m_txtbox_EqualTo.TabStop = this.m_radio_EqualTo.Checked;
            this.m_txtbox_GreaterThan.TabStop = this.m_radio_GreaterThan.Checked;
            this.m_txtbox_LessThan.TabStop = this.m_radio_LessThan.Checked;

            if (!this.m_radio_Range.Checked)
            {
                this.FromValue = string.Empty;
                this.ToValue = string.Empty;
                this.m_txtbox_From.PromptText = string.Empty;
                this.m_txtbox_To.PromptText = string.Empty;
            }
            else
            {
                this.m_txtbox_From.PromptText = FirstRecordPromptText;
                this.m_txtbox_To.PromptText = LastRecordPromptText;
            }

            if (!this.m_radio_EqualTo.Checked)
            {
                this.EqualToValue = string.Empty;
            }

            if (!this.m_radio_GreaterThan.Checked)
            {
                this.GreaterThanValue = string.Empty;
            }

            if (!this.m_radio_LessThan.Checked)
            {
                this.LessThanValue = string.Empty;
            }
        }

        /// <summary>
        /// Shows or hides all three comparison radios and their boxes together, while the All and
        /// Range controls are left as they are.
        /// </summary>
        protected void SetVisibilityOfComparisonOperations()
        {
            this.m_radio_EqualTo.Visible = m_showComparisonOperations;
            this.m_radio_GreaterThan.Visible = m_showComparisonOperations;
            this.m_radio_LessThan.Visible = m_showComparisonOperations;

            this.m_txtbox_EqualTo.Visible = m_showComparisonOperations;
            this.m_txtbox_GreaterThan.Visible = m_showComparisonOperations;
            this.m_txtbox_LessThan.Visible = m_showComparisonOperations;
        }

        /// <summary>
        /// Switches on the operation stored in args for this argument set, not on the panel's
        /// current selection. Example: GreaterThan with 7 in its box gives ("7.00", "") in a
        /// culture with two default decimal digits, and All gives two empty strings.
        /// </summary>
        protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
        {
            switch (args.GetOperationFromArgSet(argSet))
            {
                case eFilterOperator.All:
                    args.SetValuesToArgs(argSet, "", "");
                    break;
                case eFilterOperator.Range:
                    args.SetValuesToArgs(argSet, this.FromValue, this.ToValue);
                    break;
                case eFilterOperator.EqualTo:
                    args.SetValuesToArgs(argSet, this.EqualToValue, "");
                    break;
                case eFilterOperator.GreaterThan:
                    args.SetValuesToArgs(argSet, this.GreaterThanValue, "");
                    break;
                case eFilterOperator.LessThan:
                    args.SetValuesToArgs(argSet, this.LessThanValue, ""); 
                    break;
            }
        }

        /// <summary>
        /// Sets radio and label captions from the base class's text properties.
        /// </summary>
        protected override void InitializeStringResources()
        {
            this.m_radio_All.Text = AllRadioText;
            this.m_radio_Range.Text = RangeRadioText;
            this.m_radio_EqualTo.Text = EqualToRadioText;
            this.m_radio_GreaterThan.Text = GreaterThanRadioText;
            this.m_radio_LessThan.Text = LessThanRadioText;
            this.m_label_From.Text = FromLabelText;
            this.m_label_To.Text = ToLabelText;
        }

        /// <summary>
        /// CheckedChanged fires on the radio being cleared as well as on the one being checked. The
        /// Checked test lets only the newly checked radio report, so each switch raises one
        /// FilterOperatorChanged.
        /// </summary>
        private void m_radio_All_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.All);
            }
        }

        private void m_radio_Range_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.Range);
            }
        }

        private void m_radio_EqualTo_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.EqualTo);
            }
        }

        private void m_radio_GreaterThan_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.GreaterThan);
            }
        }

        private void m_radio_LessThan_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as System.Windows.Forms.RadioButton).Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.LessThan);
            }
        }

        /// <summary>
        /// Shared by the From and To boxes. Focusing either one selects Range, which checks its
        /// radio, and snapshots both texts so each box's focus loss compares against what it held
        /// on entry.
        /// </summary>
        private void m_txtbox_Range_Enter(object sender, EventArgs e)
        {
            this.SelectedOperation = eFilterOperator.Range;
            m_oldFromValue = m_txtbox_From.Text;
            m_oldToValue = m_txtbox_To.Text;
        }

        /// <summary>
        /// Entering a comparison box selects its operation the same way and snapshots only that
        /// box's text.
        /// </summary>
        private void m_txtbox_EqualTo_Enter(object sender, EventArgs e)
        {
            this.SelectedOperation = eFilterOperator.EqualTo;
            m_oldEqualToValue = m_txtbox_EqualTo.Text;
        }

        private void m_txtbox_GreaterThan_Enter(object sender, EventArgs e)
        {
            this.SelectedOperation = eFilterOperator.GreaterThan;
            m_oldGreaterThanValue = m_txtbox_GreaterThan.Text;
        }

        private void m_txtbox_LessThan_Enter(object sender, EventArgs e)
        {
            this.SelectedOperation = eFilterOperator.LessThan;
            m_oldLessThanValue = m_txtbox_LessThan.Text;
        }

        /// <summary>
        /// Bound to LastLossFocus, not Leave. It passes the field's enum number with the entry text
        /// and the current text; for example, From holding "5" on entry and "8" now gives
        /// ValueChanged(0, "5", "8").
        /// </summary>
        private void m_txtbox_From_Leave(object sender, EventArgs e)
        {
            this.ValueChanged((int)FieldValueChanged.FromValue, m_oldFromValue, this.m_txtbox_From.Text);
        }

        private void m_txtbox_To_Leave(object sender, EventArgs e)
        {
            this.ValueChanged((int)FieldValueChanged.ToValue, m_oldToValue, this.m_txtbox_To.Text);
        }

        private void m_txtbox_EqualTo_Leave(object sender, EventArgs e)
        {
            this.ValueChanged((int)FieldValueChanged.EqualToValue, m_oldEqualToValue, this.m_txtbox_EqualTo.Text);
        }
        /// <summary>
        /// Reports as field 3 with the text captured by m_txtbox_GreaterThan_Enter or by the last
        /// GreaterThanValue set.
        /// </summary>
        private void m_txtbox_GreaterThan_Leave(object sender, EventArgs e)
        {
            this.ValueChanged((int)FieldValueChanged.GreaterThanValue, m_oldGreaterThanValue, this.m_txtbox_GreaterThan.Text);
        }
        /// <summary>
        /// Reports as field 4 with the text captured by m_txtbox_LessThan_Enter or by the last
        /// LessThanValue set.
        /// </summary>
        private void m_txtbox_LessThan_Leave(object sender, EventArgs e)
        {
            this.ValueChanged((int)FieldValueChanged.LessThanValue, m_oldLessThanValue, this.m_txtbox_LessThan.Text);
        }
    }
}
