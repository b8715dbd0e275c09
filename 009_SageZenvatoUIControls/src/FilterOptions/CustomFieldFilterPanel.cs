/*
 * Lets the user filter in one of three ways: all records, a From/To range typed into two autofill
 * boxes, or a set of records checked in a multiple-ID selector. The three radio buttons report the
 * chosen mode through FilterOperatorChanged, while entering a range box or checking an item in the
 * selector switches mode through SelectedOperation, which checks the matching radio. The autofill
 * source type decides the lookup data for both range boxes and the selector's grid driver. It is
 * stored by the constructors and applied by SetAutofillTypesOnControls, which InitializePanel and
 * the AutofillType setter call. Range values are exposed only in range mode, and leaving a range
 * box reports its old and new text through ValueChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    [DesignTimeVisible(true)]

    public partial class CustomFieldFilterPanel : TextBasedFilterPanel
    {
        #region Enumerations

        /// <summary>
        /// Identifies which input changed. The Leave handlers cast it to int and pass it as the
        /// first argument of ValueChanged.
        /// </summary>
        protected enum FieldValueChanged
        {
            FromValue,
            ToValue,
            MultipleSelectedItems
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// Text the From box held when focus entered either range box, or the last value assigned
        /// through FromValue. The From box's Leave handler passes it to ValueChanged as the old
        /// value, so the change is measured from that point.
        /// </summary>
        string m_oldFromValue = String.Empty;
        string m_oldToValue = String.Empty;
        /// <summary>
        /// Matches the Customer source that the designer sets on both autofill boxes, so the
        /// default constructor and the designer agree.
        /// </summary>
        AutoFillQueryManager.AutoFillSourceType m_autofillType = AutoFillQueryManager.AutoFillSourceType.Customer;
        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because every control field is null until then. The
        /// designer checks m_radio_All before wiring its CheckedChanged handler, so no operator
        /// change fires during construction. CFLT_ALL is therefore recorded here directly.
        /// </summary>
        public CustomFieldFilterPanel()
        {
            InitializeComponent();

            m_selectedOperation = eFilterOperator.CFLT_ALL;
            m_panelType = FilterPanelTypes.CustomFields;
        }

        /// <summary>
        /// Chains to the default constructor so the controls exist, but only stores the type. The
        /// controls pick it up later, when SetAutofillTypesOnControls runs.
        /// </summary>
        public CustomFieldFilterPanel(AutoFillQueryManager.AutoFillSourceType autofillType)
            : this()
        {
            m_autofillType = autofillType;
        }

        /// <summary>
        /// Maps the column type to an autofill source with ColumnTypeConverter. Like the other
        /// overload, it does not yet push the source onto the controls.
        /// </summary>
        public CustomFieldFilterPanel(eColumnType colType)
            : this()
        {
            m_autofillType = ColumnTypeConverter.ToAutofillType(colType);
        }
        #endregion

        #region Properties

        [Category("Filter Settings"),
        Description("What data should be auto-filling the controls on the panel.")]
        public AutoFillQueryManager.AutoFillSourceType AutofillType
        {
            get { return m_autofillType; }
            // Unlike the constructors, the setter applies the new source to the boxes and the
            // selector straight away.
            set
            {
                m_autofillType = value;
                SetAutofillTypesOnControls();
            }
        }

        [Category("Filter Settings"),
        Description("What operation is selected on the panel."),
        System.ComponentModel.DefaultValue(eFilterOperator.CFLT_ALL)]
        public override eFilterOperator SelectedOperation
        {
            get { return m_selectedOperation; }
            // The field is updated before the radio is checked, so the radio's CheckedChanged
            // handler already sees the new mode through the getter. Assigning the current value
            // does nothing. A value other than the three handled operators is stored, but no radio
            // is checked.
            set
            {
                if (value != m_selectedOperation)
                {
                    m_selectedOperation = value;

                    switch (value)
                    {
                        case eFilterOperator.CFLT_ALL:
                            m_radio_All.Checked = true;
                            break;
                        case eFilterOperator.CFLT_RANGE:
                            m_radio_Range.Checked = true;
                            break;
                        case eFilterOperator.CFLT_MULTIPLE:
                            m_radio_Multiple.Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The getter always returns the selector's checked items, whatever the mode. The setter is
        /// ignored unless the panel is in multiple mode; in All mode, for example, the assignment
        /// is dropped.
        /// </summary>
        public List<object> MultipleSelectedList
        {
            get { return m_multiIDSelector.CheckedItems; }
            set
            {
                if (eFilterOperator.CFLT_MULTIPLE == SelectedOperation)
                {
                    m_multiIDSelector.CheckedItems = value;
                }
            }
        }

        /// <summary>
        /// Returns the From box text only in range mode and an empty string in every other mode.
        /// The setter likewise writes only in range mode.
        /// </summary>
        public override string FromText
        {
            get
            {
                string fromValue = String.Empty;

                switch (SelectedOperation)
                {
                    case eFilterOperator.CFLT_RANGE:
                        {
                            fromValue = FromValue;
                            break;
                        }
                    case eFilterOperator.CFLT_ALL:
                        {
                            break;
                        }
                    case eFilterOperator.CFLT_MULTIPLE:
                        {
                            break;
                        }
                }

                return fromValue;
            }
            set
            {
                switch (SelectedOperation)
                {
                    case eFilterOperator.CFLT_RANGE:
                        {
                            FromValue = value;
                            break;
                        }
                    case eFilterOperator.CFLT_ALL:
                        {
                            break;
                        }
                    case eFilterOperator.CFLT_MULTIPLE:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Mirrors FromText for the To box: the box text in range mode, otherwise an empty string,
        /// and writes are dropped outside range mode.
        /// </summary>
        public override string ToText
        {
            get
            {
                string toValue = String.Empty;

                switch (SelectedOperation)
                {
                    case eFilterOperator.CFLT_RANGE:
                        {
                            toValue = ToValue;
                            break;
                        }
                    case eFilterOperator.CFLT_ALL:
                        {
                            break;
                        }
                    case eFilterOperator.CFLT_MULTIPLE:
                        {
                            break;
                        }
                }

                return toValue;
            }
            set
            {
                switch (SelectedOperation)
                {
                    case eFilterOperator.CFLT_RANGE:
                        {
                            ToValue = value;
                            break;
                        }
                    case eFilterOperator.CFLT_ALL:
                        {
                            break;
                        }
                    case eFilterOperator.CFLT_MULTIPLE:
                        {
                            break;
                        }
                }
            }
        }

        [Category("Filter Settings"),
        DefaultValue(""),
        Description("What value is in the 'From' data entry box.")]
        public string FromValue
        {
            get { return m_autofill_From.Text; }
            // Storing the value as the old value means a later Leave compares against what was set
            // here, not against earlier text. Assigning text equal to the current text changes
            // neither field.
            set
            {
                // check the two strings are equal, if not
                // set the value to the new value.
                if (value != m_autofill_From.Text)
                {
                    m_oldFromValue = value;
                    m_autofill_From.Text = value;
                }
            }
        }

        [Category("Filter Settings"),
        DefaultValue(""),
        Description("What value is in the 'To' data entry box.")]
        public string ToValue
        {
            get { return m_autofill_To.Text; }
            // Same rule as FromValue: the old To value follows programmatic assignments, and equal
            // text is skipped.
            set
            {
                if (value != m_autofill_To.Text)
                {
                    m_oldToValue = value;
                    m_autofill_To.Text = value;
                }
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Only the controls of the active mode stay in the tab order. Leaving range mode clears
        /// both boxes through the properties, which also resets the old values to empty unless the
        /// boxes were already empty. It also removes the prompts. Range mode shows the first and
        /// last record prompts instead. Any mode other than multiple clears the selector's checked
        /// items.
        /// </summary>
        protected override void UpdateControlState()
        {
            m_autofill_From.TabStop = m_radio_Range.Checked;
            m_autofill_To.TabStop = m_radio_Range.Checked;
            m_multiIDSelector.TabStop = m_radio_Multiple.Checked;

            if (!m_radio_Range.Checked)
            {
                this.FromValue = String.Empty;
                this.ToValue = String.Empty;
                m_autofill_From.PromptText = String.Empty;
                m_autofill_To.PromptText = String.Empty;
            }
            else
            {
                m_autofill_From.PromptText = this.FirstRecordPromptText;
                m_autofill_To.PromptText = this.LastRecordPromptText;
            }

            if (!m_radio_Multiple.Checked)
            {
                m_multiIDSelector.ClearCheckedItems();
            }
        }
        #endregion

        #region Abstract Functions

        /// <summary>
        /// The mode comes from the operation stored in args for argSet, not from the panel's
        /// current radio. In range mode the values are whatever the boxes hold now. All and
        /// multiple modes both write two empty strings.
        /// </summary>
        protected override void GetValuesFromOperation(FilterChangedArguments args, FilterChangedArguments.ArgumentSet argSet)
        {
            switch (args.GetOperationFromArgSet(argSet))
            {
                case eFilterOperator.CFLT_ALL:
                    {
                        args.SetValuesToArgs(argSet, String.Empty, String.Empty);
                        break;
                    }
                case eFilterOperator.CFLT_RANGE:
                    {
                        args.SetValuesToArgs(argSet, FromValue, ToValue);
                        break;
                    }
                case eFilterOperator.CFLT_MULTIPLE:
                    {
                        args.SetValuesToArgs(argSet, String.Empty, String.Empty);
                        break;
                    }
            }
        }

        /// <summary>
        /// The base initialization runs first, then the stored autofill source is applied to the
        /// controls.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            SetAutofillTypesOnControls();
        }

        /// <summary>
        /// Sets the radio and label captions from the string properties named here.
        /// </summary>
        protected override void InitializeStringResources()
        {
            m_radio_All.Text = this.AllRadioText;
            m_radio_Range.Text = this.RangeRadioText;
            m_radio_Multiple.Text = this.MultipleRadioText;
            m_label_From.Text = this.FromLabelText;
            m_label_To.Text = this.ToLabelText;
        }
        #endregion

        #region Virtual Functions

        /// <summary>
        /// Each source family gets its matching grid driver for the selector, and every handled
        /// case gives both range boxes the same source as the panel. For example, VendorActive gets
        /// a VendorAutofillGridDriver, and both boxes use VendorActive. A source not listed leaves
        /// the controls as they were: the designer sets the driver to null and the box sources to
        /// Customer.
        /// </summary>
        protected virtual void SetAutofillTypesOnControls()
        {
            switch (this.m_autofillType)
            {
                case AutoFillQueryManager.AutoFillSourceType.Customer:
                case AutoFillQueryManager.AutoFillSourceType.CustomerName:
                case AutoFillQueryManager.AutoFillSourceType.CustomerNameStartsWith:
                case AutoFillQueryManager.AutoFillSourceType.CustomerActive:
                case AutoFillQueryManager.AutoFillSourceType.CustomerNameActive:
                    {
                        m_multiIDSelector.GridDriver = new CustomerAutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
                case AutoFillQueryManager.AutoFillSourceType.Employee:
                case AutoFillQueryManager.AutoFillSourceType.EmployeeName:
                case AutoFillQueryManager.AutoFillSourceType.EmployeeNameStartsWith:
                case AutoFillQueryManager.AutoFillSourceType.EmployeeActive:
                case AutoFillQueryManager.AutoFillSourceType.EmployeeNameActive:
                    {
                        m_multiIDSelector.GridDriver = new EmployeeAutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
                case AutoFillQueryManager.AutoFillSourceType.InventoryItem:
                case AutoFillQueryManager.AutoFillSourceType.InventoryItemDescription:
                case AutoFillQueryManager.AutoFillSourceType.InventoryItemDescriptionStartsWith:
                case AutoFillQueryManager.AutoFillSourceType.InventoryItemActive:
                case AutoFillQueryManager.AutoFillSourceType.InventoryItemDescriptionActive:
                    {
                        m_multiIDSelector.GridDriver = new InventoryItemAutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
                case AutoFillQueryManager.AutoFillSourceType.Job:
                case AutoFillQueryManager.AutoFillSourceType.JobDescription:
                case AutoFillQueryManager.AutoFillSourceType.JobDescriptionStartsWith:
                case AutoFillQueryManager.AutoFillSourceType.JobActive:
                case AutoFillQueryManager.AutoFillSourceType.JobDescriptionActive:
                    {
                        m_multiIDSelector.GridDriver = new JobAutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
                case AutoFillQueryManager.AutoFillSourceType.Vendor:
                case AutoFillQueryManager.AutoFillSourceType.VendorName:
                case AutoFillQueryManager.AutoFillSourceType.VendorNameStartsWith:
                case AutoFillQueryManager.AutoFillSourceType.VendorActive:
                case AutoFillQueryManager.AutoFillSourceType.VendorNameActive:
                    {
                        m_multiIDSelector.GridDriver = new VendorAutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
                case AutoFillQueryManager.AutoFillSourceType.Daily:
                    {
                        m_multiIDSelector.GridDriver = new AutofillGridDriver(m_autofillType);
                        m_autofill_From.AutoFillSource = m_autofillType;
                        m_autofill_To.AutoFillSource = m_autofillType;
                        break;
                    }
            }

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// CheckedChanged also fires on the button being unchecked, so testing Checked means that
        /// only the newly selected radio calls FilterOperatorChanged once per switch.
        /// </summary>
        void m_radio_All_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(eFilterOperator.CFLT_ALL);
            }
        }

        void m_radio_Range_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(eFilterOperator.CFLT_RANGE);
            }
        }

        void m_radio_Multiple_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                FilterOperatorChanged(eFilterOperator.CFLT_MULTIPLE);
            }
        }

        /// <summary>
        /// Shared by both range boxes, so focusing either one switches to range mode. Both texts
        /// are captured after the mode switch, so they reflect the boxes as the user starts
        /// editing.
        /// </summary>
        void m_autofill_Range_Enter(object sender, EventArgs e)
        {
            SelectedOperation = eFilterOperator.CFLT_RANGE;
            m_oldFromValue = m_autofill_From.Text;
            m_oldToValue = m_autofill_To.Text;
        }

        /// <summary>
        /// Compares against the text captured on Enter, or set through FromValue, so the change
        /// covers the whole edit.
        /// </summary>
        void m_autofill_From_Leave(object sender, EventArgs e)
        {
            ValueChanged((int)FieldValueChanged.FromValue, m_oldFromValue, m_autofill_From.Text);
        }

        void m_autofill_To_Leave(object sender, EventArgs e)
        {
            ValueChanged((int)FieldValueChanged.ToValue, m_oldToValue, m_autofill_To.Text);
        }

        /// <summary>
        /// Checking an item puts the panel in multiple mode through SelectedOperation, which checks
        /// the multiple radio. If that mode is already active, nothing happens.
        /// </summary>
        void m_multiIDSelector_CheckChanged(object sender, EventArgs e)
        {
            SelectedOperation = eFilterOperator.CFLT_MULTIPLE;
        }
        #endregion
    }
}
