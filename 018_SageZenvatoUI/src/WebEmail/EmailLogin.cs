using System;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic.WebEmail;

namespace Sage.Zenvato.UI.WebEmail
{
    /// <summary>
    /// Login pop-up for email services.
    /// </summary>
    public partial class EmailLogin : ZenvatoDialog
    {
        #region Properties

        /// <summary>
        /// Get user's password
        /// </summary>
        public string Password { get; private set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="emailAddress">Email address.</param>
        public EmailLogin(string emailAddress)
        {
            InitializeComponent();

            // Runs after InitializeComponent, replacing the designer's placeholder text.
            m_UsersEmailAddressText.Text = emailAddress;
        }

        #endregion Constructor

        #region Event Handlers

        /// <summary>
        /// OK click event handler.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void m_OKButton_Click(object sender, EventArgs e)
        {
            // Set only on OK. After Cancel or closing the window, Password stays null. OK carries
            // DialogResult.OK, so the dialog closes after this runs.
            Password = this.m_PasswordTextBox.Text;
        }

        #endregion Event Handlers
    }
}
