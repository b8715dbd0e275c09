using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// A UI widget that displays customer credit card masked number and expire date
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public partial class ZenvatoCreditCardNoDateControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Represents the method that handles the UpdateCreditCardLinkClicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void ChangeCreditCardNoDateEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Occurs when the user clicks the link to update credit card # and exp. date.
        /// </summary>
        [Category("Action")]
        [Description("Occurs when the user clicks the link to update credit card # and exp. date.")]
        public event ChangeCreditCardNoDateEventHandler UpdateCreditCardLinkClicked;

        /// <summary>
        /// Represents the method that handles the DeleteCreditCardClicked event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DeleteCreditCardNoEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Occurs when the user clicks the delete credit card button.
        /// </summary>
        [Category("Action")]
        [Description("Occurs when the user clicks the delete credit card button.")]
        public event DeleteCreditCardNoEventHandler DeleteCreditCardClicked;

        /// <summary>
        /// null means no expiry date, shown as empty text.
        /// </summary>
        private DateTime? m_ccExpireDate = null;

        /// <summary>
        /// Default class constructor
        /// </summary>
        public ZenvatoCreditCardNoDateControl()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Masked credit card number
        /// </summary>
        public string CcMaskedNumber
        {
            get
            {
                return this.lblCcNumber.Text;
            }
            set
            {
                this.lblCcNumber.Text = value;
                // The delete button is enabled and reachable by Tab only while a non-empty number
                // is shown. null or empty disables both.
                this.m_btnDeleteCCRecord.Enabled = !String.IsNullOrEmpty(value);
                this.m_btnDeleteCCRecord.TabStop = !String.IsNullOrEmpty(value);
            }
        }

        /// <summary>
        /// Exp.Date
        /// </summary>
        public DateTime? CcExpireDate
        {
            get
            {
                return m_ccExpireDate;
            }
            set
            {
                m_ccExpireDate = value;

                if (m_ccExpireDate.HasValue == false)
                {
                    this.lblCcExpireDate.Text = String.Empty;
                }
                else
                {
                    // Example: March 2027 gives "03/27". In a .NET custom format "/" is the
                    // culture's date separator, not a literal slash.
                    this.lblCcExpireDate.Text = m_ccExpireDate.Value.ToString("MM/yy");
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles a click on the update link
        /// </summary>
        void OnUpdateLinkClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Copying to a local first means a handler removed between the null check and the call
            // cannot cause a null invocation.
            ChangeCreditCardNoDateEventHandler handler = this.UpdateCreditCardLinkClicked;

            if (handler != null)
            {
                // The sender is this control, not the label that raised the click.
                EventArgs args = new EventArgs();
                handler(this, args);
            }
        }

        /// <summary>
        /// Handles a delete request for a credit card
        /// </summary>
        private void m_btnDeleteCCRecord_Click(object sender, EventArgs e)
        {
            // Same local-copy pattern as the update link, so subscribers get this control as
            // sender.
            DeleteCreditCardNoEventHandler handler = this.DeleteCreditCardClicked;

            if (handler != null)
            {
                EventArgs args = new EventArgs();
                handler(this, args);
            }
        }

        #endregion
        /// <summary>
        /// Disables/enables the View/edit credit card details link.
        /// </summary>
        /// <param name="enabled">if true, the link will be enabled, otherwise it will be disabled.</param>
        public void EnableUpdateLink(bool enabled)
        {
            lnkUpdate.Enabled = enabled;
        }
    }
}
