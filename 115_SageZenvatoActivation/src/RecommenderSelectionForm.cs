/*
 * Shows a dialog whose embedded web browser loads a tracked partner-search page and exposes the
 * form to that page's script. The page can then call SetRecommenderID to store a value, which the
 * read-only RecommenderID property returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.Activation
{
    [Dialog(DialogID.RecommenderSelection)]
    [ComVisible(true)]
    public partial class RecommenderSelectionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Stays null until the page's script calls SetRecommenderID.
        /// </summary>
        string m_recommenderID = null;

        public RecommenderSelectionForm()
        {
            InitializeComponent();
        }

        private void RecommenderSelectionForm_Load(object sender, EventArgs e)
        {
            m_webBrowserCtl.AllowWebBrowserDrop = false;
            m_webBrowserCtl.IsWebBrowserContextMenuEnabled = false;
            m_webBrowserCtl.WebBrowserShortcutsEnabled = false;

            // Page script reaches this form's public members through window.external, which needs
            // the class to be marked ComVisible(true).
            m_webBrowserCtl.ObjectForScripting = this;

            var trackInfo = new TrackedURLInfo(TrackedURLInfo.DestinationIDs.SBABrandPartnerSearching, TrackedURLInfo.GetOriginatingSource(TrackedURLInfo.DestinationIDs.SBABrandPartnerSearching), TrackedURLInfo.GetSource(TrackedURLInfo.DestinationIDs.SBABrandPartnerSearching));
            string url = TrackedURLUtilities.CreateTrackedURL(trackInfo);
 
            m_webBrowserCtl.Navigate(url);
        }

        /// <summary>
        /// Alt+F4 pressed while the browser control has focus closes the form here.
        /// </summary>
        private void m_webBrowserCtl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.F4)
                Close();
        }

        /// <summary>
        /// Public so page script can call it; each call overwrites the previous value.
        /// </summary>
        public void SetRecommenderID(string recommenderID)
        {
            this.m_recommenderID = recommenderID;
        }

        public string RecommenderID
        {
            get { return m_recommenderID; }            
        }
    }
}
