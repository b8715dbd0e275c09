namespace Sage.Zenvato.BelviVan.UI
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Sage.Zenvato.BelviVan.BusinessLogic;
    using Sage.Zenvato.UI;
    using Sage.Zenvato.UI.OAuth;
    using Sage.Zenvato.Common;

    /// <summary>
    /// BelviVan Authorize Dialog
    /// </summary>
    public class BelviVanAuthorizeDialog : ZenvatoDialog
    {
        /// <summary>
        /// Gets or sets the BelviVan OAuth object
        /// </summary>
        private BelviVanOAuth OAuth { get; set; }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// web browser for authorize dialog
        /// </summary>
        private SageOAuthBrowser m_webBrowser;

        /// <summary>
        /// Initializes a new instance of the <see cref="BelviVanAuthorizeDialog"/> class
        /// </summary>
        /// <param name="oAuth">BelviVan OAuth object</param>
        public BelviVanAuthorizeDialog(BelviVanOAuth oAuth)
        {
            // OAuth must be set before InitializeComponent, because the browser is built from it
            // there.
            this.OAuth = oAuth;
            this.InitializeComponent();

            // Handlers are attached once here and detached in OnFormClosed, before the browser is
            // disconnected.
            this.m_webBrowser.DocumentTitleChanged += this.OnDocumentTitleChanged;
            // Authorized closes with OK and NotAuthorized closes with Abort; ShowBelviVanUI treats
            // Abort as access denied.
            this.m_webBrowser.Authorized += this.OnAuthorized;
            this.m_webBrowser.NotAuthorized += this.OnNotAuthorized;
            this.m_webBrowser.ScriptErrorsSuppressed = true;
            this.m_webBrowser.IsWebBrowserContextMenuEnabled = false;

        }

        /// <summary>
        /// Raises the Load event
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Authorization starts only once the form has loaded and the browser is on it.
            this.m_webBrowser.Authorize();
            this.m_webBrowser.Authorize();
        }

        /// <summary>
        /// Handles the FormClosed event
        /// </summary>
        /// <param name="e">Form closed event arguments</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Detaching first keeps events raised during Disconnect from reaching a closing form.
            this.m_webBrowser.DocumentTitleChanged -= this.OnDocumentTitleChanged;
            this.m_webBrowser.Authorized -= this.OnAuthorized;
            this.m_webBrowser.NotAuthorized -= this.OnNotAuthorized;
            this.m_webBrowser.Disconnect();

            base.OnFormClosed(e);
        }

        /// <summary>
        /// Handles the DocumentTitleChanged event of the webbrowser.
        /// </summary>
        /// <param name="sender">Object that raised this event</param>
        /// <param name="e">Event arguments</param>
        protected void OnDocumentTitleChanged(object sender, EventArgs e)
        {
            // The dialog caption follows the title of the sign-in page currently displayed.
            this.Text = this.m_webBrowser.DocumentTitle;
        }

        /// <summary>
        /// Handles the authorized event
        /// </summary>
        /// <param name="sender">Object that raised this event</param>
        /// <param name="e">Event argurments</param>
        protected void OnAuthorized(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles the not authorized event
        /// </summary>
        /// <param name="sender">Object that raised this event</param>
        /// <param name="e">Event arguments</param>
        protected void OnNotAuthorized(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_webBrowser = new Sage.Zenvato.UI.OAuth.SageOAuthBrowser(this.OAuth);
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = ResourceManager.Instance.GetString("BelviVan.UI.AuthorizeDialog.Title");
            this.Size = new System.Drawing.Size(970, 670);

            // 
            // webBrowser
            // 
            this.Controls.Add(this.m_webBrowser);
            this.m_webBrowser.AllowWebBrowserDrop = false;
            this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
            this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_webBrowser.Name = "m_webBrowser";
            this.m_webBrowser.Size = new System.Drawing.Size(423, 170);
            this.m_webBrowser.TabIndex = 0;

            this.m_webBrowser.ScrollBarsEnabled = false;

        }
        #endregion
    }
}
