/*
 * Application context that drives the Quantum flavor's end-of-program window for its whole
 * lifetime. The constructor stores the app info and immediately shows a QuantumThankYou form
 * loaded with the page from HTMLPathname. The form is created lazily on first access and hooked to
 * its events at that same moment. Uninstall requests go to QuantumApp.Uninstall, and a
 * "PervasiveHelp" request opens a modal help dialog. When the form closes, the handlers are
 * detached and ExitThread ends the message loop.
 */
using System;
using System.Windows.Forms;
using PelvoVia.End.Utility;
using PelvoVia.CommDl;

namespace PelvoVia.End
{
    class QuantumPgmEndController : ApplicationContext
    {
        #region Privates
        QuantumApp _appInfo;
        string[] _commandLineArgs;
        QuantumThankYou _thankYou;
        #endregion Privates

        #region Constructors
        public QuantumPgmEndController(QuantumApp appInfo, string[] commandLine)
        {
            _appInfo = appInfo;
            _commandLineArgs = commandLine;
            // Run must come after the fields are set, because ShowThankYou reads _appInfo.
            Run();
        }
        #endregion Executives

        #region Forms and Events

        #region Privates
        protected QuantumThankYou ThankYouWindow
        {
            get
            {
                // HookUpToThankYouFormEvents reads ThankYouWindow again; it does not recurse
                // because _thankYou is already assigned, so each event is subscribed once.
                if (_thankYou == null)
                {
                    _thankYou = new QuantumThankYou();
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
            ShowThankYou(_appInfo);
        }

        protected void ShowThankYou(QuantumApp appInfo)
        {
            // A missing page makes the PageToShowFilename setter throw FileNotFoundException,
            // which passes through here and out of the constructor, so no window is shown.
            try
            {
                // Get html file pathname
                String pathName = _appInfo.HTMLPathname;

                // Now show window..

                // Pass properties/load file
                ThankYouWindow.PageToShowFilename = pathName;

                // .. launch window
                ThankYouWindow.Show();
            }
            catch (SystemException ex)
            {
                throw ex;
            }
        }

        protected void HookUpToThankYouFormEvents()
        {
            // Subscribe to events
            ThankYouWindow.Closed += OnThankYouClosed;
            ThankYouWindow.UninstallRequest += _thankYou_UninstallRequest;
            ThankYouWindow.OpenWindowRequest += ThankYouWindow_OpenWindowRequest;
        }

        protected void DetachFromThankYouFormEvents()
        {
            if (_thankYou != null)
            {
                // Unsubscribe from events
                _thankYou.Closed -= OnThankYouClosed;
                _thankYou.UninstallRequest -= _thankYou_UninstallRequest;
                _thankYou.OpenWindowRequest -= ThankYouWindow_OpenWindowRequest;
            }
        }

        protected void ShowPervasiveHelp()
        {
            // Open the help window...
            HelpDialog dlg = new HelpDialog(Resource.Msg_PervasiveHelpHeader, Resource.Msg_PervasiveHelp);
            // ShowDialog blocks until the help dialog closes, so the request handler returns only
            // afterwards.
            dlg.ShowDialog();
        }
        #endregion Helper Functions

        #region Event Handlers
        protected void _thankYou_UninstallRequest()
        {
            // Reads the product code from the ini file and does nothing if it is empty.
            _appInfo.Uninstall();
        }

        protected int ThankYouWindow_OpenWindowRequest(string windowName, object info)
        {
            switch (windowName)
            {
                // Must match the string QuantumThankYou passes; other names are ignored, and 0 is
                // returned either way.
                case "PervasiveHelp":
                    ShowPervasiveHelp();
                    break;
            }

            return 0;
        }
                
        /// <summary>
        /// Occurs when the thankyou window is closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnThankYouClosed(object sender, EventArgs e)
        {
            // Detaching first drops the closed form's references to this controller before the
            // loop ends.
            DetachFromThankYouFormEvents();
            // Closing the last window stops the thread
            ExitThread();
        }
        #endregion Event Handlers
    }
}
