/*
 * Decides, each time a company is opened, whether the open goes ahead and whether the company runs
 * as active (full access) or inactive (read-only), using the limit counts kept by
 * CompanyTieringService. MeteredCompanyWorkflow first runs a yearly migration check under a global
 * lock, then asks the service to prepare metering and branches on the result into over-limit
 * notices, a status selection dialog or a one-shot auto-correct that re-runs the whole workflow.
 * The service's IsCompanyOpenReadOnly flag is the shared state: the dialogs set it, and the
 * status-change handler, status text and message override read it. The class is a singleton whose
 * construction subscribes its handlers to three static events, and a static method shows a
 * first-run notice gated by a marker file.
 */
#region Using directives

using System;
using System.IO;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Framework.EFT;
using Sage.Zenvato.CompanyTiering.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Dashboard.UserControls;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

#endregion

namespace Sage.Zenvato.CompanyTiering.UI
{
    public class CompanyTieringController
    {
        #region Members

        /// <summary>
        /// Relative path under the user's roaming application data folder; only the file's
        /// existence is checked, as the marker that the one-time tiering notice has been shown.
        /// </summary>
        private const string _USER_APPDATA_COMPANY_TIERING_FILENAME = @"Sage\Zenvato\CompanyTieringData.txt";
        private const string _STR_HTML_MESSAGE_TIERING = "CompanyLimits.htm";
        /// <summary>
        /// The single instance. The static constructor creates it, so the null check in Init never
        /// builds a second one and each event handler is subscribed once.
        /// </summary>
        private static CompanyTieringController s_instance;

        #endregion Members

        #region Construction

        /// <summary>
        /// Private so only Init can construct it. The subscriptions here take effect as soon as the
        /// type is first used, which includes a call to the static
        /// ShowCompanyTieringOneTimeMessageUI.
        /// </summary>
        private CompanyTieringController()
        {
            //hook up events
            OverrideZenvatoMsgBoxEvent.OverrideMessage += OverrideReadOnlyMsg;
            LicensingInformationModule.ChangeCompanyStatusLinkClicked += ChangeCompanyStatusWorkflow;
            CompanyTieringDetails.DisplayCompanyTiering += PopulateDisplayCompanyTiering;
        }

        private static void Init()
        {
            if (s_instance == null)
            {
                s_instance = new CompanyTieringController();
            }
        }

        static CompanyTieringController()
        {
            Init();
        }

        public static CompanyTieringController Instance
        {
            get
            {
                Init();
                return s_instance;
            }
        }

