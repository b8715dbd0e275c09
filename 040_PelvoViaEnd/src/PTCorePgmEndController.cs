using System;
using System.Windows.Forms;
using PelvoVia.End.Utility;
using PelvoVia.CommDl;

namespace PelvoVia.End
{
    /// <summary>
    /// Message loop context that shows the core closing page and ends the thread when it closes.
    /// </summary>
    class PTCorePgmEndController : ApplicationContext
    {
        #region Privates
        CoreApp _appInfo;
        string[] _commandLineArgs;
        PTCoreThankYou _thankYou;
        #endregion Privates

        #region Constructors
        public PTCorePgmEndController(CoreApp appInfo, string[] commandLine)
        {
            _appInfo = appInfo;
            _commandLineArgs = commandLine;
            // Run uses _appInfo, so the fields must be assigned before it is called.
            Run();
        }
        #endregion Executives

        #region Forms and Events

        #region Privates
        protected PTCoreThankYou ThankYouWindow
        {
            get
            {
                // Lazy creation also attaches events; inside the hook the field is already set, so
                // the getter does not run again.
                if (_thankYou == null)
                {
                    _thankYou = new PTCoreThankYou();
                    HookUpToThankYouFormEvents();
                }

                return _thankYou;
            }
        }
        #endregion Privates
        #endregion Forms and Events

        #region Helper Functions
        /// <summary>
        /// Protected run function run from the constructor... so our private members are intiialized.
        /// This is critical...
        /// </summary>
        protected void Run()
        {
            ShowThankYou();
        }

        /// <summary>
        /// Creates and shows thank you window based upon the classes properties (_appInfo).
        /// </summary>
        protected void ShowThankYou()
        {
            // --- Determine the file from installdir
            // Get html file pathname
            string pathName = _appInfo.HTMLPathname;

            // Now show window..

            // Pass properties/load file
            ThankYouWindow.PageToShowFilename = pathName;

            // .. launch window
            ThankYouWindow.Show();
        }

        protected void HookUpToThankYouFormEvents()
        {
            // ----- Subscribe to events
            ThankYouWindow.Closed += OnThankYouClosed;
            ThankYouWindow.UninstallRequest += _thankYou_UninstallRequest;
            ThankYouWindow.OpenWindowRequest += ThankYouWindow_OpenWindowRequest;
        }

        protected void DetachFromThankYouFormEvents()
        {
            // Nothing to detach when the form was never created.
            if (_thankYou != null)
            {
                // ----- Unsubscribe from events
                _thankYou.Closed -= OnThankYouClosed;
                _thankYou.UninstallRequest -= _thankYou_UninstallRequest;
                _thankYou.OpenWindowRequest -= ThankYouWindow_OpenWindowRequest;
            }
        }

        protected void ShowPervasiveHelp()
        {
            // Open the help window...
            HelpDialog dlg = new HelpDialog(Resource.Msg_PervasiveHelpHeader, Resource.Msg_PervasiveHelp);
            dlg.ShowDialog();
        }
        #endregion Helper Functions

        #region Event Handlers
        protected void _thankYou_UninstallRequest()
        {
            _appInfo.Uninstall();
        }

        protected int ThankYouWindow_OpenWindowRequest(string windowName, object info)
        {
            switch (windowName)
            {
                case "PervasiveHelp":
                    ShowPervasiveHelp();
                    break;
            }

            // The return value is not used by the form.
            return 0;
        }

        /// <summary>
        /// Occurs when the thankyou window is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnThankYouClosed(object sender, EventArgs e)
        {
            DetachFromThankYouFormEvents();
            // Closing the last window stops the thread
            ExitThread();
        }
        #endregion Event Handlers
    }
}
