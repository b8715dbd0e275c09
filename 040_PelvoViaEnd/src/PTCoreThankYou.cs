/*
 * Core flavor's thank-you form, which shows a local HTML page and turns its script callbacks into
 * requests to its owner. The controller sets PageToShowFilename and then shows the form. OnLoad
 * locks down the browser and subscribes to its LinkClicked event. An UNINSTALL callback raises
 * UninstallRequest and closes the form, PERVASIVEHELP raises OpenWindowRequest with
 * "PervasiveHelp", and any other id is ignored. Closing by either path raises Closed, which the
 * controller uses to end the message loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvoVia.End.FormControls;
using System.IO;
using PelvoVia.CommDl;

namespace PelvoVia.End
{
    internal partial class PTCoreThankYou : Form
    {
        #region Events
        public delegate void RequestHandler();
        public event RequestHandler UninstallRequest;
        public delegate int OpenWindowHandler(string windowName, object info);
        public event OpenWindowHandler OpenWindowRequest;
        #endregion Events

        #region Helper Functions
        protected void DoUninstallRequest()
        {
            if (UninstallRequest != null)
            {
                UninstallRequest();
            }
        }

        protected void DoOpenWindowRequest(string windowName, object info)
        {
            if (this.OpenWindowRequest != null)
            {
                this.OpenWindowRequest(windowName, info);
            }
        }
        #endregion

        #region Constructors/Dispose
        public PTCoreThankYou()
        {            
            InitializeComponent();
            // The icon is loaded only when the form is not in design mode.
            if (this.DesignMode == false)
            {
                Icon = GraphicUtility.GetCommonAppIcon();
            }
        }

        /// <summary>
        /// Properties to set before showing window
        /// </summary>
        public string PageToShowFilename
        {
            set
            {
                // A missing page throws FileNotFoundException instead of leaving an empty browser,
                // and the path must be absolute for new Uri to accept it.
                if (File.Exists(value) == false)
                {
                    throw new FileNotFoundException("Page not found.", value);
                }

                _webBrowser.Url = new Uri(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Constructors/Dispose

        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            Text = Resource.App_WindowTitle;
            
            _webBrowser.SetAsDefaultControl();
            _webBrowser.LinkClicked += _webBrowser_LinkClicked;
            // The browser fills the whole client area, so the button is raised to stay visible
            // over it.
            _okbtn.BringToFront();

            _okbtn.Click += this._okbtn_Click;

            // then rest..
            base.OnLoad(e);
        }

        private void _okbtn_Click(object sender, EventArgs e)
        {
            // Signal we are done..
            this.DialogResult = DialogResult.OK;
            Close();
        }

        void _webBrowser_LinkClicked(string notificationId, string param)
        {
            switch (notificationId)
            {
                case "UNINSTALL":
                    // The wait cursor covers the synchronous uninstall handler, which in the
                    // controller starts the uninstaller through ShellExecuteEx.
                    Cursor = Cursors.WaitCursor;
                    DoUninstallRequest();
                    Cursor = Cursors.Default;

                    // Signal we are done..
                    DialogResult = DialogResult.OK;
                    Close();
                    return;

                case "PERVASIVEHELP":
                    // Open the help window..
                    DoOpenWindowRequest("PervasiveHelp", string.Empty);
                    break;
            }
        }
        #endregion
    }
}