        /// <summary>
        /// Full path to the HTML page shown by the first-run notice, resolved against the program
        /// folder.
        /// </summary>
        public string CompanyTieringMessageHtmlPath => System.IO.Path.Combine(ZenvatoPaths.ProgramPath, _STR_HTML_MESSAGE_TIERING);

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Returns whether the company open should proceed. With tiering disabled it returns true
        /// and changes nothing. If migration reports the default status, continueOpening stays
        /// true, so the company still opens, but it is forced read-only and the failure is logged.
        /// </summary>
        public bool MeteredCompanyWorkflow(Guid companyGuid, string companyPath, string companyName)
        {
            var continueOpening = true;

            if ( CompanyTieringService.Instance.CompanyTieringEnabled )
            {
                // Check if migration needed from last year
                MigrationStatus migrationResult;
                continueOpening = CheckMigration(out migrationResult);

                if ( migrationResult == default(MigrationStatus) )
                {
                    CompanyTieringService.Instance.IsCompanyOpenReadOnly = true;
                    ((LogFile)ZenvatoLogFile.Instance).Error(LogFile.LogCategory.CompanyTiering, "Migration error during company open.");
                }
                else if ( continueOpening )
                {
                    // Runs under a wait cursor. The result picks one of the branches below; any
                    // result not listed opens the company without a prompt.
                    var prepResult = UIHelper.CallWithWaitCursor(() => CompanyTieringService.Instance.PrepCompanyMeteredState(companyGuid, companyPath, companyName, false));
                    switch ( prepResult )
                    {
                        case PrepMeteringResult.UnknownError:
                            // AutoCorrectOverLimit re-enters this method once and its result
                            // replaces continueOpening, so a failed correction cancels the open.
                            continueOpening = AutoCorrectOverLimit(companyGuid, companyPath, companyName);
                            break;
                        case PrepMeteringResult.HitLimit:
                            // continueOpening is left true, so the company still opens after the
                            // warning.
                            ShowOverLimitMessage();
                            break;
                        case PrepMeteringResult.PromptRequired:
                            // False when the user cancels the dialog or the save fails. The
                            // near-limit notice is shown only when the company ended up active.
                            continueOpening = ShowCompanyStatusSelection();
                            if ( continueOpening && !CompanyTieringService.Instance.IsCompanyOpenReadOnly )
                            {
                                ShowNearLimitMessage();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            return continueOpening;
        }

        /// <summary>
        /// Handler for the dashboard link that changes the company's status. It acts only while the
        /// company is open read-only, because the only supported change is from inactive to active.
        /// At or over the limit it just shows the over-limit notice. Otherwise, after confirmation
        /// and a fresh limit check, it saves full access and reopens the company so the new access
        /// level takes effect.
        /// </summary>
        public void ChangeCompanyStatusWorkflow(object sender, EventArgs e)
        {
            if ( CompanyTieringService.Instance.CompanyTieringEnabled )
            {
                if ( CompanyTieringService.Instance.IsCompanyOpenReadOnly )
                {
                    // check limits..if hit then notify user
                    if ( CompanyTieringService.Instance.IsAtCompanyLimit || CompanyTieringService.Instance.IsOverCompanyLimit )
                    {
                        ShowOverLimitMessage();
                    }
                    else
                    {
                        var dlgRes = ShowChangeStatusConfirmation();

                        if ( System.Windows.Forms.DialogResult.Yes == dlgRes )
                        {
                            if ( RecheckWithinLimits() )
                            {
                                try
                                {
                                    CompanyTieringService.Instance.SaveCurrentCompany(AccessLevel.Full);
                                    ApplicationSession.FlashWindow();
                                    ApplicationSession.CloseAndReopenCompany(0, 0);
                                }
                                catch ( ConcurrencyException cEx )
                                {
                                    // Only concurrency failures are caught here; any other
                                    // exception from the save or reopen passes to the event's
                                    // caller.
                                    ShowGenericSaveException(cEx);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // ignore, can only change from inactive to active
                }
            }
        }

        public string GetCurrentActiveCompanyDescription()
        {
            var availCount = CompanyTieringService.Instance.AvailableCompanies;
            // AvailableCompanies goes negative when more companies are active than allowed, so it
            // is clamped for display: 12 active with -2 available shows as 12 and 0.
            if ( availCount < 0 )
            {
                availCount = 0;
            }
            var desc = string.Format(ResourceManager.Instance.GetString("CompanyTiering.ActiveCompanyDescription"), CompanyTieringService.Instance.CurrentCompanyCount, availCount);
            return desc;
        }

        public string GetCurrentCompanyStatusDescription()
        {
            if ( !CompanyTieringService.Instance.IsCompanyOpenReadOnly )
                return ResourceManager.Instance.GetString("CompanyTiering.CompanyStatus.Active");
            return ResourceManager.Instance.GetString("CompanyTiering.CompanyStatus.Inactive");
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Shows the active/inactive choice and records it. Returns false on cancel or when the
        /// save throws. It returns true when active was chosen but the recheck failed; that company
        /// is forced read-only and RecheckWithinLimits has already shown the over-limit notice.
        /// </summary>
        private bool ShowCompanyStatusSelection()
        {
            var success = true;
            using ( var form = new SelectCompanyStatusDialog() )
            {
                if ( form.ShowDialog(ApplicationSession.MainWindow) == DialogResult.OK )
                {
                    try
                    {
                        if ( form.IsActiveSelected )
                        {
                            if ( !RecheckWithinLimits() )
                            {
                                CompanyTieringService.Instance.IsCompanyOpenReadOnly = true;
                            }
                            else
                            {
                                // Saving comes before the flag change, so if the save throws,
                                // IsCompanyOpenReadOnly keeps its earlier value.
                                CompanyTieringService.Instance.SaveCurrentCompany(AccessLevel.Full);
                                CompanyTieringService.Instance.IsCompanyOpenReadOnly = false;
                            }
                        }
                        else
                        {
                            CompanyTieringService.Instance.SaveCurrentCompany(AccessLevel.Read);
                            CompanyTieringService.Instance.IsCompanyOpenReadOnly = true;
                        }
                    }
                    catch ( ConcurrencyException cEx )
                    {
                        ShowGenericSaveException(cEx);
                        success = false;
                    }
                    catch ( DuplicateValueException dEx )
                    {
                        ShowGenericSaveException(dEx);
                        success = false;
                    }
                }
                else
                {
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Returns whether the open may continue and passes the migration status back through
        /// status. A Good or default status needs no work and returns true without taking the lock.
        /// </summary>
        private bool CheckMigration(out MigrationStatus status)
        {
            var toContinue = true;

            // Check if migration needed from last year
            status = UIHelper.CallWithWaitCursor(() => CompanyTieringService.Instance.CheckMigration(false));
            if ( (status != default(MigrationStatus)) && (status != MigrationStatus.Good) )
            {
                // This is the first time the IG is running with Tiering results. Need to ask the user
                // if they they want to migrate this year renewal and correct service levels, or
                // if they want to purge the collection and reset all clients to BASIC
                //
                // As mentioned in Issue #930, these events need to be serialized to maintain consistency of the collection
                // prevent multiple machines from processing migration at the same time by using a lock table

                GlobalLock lockTable = new GlobalLock(GlobalLock.Area.CompanyTiering);
                // Start returns false when the lock cannot be taken, in which case the user is
                // told and the open is cancelled.
                if ( lockTable.Start() )
                {
                    try
                    {
                        if ( status == MigrationStatus.WithinLimit )
                        {
                            // Clients are within limit, ask user what to do
                            toContinue = ShowCompanyMigrationSelection();
                            if ( toContinue )
                            {
                                CompanyTieringService.Instance.SaveCurrentPlan();
                            }
                        }
                        else if ( status == MigrationStatus.OverLimit )
                        {
                            // An over-limit renewal gets no choice: the collection is purged. A
                            // failed purge turns the status into Error, but toContinue stays true.
                            ShowRenewalOverLimitMessage();

                            if ( CompanyTieringService.Instance.Purge() )
                            {
                                CompanyTieringService.Instance.SaveCurrentPlan();
                            }
                            else
                            {
                                status = MigrationStatus.Error;
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when a dialog or save throws, so the lock is always released
                        // after a successful Start.
                        lockTable.End();
                    }
                }
                else
                {
                    toContinue = false;
                    var msg = ResourceManager.Instance.GetString("CompanyTiering.RenewalLock");
                    ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, msg, MessageBoxIcon.Exclamation, MessageBoxExButtons.OK);
                }
            }

            return toContinue;
        }

        /// <summary>
        /// Returns false only when the dialog is cancelled. The purge result is not checked here,
        /// unlike the over-limit path.
        /// </summary>
        private bool ShowCompanyMigrationSelection()
        {
            var success = true;
            using ( var form = new SelectCompanyMigrationDialog() )
            {
                if ( form.ShowDialog(ApplicationSession.MainWindow) == DialogResult.OK )
                {
                    if ( form.IsPurgeSelected )
                    {
                        CompanyTieringService.Instance.Purge();
                    }
                }
                else
                {
                    success = false;
                }
            }

            return success;
        }

        private void ShowRenewalOverLimitMessage()
        {
            // A negative available count is the number of companies over the limit: -3 gives 3 and
            // the plural text, while -1 selects the singular resource.
            var overLimitCount = -(CompanyTieringService.Instance.AvailableCompanies);
            var msg = ResourceManager.Instance.GetString("CompanyTiering.RenewalOverLimit");
            if ( 1 == overLimitCount )
            {
                msg = ResourceManager.Instance.GetString("CompanyTiering.RenewalOverLimitSing");
            }
            var desc = string.Format(msg, overLimitCount);
            ZenvatoMessageBox.Show(null, 0, desc, MessageBoxIcon.Information, MessageBoxExButtons.OK);
        }

        /// <summary>
        /// Shown only when the service reports the near-limit state. The text combines the
        /// active-count description with the sales contact number read from ContactIni.
        /// </summary>
        private void ShowNearLimitMessage()
        {
            if ( CompanyTieringService.Instance.IsNearCompanyLimit )
            {
                var salesRepNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoSales);
                var desc = string.Format(ResourceManager.Instance.GetString("CompanyTiering.NearLimit.Message"), GetCurrentActiveCompanyDescription(), salesRepNumber);
                ZenvatoMessageBox.Show(null, 0, desc, MessageBoxIcon.Information, MessageBoxExButtons.OK);
            }
        }

        private void ShowOverLimitMessage()
        {
            var salesRepNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoSales);
            var message = string.Format(ResourceManager.Instance.GetString("CompanyTiering.OverLimit.Message"), salesRepNumber);
            ZenvatoMessageBox.Show(null, 0, message, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
        }

        private DialogResult ShowChangeStatusConfirmation()
        {
            var message = ResourceManager.Instance.GetString("CompanyTiering.ChangeStatusConfirmation");
            return ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, message, MessageBoxIcon.Information, MessageBoxExButtons.YesNo);
        }

        /// <summary>
        /// Logs the full exception text before showing a generic warning, so the details reach the
        /// log but not the user.
        /// </summary>
        private void ShowGenericSaveException(System.Exception ex)
        {
            ((LogFile)ZenvatoLogFile.Instance).Error(LogFile.LogCategory.CompanyTiering, "Error saving company:\n" + ex.ToString());

            var message = ResourceManager.Instance.GetString("CompanyTiering.GenericSaveException");
            ZenvatoMessageBox.Show(ApplicationSession.MainWindow, 0, message, MessageBoxIcon.Warning, MessageBoxExButtons.OK);
        }

        /// <summary>
        /// Within the cached limits it returns true without asking the service. At or over them it
        /// asks the service to recheck the current company, and anything other than Full access
        /// shows the over-limit notice and returns false.
        /// </summary>
        private bool RecheckWithinLimits()
        {
            var within = true;
            if ( CompanyTieringService.Instance.IsAtCompanyLimit || CompanyTieringService.Instance.IsOverCompanyLimit )
            {
                AccessLevel recheckResult = CompanyTieringService.Instance.RecheckCurrentCompanyStatus();
                if ( AccessLevel.Full != recheckResult )
                {
                    ShowOverLimitMessage();
                    within = false;
                }
            }

            return within;
        }

        /// <summary>
        /// Fills the dashboard's tiering details from the service on request. Null event args are
        /// ignored.
        /// </summary>
        private void PopulateDisplayCompanyTiering(object sender, DisplayCompanyTieringEventArgs e)
        {
            if ( e != null )
            {
                e.CompanyTieringAccessible = CompanyTieringService.Instance.CompanyTieringAccessible;
                e.CompanyTieringEnabled = CompanyTieringService.Instance.CompanyTieringEnabled;
                e.CompanyTieringLimit = CompanyTieringService.Instance.CompanyTieringLimit;
                e.AvailableCompanies = CompanyTieringService.Instance.AvailableCompanies;
                e.CurrentActiveCompanyDescription = GetCurrentActiveCompanyDescription();
                e.CurrentCompanyStatusDescription = GetCurrentCompanyStatusDescription();
            }
        }

        // NOTE: This is a workaround for DEPC-17208 where if next year plan data did not copy correctly,
        // then we used to put the company into ReadOnly mode because this year metering results say they hit the limit.
        // This method copies over the next year data and then re-checks the status and opens the company from scratch
        private bool AutoCorrectOverLimit(Guid companyGuid, string companyPath, string companyName)
        {
            // ProcessingAutoCorrect blocks re-entry. If the re-run workflow hits UnknownError
            // again, this call returns false at once, so a second failure cancels the open instead
            // of looping.
            var toContinue = false;
            if ( !ProcessingAutoCorrect )
            {
                ProcessingAutoCorrect = true;

                var saveCursor = System.Windows.Forms.Cursor.Current;
                try
                {

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    var success = CompanyTieringService.Instance.FixUnexpectedOverLimit();
                    if ( success )
                    {
                        toContinue = MeteredCompanyWorkflow(companyGuid, companyPath, companyName);
                    }

                }
                finally
                {
                    ProcessingAutoCorrect = false;
                    // Restores whatever cursor was active before, even if the fix or the re-run
                    // throws.
                    System.Windows.Forms.Cursor.Current = saveCursor;
                }
            }

            return toContinue;
        }

        /// <summary>
        /// Static, and true only while an auto-correct is running.
        /// </summary>
        private static bool ProcessingAutoCorrect { get; set; }

        #endregion Private Methods
        #region Event Handlers

        public void OverrideReadOnlyMsg(object sender, OverrideZenvatoMsgBoxEventArgs e)
        {
            // The flag goes through a local because a property cannot be passed by ref.
            var showHelp = e.ShowHelp;
            e.Message = OverrideReadOnlyMsg(e.Message, ref showHelp);
            e.ShowHelp = showHelp;
        }

        /// <summary>
        /// Swaps the standard read-only message for the tiering one while a tiering company is open
        /// read-only, and turns off help for it. Any other message is returned unchanged.
        /// </summary>
        public string OverrideReadOnlyMsg(string currentMsg, ref bool showHelp)
        {
            var rvMsg = currentMsg;

            if ( CompanyTieringService.Instance.CompanyTieringEnabled )
            {
                if ( CompanyTieringService.Instance.IsCompanyOpenReadOnly )
                {
                    // A leading pipe is dropped only for the comparison below; an unmatched
                    // message is returned with the pipe still on it.
                    if ( currentMsg.StartsWith("|") )
                    {
                        // clear out range when help for reuse
                        currentMsg = currentMsg.Substring(1);
                    }

                    var readOnlyMsg = ResourceManager.Instance.GetString("17780");
                    // Case-insensitive match against the resource text stored under that key.
                    if ( String.Equals(currentMsg, readOnlyMsg, StringComparison.InvariantCultureIgnoreCase) )
                    {
                        var salesRepNumber = ContactIni.ReadValue(ContactIni.ContactIniKeyEnum.ContactInfoSales);
                        rvMsg = string.Format(ResourceManager.Instance.GetString("CompanyTiering.ReadOnlyMessage"), salesRepNumber);
                        showHelp = false;
                    }
                }
            }

            return rvMsg;
        }

#endregion Event Handlers
        #region User Interface Modules

        /// <summary>
        /// Shows the tiering notice once per user profile. The marker file is written before the
        /// form is shown, so a failure while showing still counts as shown. Every exception is
        /// swallowed; if the marker's folder does not exist, File.WriteAllText throws and the
        /// notice is skipped.
        /// </summary>
        public static void ShowCompanyTieringOneTimeMessageUI()
        {
            try
            {
                if (CompanyTieringService.Instance.CompanyTieringEnabled)
                {
                    var filename = _USER_APPDATA_COMPANY_TIERING_FILENAME;
                    filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), filename);
                    if (!File.Exists(filename))
                    {
                        Console.WriteLine("file does not exists");
                        // The text only records when the notice fired; later checks look at
                        // whether the file exists, not what it contains.
                        var text = string.Format("Initial Company Tiering Message Trigger Time: {0}", DateTime.Now.ToLongDateString());
                        File.WriteAllText(filename, text);
                        using (var form = new StartupInfoMessagePanel(Instance.CompanyTieringMessageHtmlPath))
                        {
                            form.ShowDialog(ApplicationSession.MainWindow);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

#endregion User Interface Modules
    }
}
