/*
 * Shows a warning dialog after the cloud connection is lost, asking the user to reconnect or
 * cancel and offering a support link. The constructor builds the controls and then swaps the
 * designer's placeholder text for localized strings and the warning image from ResourceManager.
 * The support label is split into three hotspots. Only the middle one carries an ID, so the click
 * handler can single it out and open the stored support URL. Reconnect and Cancel set DialogResult
 * to OK or Cancel and close the dialog, so the caller reads the user's choice from the dialog
 * result.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;


namespace Sage.Zenvato.AIDocCapture.UI.RepairConnection
{
    public partial class CloudDisconnectedDialog : ZenvatoDialog
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CloudDisconnectedDialog()
        {
            InitializeComponent();
            // SetResources must follow InitializeComponent because it writes into the controls
            // created there and overwrites their placeholder text and the designer's single
            // hotspot.
            SetResources();
        }

        /// <summary>
        /// initialize resources.
        /// </summary>
        private void SetResources()
        {
            m_messageIcon.BackgroundImage = ResourceManager.Instance.GetImage("WarningTriangle");
            Text = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.WindowTitle");
            lbl_message.Text = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.Message");
            // The URL is kept in a field so the hotspot click handler can use it later. A null or
            // empty resource leaves the link with nothing to open.
            m_supportURL = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.SupportURL");

            // The sentence is built as text, link, text. Only the middle entry has an ID matching
            // SUPPORT_LINK_HOTSPOT_ID; the other two have null IDs, so clicks on them are ignored.
            lnk_support.HotSpots = new HotSpotInfo[]
            {
                new HotSpotInfo
                {
                    Color = null,
                    HoverColor = null,
                    HelpId = null,
                    ID = null,
                    Type = Enum_HotSpotType.HOTSPOT_TEXT,
                    Value = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.SupportText.FirstPart")
                },
                new HotSpotInfo
                {
                    Color = null,
                    HoverColor = null,
                    HelpId = null,
                    ID = SUPPORT_LINK_HOTSPOT_ID,
                    Type = Enum_HotSpotType.HOTSPOT_URL,
                    Value = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.SupportText.SecondPart")
                },
                new HotSpotInfo
                {
                    Color = null,
                    HoverColor = null,
                    HelpId = null,
                    ID = null,
                    Type = Enum_HotSpotType.HOTSPOT_TEXT,
                    Value = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.SupportText.ThirdPart")
                }
            };
            // Redraws the label so it shows the new hotspot array instead of the designer
            // placeholder.
            lnk_support.Refresh();

            m_btnReconnect.Text = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.Button.Reconnect");
            m_btnCancel.Text = ResourceManager.Instance.GetString("AIDocCapture.CloudDisconnected.Button.Cancel");
        }

        // ===== Custom properties and methods =========================================================================
        private const string SUPPORT_LINK_HOTSPOT_ID = "SupportLink";
        private string m_supportURL;


        // ===== Event handlers ========================================================================================
        /// <summary>
        /// Handles clicks on hotspots inside the dialog.
        /// </summary>
        private void lnk_support_HotSpotClicked(object sender, HotSpotMouseEventArgs e)
        {
            // Both checks must pass: the click has to land on the "SupportLink" hotspot, and the
            // URL resource must not be empty.
            if (e.HotSpotId == SUPPORT_LINK_HOTSPOT_ID && !string.IsNullOrEmpty(m_supportURL))
            {
                Process.Start(m_supportURL);
            }
        }

        /// <summary>
        /// Bring to front whenever shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs after base.OnShown so any Shown handlers have already run before the dialog is
            // raised above other windows.
            BringToFront();
        }

        /// <summary>
        /// Accept and close the dialog when the Reconnect button is clicked.
        /// </summary>
        private void m_btnReconnect_MouseClick(object sender, MouseEventArgs e)
        {
            // The designer also gives this button DialogResult.OK and makes it the AcceptButton.
            // Setting it here as well keeps the result OK when the dialog is closed from this
            // handler.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Mirrors Reconnect: returns DialogResult.Cancel, the same result as the designer's
        /// CancelButton and Escape.
        /// </summary>
        private void m_btnCancel_MouseClick(object sender, MouseEventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
