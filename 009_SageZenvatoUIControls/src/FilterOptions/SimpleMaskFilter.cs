/*
 * Filter panel offering two choices: match all values, or match against a wildcard mask typed into
 * a text box. The radio buttons and SelectedOperation stay in step: setting SelectedOperation
 * checks a radio, and a newly checked radio reports its operator through FilterOperatorChanged.
 * Focusing the text box switches to the mask choice and records its text, and leaving it reports
 * the old and new text through ValueChanged. The mask is exposed as the From value, with an empty
 * To value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using Sage.Zenvato;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.FilterOptions;
using Sage.Zenvato.UI.Controls.FilterOptions;
using Sage.Zenvato.BusinessLogic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls.FilterOptions
{
    [DesignTimeVisible(true)]
    public partial class SimpleMaskFilter : TextBasedFilterPanel
    {
        #region Member Variables
        /// <summary>
        /// Tells ValueChanged which field changed; MaskValue is the only member and is passed cast
        /// to int (0).
        /// </summary>
        protected enum FieldValueChanged
        {
            MaskValue
        }

        /// <summary>
        /// Text of the mask box when editing began, sent as the old value when the box loses focus.
        /// </summary>
        private string m_oldMaskValue = string.Empty;
        #endregion

        #region Constructor

        public SimpleMaskFilter()
        {
            InitializeComponent();

            // Set on the field, not the property, so the radios are left alone; the designer
            // already checks the All radio before its CheckedChanged handler is attached.
            m_selectedOperation = eFilterOperator.All;
            m_panelType = FilterPanelTypes.SimpleMask;
        }
        #endregion

        #region Public Properties
        [Category("Filter Settings"),
         DefaultValue(eFilterOperator.All),
         Description("Which operation is selected by default for this panel.")]
        public override eFilterOperator SelectedOperation
        {
            get
            {
                return m_selectedOperation;
            }
            set
            {
                // Skipping unchanged values avoids re-checking a radio and re-raising its handler.
                if (value != m_selectedOperation)
                {
                    m_selectedOperation = value;

                    // Operators other than All and Like are stored but leave the radios unchanged.
                    switch (value)
                    {
                        case eFilterOperator.All:
                            m_radio_All.Checked = true;
                            break;
                        case eFilterOperator.Like:
                            m_radio_Mask.Checked = true;
                            break;
                    }
                }
            }
        }

        public override string FromText
        {
            // This property is for external access to our FromValue.
            get
            {
                string retString = string.Empty;
                // Any operator other than Like yields an empty string.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Like:
                        retString = this.MaskValue;
                        break;

                    case eFilterOperator.All:
                        retString = string.Empty;
                        break;
                }
                return retString;
            }
            set
            {
                // Values are ignored unless the mask choice is selected.
                switch (this.SelectedOperation)
                {
                    case eFilterOperator.Like:
                        this.MaskValue = value;
                        break;
                }
            }
        }

        public override string ToText
        {
            // This property is for external access to our ToValue
            get
            {
                string retString = string.Empty;
                // This panel has no To value, so every operator yields an empty string.
                switch (this.SelectedOperation)
                {

                    case eFilterOperator.All:
                        retString = string.Empty;
                        break;
                }
                return retString;

            }
            set
            {
                switch (this.SelectedOperation)
                {

                }
            }
        }


        [Category("Filter Settings"),
         DefaultValue(""),
         Description("Default value set for the 'From' value on this panel.")]
        public string MaskValue
        {
            get
            {
                return m_txtbox_Mask.Text;
            }
            set
            {
                // Only a real change is recorded, so m_oldMaskValue keeps the replaced text:
                // setting "C?" over "AB*" leaves "AB*" as the old value.
                if (value != m_txtbox_Mask.Text)
                {
                    // Update our current From value
                    m_oldMaskValue = m_txtbox_Mask.Text;
                    m_txtbox_Mask.Text = value;
                }
            }
        }
        #endregion

        #region Protected Methods
        protected override void UpdateControlState()
        {
            // Dependent on the current operation being set, set our control state
            m_txtbox_Mask.TabStop = m_radio_Mask.Checked;

            // Leaving the mask choice clears the box, and through the MaskValue setter its last
            // text becomes m_oldMaskValue.
            if (!m_radio_Mask.Checked)
            {
                this.MaskValue = string.Empty;
            }
        }

        protected override void GetValuesFromOperation(FilterChangedArguments args,
                                                   FilterChangedArguments.ArgumentSet argSet)
        {
            // The operator is read from the argument set, not from this panel's selection; other
            // operators leave the arguments untouched.
            switch (args.GetOperationFromArgSet(argSet))
            {
                case eFilterOperator.All:
                    args.SetValuesToArgs(argSet, string.Empty, string.Empty);
                    break;
                case eFilterOperator.Like:
                    args.SetValuesToArgs(argSet, this.MaskValue, string.Empty);
                    break;
            }
        }

        protected override void InitializeStringResources()
        {
            m_radio_All.Text = this.AllRadioText;
            m_radio_Mask.Text = this.WildcardRadioText;
            m_label_WildcardHelp.Text = this.WildcardHelpText;
        }
        #endregion

        #region UI Event Handlers
        private void m_radio_All_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            // CheckedChanged fires on unchecking too, so only the newly checked radio reports its
            // operator.
            if (btn.Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.All);
            }
        }

        private void m_radio_Mask_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if (btn.Checked)
            {
                this.FilterOperatorChanged(eFilterOperator.Like);
            }
        }


        private void m_txtbox_Mask_Enter(object sender, EventArgs e)
        {
            // Clicking or tabbing into the box selects the mask choice, so a mask is never typed
            // while All is selected.
            this.SelectedOperation = eFilterOperator.Like;
            m_oldMaskValue = m_txtbox_Mask.Text;
        }

        private void m_txtbox_Mask_Leave(object sender, EventArgs e)
        {
            // Called on every Leave, even if the text did not change, with the field id, the text
            // at Enter and the current text.
            this.ValueChanged((int)FieldValueChanged.MaskValue,
                              m_oldMaskValue,
                              m_txtbox_Mask.Text);
        }

        private void m_label_WildcardHelp_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Raises the help request with a fixed help id.
            FireHelpLinkClicked(17624);
        }
        #endregion

    }
}
