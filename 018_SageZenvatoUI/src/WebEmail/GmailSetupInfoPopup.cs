using System;
using System.Windows.Forms;

using Sage.Zenvato.BusinessLogic.WebEmail;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;

namespace Sage.Zenvato.UI.WebEmail
{
    /// <summary>
    /// Gmail Settings setup pop-up window
    /// </summary>
    public partial class GmailSetupInfoPopup : ZenvatoDialog
    {
        /// <summary>
        /// Account: Represents the account for which user is
        ///          setting up Gmail Settings
        /// </summary>
        public EmailAccount Account { get; private set; }

        /// <summary>
        /// URL for Gmail link to set up Account for sending email
        /// </summary>
        public string AccountConfigureHelperURL { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="account">Account: Email account for which settings will be done</param>
        public GmailSetupInfoPopup(EmailAccount account)
        {
            InitializeComponent();

            // Account must be assigned first, because InitializeProviderSpecificInfo reads it to
            // pick the provider.
            Account = account;
            InitializeProviderSpecificInfo();
        }

        /// <summary>
        /// Initialize provider specific information to Show it in UI Controls
        /// </summary>
        private void InitializeProviderSpecificInfo()
        {
            // Each resource name below comes from the account's provider, so the texts and URL
            // follow that provider.
            Sage.Zenvato.BusinessLogic.WebEmail.OAuthProvider.IOAuthProvider provider = 
                Account.GetOAuthProvider();

            // Resolved once here and kept for the link's click handler.
            AccountConfigureHelperURL = ResourceManager.Instance.GetString(provider.ConfigureUrlResName);
            GmailInstructionLinkLabel.Text = ResourceManager.Instance.GetString(provider.AuthorizeTitleResName);

            string instruction = ResourceManager.Instance.GetString(provider.AuthorizeInstrResName);
            ConfigureProviderInstruction(instruction);
        }

        /// <summary>
        /// Configure instructions to complete OAuth Authorization
        /// </summary>
        /// <param name="message">message</param>
        private void ConfigureProviderInstruction(string message)
        {
            // One hotspot of type None carries the whole message.
            HotSpotInfo hotSpot = new HotSpotInfo
            {
                Color = null,
                HelpId = null,
                HoverColor = null,
                ID = null,
                Type = Enum_HotSpotType.None,
                Value = message
            };

            HotSpotInfo[] hotSpots = new HotSpotInfo[] { hotSpot };

            LabelGmailConfigText.HotSpots = hotSpots;
            // Size is set here because the designer gives this label no size.
            LabelGmailConfigText.Size = new System.Drawing.Size(357, 34);
        }

        /// <summary>
        /// Launch Gmail URL
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void GmailInstructionLinkLabel_Click(object sender, EventArgs e)
        {
            // Opens the URL resolved in the constructor, not one looked up at click time.
            WebUtility.LaunchURL(this.AccountConfigureHelperURL);
        }
    }
}
