/*
 * Adapts a FileDownloader to the progress-dialog event interfaces, turning its file-list and
 * per-file callbacks into title, file-name, "x of y", size, percent and remaining-time events. The
 * thread host calls PreThreadProcessing first, which creates the downloader and wires its events.
 * ThreadRun then downloads m_FileList on the worker thread, and PostThreadProcessing unwires the
 * events. m_CurrentFile, m_TotalFiles and m_DownloadSec are set by the start and list-progress
 * handlers and read by the progress math. The certificate-error flag lets a per-file failure stop
 * the generic connection-lost message. ThreadTerminate removes the partly downloaded temp file
 * when the user cancels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sage.Zenvato.BusinessLogic.ApplicationLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;
using Sage.Zenvato.OnlineUpdate.BusinessLogic;

namespace Sage.Zenvato.OnlineUpdate.UI
{
    /// <summary>
    /// This class offers a wrapper around the information download mechanism
    /// used by the Online Update.
    /// </summary>
    public class AdapterDownload : IProgressBarThreadOnlineUpdate, IProgressBarThread
    {
        #region Public Events

        public event ProgressBarIncrement OnProgressBarIncrement;   

        public event ProgressMaxChange OnMaxChange;

        /// <summary>
        /// Raised through Fire_CompleteDownload, and only when the whole file list reports success.
        /// </summary>
        public event Closed OnClosed;

        /// <summary>
        /// Receives the text, whether it is informational, and whether the dialog should close
        /// after showing it.
        /// </summary>
        public event ViewMessage OnViewMessage;

        /// <summary>
        /// Receives the bare file name of the file that has just started, taken from its URL.
        /// </summary>
        public event ProgressUpdateText OnUpdateText;

        /// <summary>
        /// Receives a title of the form "N% - caption", where N is the overall percent.
        /// </summary>
        public event ProgressUpdateTitle OnUpdateTitle;

        /// <summary>
        /// Receives text of the form "current of total", for example "2 of 5".
        /// </summary>
        public event OverallDownloadProgressUpdateNumberFile OnOverallDownloadProgressUpdateNumberFile;

        /// <summary>
        /// Receives the overall percent, from 0 to 100.
        /// </summary>
        public event OverallDownloadProgressBarIncrementValue OnOverallDownloadProgressBarIncrementValue;

        /// <summary>
        /// Event launched when the progress bar of the current file being downloaded must increment its value.
        /// </summary>
        public event CurrentFileDownloadProgressBarIncrementValue OnCurrentFileDownloadProgressBarIncrementValue;

        /// <summary>
        /// Event launched when the current file being downloaded must update its progress to the end user.
        /// </summary>
        public event CurrentFileDownloadProgressUpdateSizeFile OnCurrentFileDownloadProgressUpdateSizeFile;

        /// <summary>
        /// Event launched when the remainder time must be updated to the end user.
        /// </summary>
        public event CurrentFileDownloadProgressUpdateRemainder OnCurrentFileDownloadProgressUpdateRemainder;

        #endregion

        #region  AdapterDownload constructor and variable definition

        /// <summary>
        /// Constructor.
        /// </summary>
        public AdapterDownload(List<DownloadItem> fileList)
        {
            // The list is kept as passed in, so ThreadTerminate can later index into it with the
            // 1-based m_CurrentFile.
            m_FileList = fileList;

            // Creates the shared settings singleton from the current customer ID and serial
            // number, but only when none exists yet.
            if (InstallAndDownloadSettings.Instance == null)
                InstallAndDownloadSettings.Instance = new InstallAndDownloadSettings(
                    SerialNumberManager.Instance.CustomerID,
                    SerialNumberManager.Instance.CurrentSerialNumber
                );
        }

        #endregion

        #region IOnlineUpdate Implementation

        #region Events Suscription

        /// <summary>
        /// SuscribeEvents.
        /// </summary>
        public void SuscribeEvents()
        {
            // fileDownloader is created in PreThreadProcessing, so this must not be called before
            // it or the field is still null.
            fileDownloader.StartFile += new FileDownloader.StartFileHandler(fileDownloader_StartFile);
            fileDownloader.StartFileList += new FileDownloader.StartFileListHandler(fileDownloader_StartFileList);
            fileDownloader.ListProgress += new FileDownloader.ListProgressHandler(fileDownloader_ListProgress);
            fileDownloader.FileProgress += new FileDownloader.FileProgressHandler(fileDownloader_FileProgress);
            fileDownloader.StopFile += new FileDownloader.StopFilehandler(fileDownloader_StopFile);
            fileDownloader.StopFileList += new FileDownloader.StopFileListHandler(fileDownloader_StopFileList);
        }

        /// <summary>
        /// Unsuscribes the events.
        /// </summary>
        public void UnSuscribeEvents()
        {
            // Unhooks the same handlers that SuscribeEvents attached, so the downloader no longer
            // calls back into this adapter.
            fileDownloader.StartFile       -= new FileDownloader.StartFileHandler(fileDownloader_StartFile);
            fileDownloader.StartFileList   -= new FileDownloader.StartFileListHandler(fileDownloader_StartFileList);
            fileDownloader.ListProgress    -= new FileDownloader.ListProgressHandler(fileDownloader_ListProgress);
            fileDownloader.FileProgress    -= new FileDownloader.FileProgressHandler(fileDownloader_FileProgress);
            fileDownloader.StopFile        -= new FileDownloader.StopFilehandler(fileDownloader_StopFile);
            fileDownloader.StopFileList    -= new FileDownloader.StopFileListHandler(fileDownloader_StopFileList);
        }

        #region Download FilesEvents

        private void fileDownloader_StopFileList(object sender, FileDownloader.StopFileListArgs fileListInformation)
        {
            // On failure, the generic lost-connection message is shown only if no certificate
            // error was already reported for this list. This avoids a second error on top of the
            // certificate message.
            if (!fileListInformation.Success)
            {
                if (!m_DownloadedCertificateError)
                {
                    String failureMessage = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.Download.InternetConnectionLostOrTimeOut");
                    Fire_ViewMessage(failureMessage, false, true); //true -> show the error message and close the dialog
                }
            }
            else
            {
                Fire_CompleteDownload();
            }
        }

        private void fileDownloader_StopFile(object sender, FileDownloader.StopFileArgs fileInformation)
        {
            if (!fileInformation.Success)
            {
                // Only these two message types are handled here; any other failure type is passed
                // over silently.
                if (fileInformation.MessageType == "Type Error Certificate Invalid")
                {
                    // The certificate message closes the dialog only when it is the last file. On
                    // earlier files it is shown and the download continues.
                    if (m_CurrentFile == m_TotalFiles)
                    {
                        Fire_ViewMessage(fileInformation.FailureMessage, false, true); //true -> only displayed if it is the last file downloaded
                    }
                    else
                    {
                        Fire_ViewMessage(fileInformation.FailureMessage, false, false);
                    }
                    // Setting this flag stops fileDownloader_StopFileList from adding the
                    // lost-connection message when the list ends unsuccessfully.
                    m_DownloadedCertificateError = true;
                }
                else if (fileInformation.MessageType == "Type Error Exception")
                {
                    Fire_ViewMessage(fileInformation.FailureMessage, false, true); //true -> show the error message and close the dialog
                }
            }
        }

        private void fileDownloader_FileProgress(object sender, FileDownloader.FileProgressArgs progressInformation)
        {
            // Byte counts are turned into whole KB before the progress math, so a 1536-byte
            // download reports as 1 KB.
            DownloadProgress((int)progressInformation.Downloaded / 1024, (int)progressInformation.TotalSize / 1024);
        }

        private void fileDownloader_ListProgress(object sender, FileDownloader.ListProgressArgs progressInformation)
        {
            // This stores the 1-based position of the file being downloaded. DownloadProgress,
            // FileProgress and ThreadTerminate all use it.
            m_CurrentFile = progressInformation.Current;
        }

        private void fileDownloader_StartFileList(object sender, FileDownloader.StartFileListArgs fileListInformation)
        {
            // Resets the title to 0% at the start of a new list.
            String strTitle = string.Format("0% - {0}", ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"));

            Fire_OverallDownloadProgressUpdateTitle(strTitle);
            m_TotalFiles = fileListInformation.NumberInList;
            // Clears the certificate-error flag left by any earlier list.
            m_DownloadedCertificateError = false;
        }

        private void fileDownloader_StartFile(object sender, FileDownloader.StartFileArgs fileInforamtion)
        {
            // The file name comes from the URL's local path. For a URL ending in
            // "/files/setup.exe" it would be "setup.exe".
            Uri uriFileDownload = new Uri(fileInforamtion.Url);
            String strNameFile = Path.GetFileName(uriFileDownload.LocalPath);
            Fire_OverallDownloadProgressSetNameFile(strNameFile);
            FileProgress(m_CurrentFile , m_TotalFiles);
            // Marks when this file started. DownloadProgress uses it to extrapolate the remaining
            // time.
            m_DownloadSec = DateTime.Now;
        }

        #endregion

        #region OnlineUpdate Events Launchers

        private void Fire_OverallDownloadProgressUpdateTitle(String title)
        {
            //Launch updating the title of the progress bar.
            if (OnUpdateTitle != null)
                OnUpdateTitle(title);
        }
        /// <summary>
        /// Triggers the event to update the number of files to update in the
        /// overall download progress dialog.
        /// </summary>
        /// <param name="numberFile"></param>
        private void Fire_OverallDownloadProgressSetNumberFile(String numberFile)
        {
            if (OnOverallDownloadProgressUpdateNumberFile != null)
                OnOverallDownloadProgressUpdateNumberFile(numberFile);
        }

        /// <summary>
        /// Triggers the event to update the name file to update in the
        /// overall download progress dialog.
        /// </summary>
        /// <param name="nameFile"></param>
        private void Fire_OverallDownloadProgressSetNameFile(String nameFile)
        {
            //Launch changing of the name file.
            if (OnUpdateText != null)
                OnUpdateText(nameFile);
        }

        private void Fire_OverallDownloadProgressBarPerformValue(int value)
        {
            if (OnOverallDownloadProgressBarIncrementValue != null)
                OnOverallDownloadProgressBarIncrementValue(value);
        }

        private void Fire_CurrentFileDownloadProgressBarPerformValue(int value)
        {
            if (OnCurrentFileDownloadProgressBarIncrementValue != null)
                OnCurrentFileDownloadProgressBarIncrementValue(value);
        }

        /// <summary>
        /// Triggers the file size progress event.
        /// </summary>
        /// <param name="strSizeFile"></param>
        private void Fire_CurrentFileDownloadProgressUpdateSizeFile(String strSizeFile)
        {
            if (OnCurrentFileDownloadProgressUpdateSizeFile != null)
                OnCurrentFileDownloadProgressUpdateSizeFile(strSizeFile);
        }
               
        private void Fire_CurrentFileDownloadProgressUpdateRemainder(String strRemainder )
        {
            if (OnCurrentFileDownloadProgressUpdateRemainder != null)
                OnCurrentFileDownloadProgressUpdateRemainder(strRemainder);
        }

        private void Fire_ViewMessage(String message, Boolean informationalMessage, Boolean closeDialog)
        {
            //Raise the error event so we can display it.
            if (OnViewMessage != null)
                OnViewMessage(message, informationalMessage, closeDialog);
        }

        private void Fire_CompleteDownload()
        {
            if (OnClosed != null)
                OnClosed();
        }
        #endregion

        #region Methods update progress

        /// <summary>
        /// Function that updates the downolad progress.
        /// </summary>
        /// <param name="CurrentKB">Size downloaded, in KB.</param>
        /// <param name="TotalKB">Total size to download, in KB.</param>
        private void DownloadProgress(long CurrentKB, long TotalKB)
        {
            int iPercentCompleted = 0;
            // The per-file text always goes out, even when the total is still unknown, for example
            // "0 KB/0 KB".
            String strMessage = string.Format("{0} KB/{1} KB", CurrentKB, TotalKB);
            Fire_CurrentFileDownloadProgressUpdateSizeFile(strMessage); 
                                  
            // When TotalKB is 0 the per-file percent stays 0, which avoids a division by zero.
            if (TotalKB > 0)
                iPercentCompleted = (int)(100 * CurrentKB) / (int)TotalKB;
                    
            Fire_CurrentFileDownloadProgressBarPerformValue(iPercentCompleted);

            if (m_TotalFiles > 0 && TotalKB > 0)
            {
                // The overall percent assumes every file is the size of the current one. For
                // example, file 2 of 4 with 100 of 200 KB gives 100*(1*200+100)/(4*200) = 37.
                iPercentCompleted = (int)(100 * ((m_CurrentFile - 1) * TotalKB + CurrentKB)) / (int)(m_TotalFiles * TotalKB);
                String strTitle = string.Format("{0}% - {1}", iPercentCompleted, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"));

                Fire_OverallDownloadProgressUpdateTitle(strTitle);
                Fire_OverallDownloadProgressBarPerformValue(iPercentCompleted);
            }

            TimeSpan timeDownloadAtMomment = DateTime.Now - m_DownloadSec;
            long iSizeToDownlaod = TotalKB - CurrentKB;

            //I check before performing the mathematical operations that the file size is greater than "0".
            //Otherwise I complete the message with "<1".
            String strRemainder = "";
            if (CurrentKB > 0)
            {
                // The remaining time scales elapsed ticks by KB left over KB done. For example,
                // 100 KB done in 60 s with 300 KB left gives 180 s, shown as "3 min".
                TimeSpan sngTime = new TimeSpan(iSizeToDownlaod * timeDownloadAtMomment.Ticks / CurrentKB);

                // Anything under one whole minute, including the case with nothing downloaded yet,
                // is shown as "<1 min".
                if ((int)sngTime.TotalMinutes > 0)
                {
                    strRemainder = ((int)sngTime.TotalMinutes).ToString() + " min";
                }
                else
                {
                    strRemainder = "<1 min";
                }
            }
            else
            {
                strRemainder = "<1 min";
            }

            Fire_CurrentFileDownloadProgressUpdateRemainder(strRemainder);
        }

        private void FileProgress(int CurrentFile, int TotalFiles)
        {
            String strMessage = string.Format("{0} of {1}", CurrentFile, TotalFiles);
            Fire_OverallDownloadProgressSetNumberFile(strMessage); 
      
            // Report progress
            int iPercentCompleted = 0;
            // This reports only the files already finished. File 3 of 4 gives 100*2/4 = 50%, and a
            // zero total leaves it at 0.
            if (TotalFiles > 0)
                iPercentCompleted = MAX_PROGRESS * (CurrentFile - 1) / TotalFiles;

            String strTitle = string.Format("{0}% - {1}", iPercentCompleted, ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.GenericCaption"));

            Fire_OverallDownloadProgressUpdateTitle(strTitle);
            Fire_OverallDownloadProgressBarPerformValue(iPercentCompleted);

            // Stores the counts that DownloadProgress uses for the overall percent.
            m_CurrentFile = CurrentFile;
            m_TotalFiles = TotalFiles;
        }
        #endregion

        #endregion
        #endregion

        #region Constants
        const int MAX_PROGRESS = 100;
        #endregion

        #region Member Variables

        /// <summary>
        /// List download with the corresponding information of the files to download
        /// </summary>
        List<DownloadItem> m_FileList;

        /// <summary>
        /// Class that will take care of downloading all the files.
        /// </summary>
        FileDownloader fileDownloader;

        /// <summary>
        /// Number of files to download.
        /// </summary>
        int m_TotalFiles;

        /// <summary>
        /// Current file to download in the dwonload.
        /// </summary>
        int m_CurrentFile;

        /// <summary>
        /// Current time when performing the download.
        /// </summary>
        DateTime m_DownloadSec;

        /// <summary>
        /// Set when a file fails its certificate check, and cleared at the start of each list.
        /// </summary>
        Boolean m_DownloadedCertificateError;
        #endregion

        #region IProgressBarThread Members

        public void PreThreadProcessing()
        {
            // The downloader is built fresh for every run, and its events are wired before
            // ThreadRun uses it.
            fileDownloader = new FileDownloader(String.Empty, String.Empty, UpdateProgramInfo.UpdateType.MainProgram, String.Empty);
            SuscribeEvents();
        }

        public void PostThreadProcessing()
        {
            UnSuscribeEvents();
        }

        public void ThreadRun(object data)
        {
            try
            {                
                // This flag is what ActiveOnlineUpdateCheck reads to refuse a second download. It
                // is cleared on both the normal path and the exception path.
                OnlineUpdateCore.Instance.IsDownloadActive = true;
                fileDownloader.DownloadFileList(m_FileList);
                OnlineUpdateCore.Instance.IsDownloadActive = false;
            }
            catch (Exception ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogSystemException, "ThreadRun", ex.Message));
                OnlineUpdateCore.Instance.IsDownloadActive = false;

                String failureMessage = ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ErrorNetworking");
                LoggingOnlineUpdate.LogOutput(string.Format("Displayed error message {0} in function {1}", failureMessage, "ThreadRun"));
                // Any exception from the download shows the networking error and closes the
                // dialog.
                Fire_ViewMessage(failureMessage, false, true); //true -> show the error message and close the dialog
            }
        }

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

        #region Methods to Manage the cancellation of a File when downloading.

        /// <summary>
        /// Method needed by the mechanism of cancelling a thread and indicates 
        /// when a thread cant be terminated 
        /// </summary>
        /// <returns>true if the thread can be terminated</returns>
        bool CanThreadTerminate()
        {
            // Cancellation is always allowed.
            return true;
        }

        /// <summary>
        /// function needed to cancell a thread (in the mechanism cancelling a thread
        /// </summary>
        void ThreadTerminate()
        {
            try
            {
                // Nothing is deleted before the first file starts. After that, the temp file for
                // the current list entry is removed if it exists.
                if (m_CurrentFile > 0)
                {
                    String strNameFile = Path.GetFileName(m_FileList[m_CurrentFile - 1].UrlToDownload);
                    // The path is built by appending the file name to the temp folder path, which
                    // includes a trailing separator.
                    String strCompletePath = Path.GetTempPath() + strNameFile;

                    if (File.Exists(strCompletePath))
                        File.Delete(strCompletePath);
                }
            }
            catch (ArgumentNullException ex)
            {
                // Each file-system failure is only logged, so cancellation never throws out of
                // here.
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogArgumentNullException, "ThreadTerminate", ex.Message));
            }
            catch (ArgumentException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogArgumentException, "ThreadTerminate", ex.Message));
            }
            catch (DirectoryNotFoundException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogDirectoryNotFoundException, "ThreadTerminate", ex.Message));
            }
            catch (PathTooLongException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogPathTooLongException, "ThreadTerminate", ex.Message));
            }
            catch (IOException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogIOException, "ThreadTerminate", ex.Message));
            }
            catch (NotSupportedException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogNotSupportedException, "ThreadTerminate", ex.Message));
            }
            catch (UnauthorizedAccessException ex)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(Properties.Resources.LogUnauthorizedAccessException, "ThreadTerminate", ex.Message));
            }

        }
        #endregion
    }
}
