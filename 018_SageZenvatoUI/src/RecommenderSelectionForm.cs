/*
 * Hosts a web page in a dialog so the user can pick a recommender ID. On Load it locks down the
 * browser control, exposes the form to page script through ObjectForScripting and navigates to a
 * tracked start URL. The page reports its choice by calling SetRecommenderID, and the caller reads
 * RecommenderID afterwards. The class is COM-visible because WinForms requires that of an
 * ObjectForScripting object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI
{
    [DialogAttribute(DialogID.RecommenderSelection)]
    [ComVisible(true)]
    public class RecommenderSelectionForm : Form
    {
        public RecommenderSelectionForm()
        {
            InitializeComponent();
        }

        #region Public Properties

        /// <summary>
        /// Null until page script calls SetRecommenderID.
        /// </summary>
        public string RecommenderID
        {
            get{ return m_recommenderID; }
        }

        #endregion

        #region Private Methods

        private void RecommenderSelectionForm_Load(object sender, EventArgs e)
        {
            // Do not allow drag & drop into the browser control
            m_webBrowserCtl.AllowWebBrowserDrop = false;

            //Disable the browser IDE right click menu
            m_webBrowserCtl.IsWebBrowserContextMenuEnabled = false;

            //Disable shortcut keys in browser control for things like CTRL+A or backspace
            m_webBrowserCtl.WebBrowserShortcutsEnabled = false;

            //Called from Javascript, set connection between Winform and HTML JS
            m_webBrowserCtl.ObjectForScripting = this;

            // The tracked URL is built from the selection-menu destination ID together with the
            // originating source and source that belong to it.
            string startURL = TrackedURLUtilities.CreateTrackedURL(new TrackedURLInfo(TrackedURLInfo.DestinationIDs.RecommenderSelectionMenu,
                                                                TrackedURLInfo.GetOriginatingSource(TrackedURLInfo.DestinationIDs.RecommenderSelectionMenu),
                                                                TrackedURLInfo.GetSource(TrackedURLInfo.DestinationIDs.RecommenderSelectionMenu)));

            //Navigate to main HTML starting page
            m_webBrowserCtl.Navigate(startURL);
        }

        // Handle the ALT + F4 key press
        private void m_webBrowserCtl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            //Close the window when ALT + F4 is pressed inside the browser control
            if ((e.Alt == true) && (e.KeyCode == Keys.F4))
            {
                // Alt+F4 is handled here so that pressing it while the browser control has focus
                // still closes the form.
                Close();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Public so the hosted page can call it through window.external.
        /// </summary>
        public void SetRecommenderID(string recommenderID)
        {
            m_recommenderID = recommenderID;
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_webBrowserCtl = new WebBrowser();
            this.SuspendLayout();
            // 
            // m_webBrowserCtl
            // 
            this.m_webBrowserCtl.Dock = DockStyle.Fill;
            this.m_webBrowserCtl.Location = new Point(0, 0);
            this.m_webBrowserCtl.MinimumSize = new Size(20, 20);
            this.m_webBrowserCtl.Name = "m_webBrowserCtl";
            this.m_webBrowserCtl.ScrollBarsEnabled = false;
            this.m_webBrowserCtl.Size = new Size(993, 626);
            this.m_webBrowserCtl.TabIndex = 0;
            this.m_webBrowserCtl.PreviewKeyDown += new PreviewKeyDownEventHandler(this.m_webBrowserCtl_PreviewKeyDown);
            // 
            // RecommenderSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(993, 626);
            this.Controls.Add(this.m_webBrowserCtl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecommenderSelectionForm";
            this.ShowIcon = false;
            this.Text = "Find a Sage 50 Recommender ID";
            this.Load += new EventHandler(this.RecommenderSelectionForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private members

        private string m_recommenderID;

        private System.ComponentModel.IContainer components;
        private WebBrowser m_webBrowserCtl;

        #endregion
    }
}
