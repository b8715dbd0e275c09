/*
 * Drives the update of standard reports from files staged in a report update folder. The static
 * UpdateStandardReports refreshes seed files and checks licensing unless told to skip it. It then
 * builds the flavor subclass through CreateInstance and, when the folder holds files, runs a
 * ReportUpdateThread inside a modal ProgressDialog that cannot be cancelled. The thread sets the
 * dialog's title, text and a maximum of 100, calls the subclass's RunAllUpdates, deletes the
 * update folder and raises OnClosed. Subclass calls to OnProgress reach the dialog through the
 * Progress event, which is wired only while the dialog is open.
 */
using System;
using System.IO;
using Sage.Zenvato.Common;
using System.Collections;
using Sage.Zenvato.UI;
using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.BI
{
    /// <summary>
    /// Subclasses supply the import instructions, the update run and the pre-update checks, while
    /// the base keeps the counters, the folder path and the events.
    /// </summary>
    public abstract class ReportUpdater
    {
        /// <summary>
        /// Exposed read-only through UpdateInstructions and the count properties below; being
        /// protected, only subclasses can set them.
        /// </summary>
        protected ArrayList m_allImportInstructions;
        protected int m_newReportCount;
        protected int m_updateReportCount;
	    protected int m_noUpdateRequired;

        /// <summary>
        /// Stays null until SetReportUpdateFolder runs, since the constructor does not set it;
        /// ReportUpdatePath, DoReportUpdatesExist and CleanupReportUpdateDirectory all read it.
        /// </summary>
        protected string m_reportUpdateFolder;

        public delegate void StatusEventHandler(string Value);
        public delegate void ProgressEventHandler(int Percentage);
        public delegate void StartedEventHandler();
        public delegate void CompleteEventHandler();

        /// <summary>
        /// Each raiser below checks its event for null first, so raising one with no subscribers
        /// does nothing.
        /// </summary>
        public event StatusEventHandler    Status;
        public event ProgressEventHandler  Progress;
        public event StartedEventHandler   Started;
        public event CompleteEventHandler  Complete;

        protected void OnStatus(string value)
        {
            if (Status != null)
                Status.Invoke(value);
        }

        protected void OnComplete()
        {
            if (Complete != null)
                Complete.Invoke();
        }

        /// <summary>
        /// Sends the share of 100 for one import, not a running total, using integer division: 3
        /// imports give 33, 150 give 0, and zero or a negative count gives 100.
        /// ReportUpdateThread.Progress treats it as a progress bar increment.
        /// </summary>
        protected void OnProgress(int totalImportsToDo)
        {
            if (Progress != null)
            {
                if (totalImportsToDo > 0)
                {
                    Progress.Invoke(100 / totalImportsToDo);
                }
                else
                {
                    Progress.Invoke(100);
                }
            }
        }

        protected void OnStarted()
        {
            if (Started != null)
                Started.Invoke();
        }
        
        #region [Constructors & Destructors]

        public ReportUpdater()
        {
        }

        ~ReportUpdater()
        {
            m_allImportInstructions = null;
        }

        #endregion

        protected abstract ArrayList GetImportInstructions();

        public abstract void RunAllUpdates();

        public abstract void RunPreUpdateAssertions();

        protected virtual void SetReportUpdateFolder()
        {
            // Virtual so a subclass can choose another folder under or outside
            // ZenvatoPaths.DataPath.
            m_reportUpdateFolder = System.IO.Path.Combine(ZenvatoPaths.DataPath, @"PBI\ReportUpdate");
        }

        public void CleanupReportUpdateDirectory()
        {
            try
            {
                // Deletes the folder and all its contents; any failure, such as a missing folder
                // or null path, is swallowed, so the caller gets no error.
                Directory.Delete(m_reportUpdateFolder, true);
            }
            catch
            {
            }
        }

        public ArrayList UpdateInstructions
        {
            get
            {
                return m_allImportInstructions;
            }
        }

        public int NewReportCount
        {
            get
            {
                return m_newReportCount;
            }
        }

        public int UpdateReportCount
        {
            get
            {
                return m_updateReportCount;
            }
        }

        public int NoUpdateReportCount
        {
            get
            {
                return m_noUpdateRequired;
            }
        }

        public string ReportUpdatePath
        {
            get
            {
                return m_reportUpdateFolder;
            }
        }

        public bool DoReportUpdatesExist
        {
            get
            {
                // True only when the folder exists and directly holds at least one file;
                // subfolders are not searched, a null path makes Directory.Exists return false,
                // and any I/O error yields false.
                bool returnValue = false;
                try
                {
                    if (Directory.Exists(this.ReportUpdatePath))
                    {
                        String[] files = Directory.GetFiles(this.ReportUpdatePath);
                        returnValue = (files.Length > 0);
                    }
                }
                catch
                {
                }

                return returnValue;
            }
        }

        #region Updating Reports Static Methods

        public static void UpdateStandardReports()
        {
            UpdateStandardReports(false);
        }
        /// <summary>
        /// Entry point to perform Advisor report update processing.
        /// </summary>
        public static void UpdateStandardReports(bool bypassValidations)
        {
            //update the versioned seed files first
            EvdaviaComponentInstaller.Instance.UpdateVersionedSeedFiles();
            
            //determine if we need to bypass registration
            bool registeredFlag = bypassValidations;
            // With validations bypassed the flag is already true; otherwise it stays false, and
            // nothing runs, unless the repository holds this product's key and the user is
            // registered or in an unexpired trial.
            if(bypassValidations == false && ValidateRepository() == true) 
            {
                RegistrationManager registrationManager = new RegistrationManager();

                registeredFlag = (registrationManager.IsRegistered ||
                    (registrationManager.IsTrialInitialized && !registrationManager.IsExpiredTrial));
            }

            if (registeredFlag == true)
            {
                ReportUpdater reportUpdater = ReportUpdater.CreateInstance();
                // Without staged files no dialog is shown.
                if (reportUpdater.DoReportUpdatesExist == true)
                {
                    ReportUpdateThread reportUpdateThread = new ReportUpdateThread(reportUpdater);
                    // Forwards each OnProgress call to the dialog's progress bar through the
                    // thread object.
                    reportUpdater.Progress += new ReportUpdater.ProgressEventHandler(reportUpdateThread.Progress);

                    ProgressDialog progressDialog = new ProgressDialog();
                    progressDialog.ThreadMethod = reportUpdateThread;
                    // CanThreadTerminate also returns false, so once started the update runs to
                    // the end.
                    progressDialog.AllowCancel = false;
                    try
                    {
                        progressDialog.ShowDialog(ApplicationSession.MainWindow);
                    }
                    finally
                    {
                        // A new delegate with the same target and method compares equal, so this
                        // detaches the handler added above even if the dialog throws.
                        if (reportUpdater != null)
                            reportUpdater.Progress -= new ReportUpdater.ProgressEventHandler(reportUpdateThread.Progress);
                    }
                }
            }
        }

        /// <summary>
        /// Validates PBI is licensed for the product in the repository.
        /// </summary>
        public static bool ValidateRepository()
        {
            bool valid = false;

            if (Directory.Exists(IntegratorHelper.CurrentRepositoryPath))
            {
                using (RegistrationFile regFile = new RegistrationFile(true))
                {
                    // Valid only when the registration file has an entry keyed by the current
                    // product ID; the file is disposed once checked.
                    valid = regFile.ContainsKey(FlavorManager.GetProductID());
                }
            }

            return valid;
        }
        #endregion

        /// <summary>
        /// Gets the ReportUpdater object by using the IntegratorHelper.  This allows flavors to subclass the ReportUpdater class
        /// </summary>
        public static ReportUpdater CreateInstance()
        {
            return IntegratorHelper.CreateSuperClass<ReportUpdater>();
        }
    }

    /// <summary>
    /// Adapts a ReportUpdater to IProgressBarThread so ProgressDialog can run it; several hooks are
    /// left empty.
    /// </summary>
    public class ReportUpdateThread : IProgressBarThread
    {
        #region Member Fields

        private ReportUpdater m_reportUpdater;

        #endregion

        #region Constructors

        public ReportUpdateThread(ReportUpdater reportUpdater)
        {
            this.m_reportUpdater = reportUpdater;
        }

        #endregion

        #region IProgressBarThread Delegates

        /// <summary>
        /// Handles event when a thread is aborted, either by ApplicationFramework, or by the thread itself
        /// E.G. If an unhandle exception occurs in the thread the thread will call this method to cleanup.
        /// </summary>
        public void ThreadAborted()
        {
        }

        public CanTerminate GetCanTerminateEvent()
        {
            return new CanTerminate(CanThreadTerminate);
        }

        public TerminateThread GetTerminateEvent()
        {
            return new TerminateThread(ThreadTerminate);
        }

        #endregion

        public void Progress(int percentage)
        {
            this.OnProgressBarIncrement(percentage);
        }

        #region Control Events

        public event Closed OnClosed;
        public event ProgressBarIncrement		OnProgressBarIncrement;
        public event ProgressUpdateText			OnUpdateText;
        public event ProgressUpdateTitle		OnUpdateTitle;
        public event ProgressMaxChange			OnMaxChange;

        #endregion

        #region Private Method Handlers

        private bool CanThreadTerminate()
        {
            return false;
        }

        private void ThreadTerminate()
        {
        }

        /// <summary>
        /// Handles event for cleanup work before thread is executed.
        /// </summary>
        public void PreThreadProcessing()
        {
        }

        /// <summary>
        /// Handles event for cleanup work after the thread has finished.
        /// </summary>
        public void PostThreadProcessing()
        {
        }

        #endregion

        public void ThreadRun(object data)
        {
            if (this.OnUpdateTitle != null)
                this.OnUpdateTitle("Updating Intelligence Reporting Reports");

            if (this.OnUpdateText != null)
                this.OnUpdateText("Updating Intelligence Reporting Reports");

            // A maximum of 100 matches OnProgress, whose increments are shares of 100.
            if (this.OnMaxChange != null)
                this.OnMaxChange(100);

            // Staged files are deleted only after the updates use them; if RunAllUpdates throws,
            // cleanup and OnClosed are skipped.
            this.m_reportUpdater.RunAllUpdates();
            this.m_reportUpdater.CleanupReportUpdateDirectory();

            if (this.OnClosed != null)
                this.OnClosed();
        }
    }
}
