/*
 * Downloads update packages over HTTP into a temporary folder per package, has a web service
 * verify and unpack each one, checks the unpacked file's certificate unless that file is itself a
 * zip, and copies it to its destination. DownloadFileList and DownloadFile both go through
 * DoDownloadFile. DoDownloadFile calls DownloadFileFromWebService, which calls DownloadTheFile for
 * the raw transfer. Progress and results reach callers through three list-level and three
 * file-level events. Instance state links the calls: ResetClientInfo sets the identifiers the web
 * service lookup uses, and ErrorExceptionDownloading, set by DownloadTheFile, makes
 * DownloadFileList stop attempting further items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using PSO = Sage.Zenvato.OnlineUpdate;
using PO = Sage.Zenvato.OnlineUpdate.Properties;
using Web = Sage.Zenvato.OnlineUpdate.Web;
using Sage.Zenvato.Common;
using Sage.Ssdp.Security.Client;

namespace Sage.Zenvato.OnlineUpdate.BusinessLogic
{
    /// <summary>
    /// One instance serves a series of downloads, so ErrorExceptionDownloading and
    /// IsValidCertificate carry over from one call to the next, and this class never clears the
    /// first of them.
    /// </summary>
    public class FileDownloader
    {
        /// <summary>
        /// Download a list of files from the server
        /// </summary>
        /// <param name="listToDownload"></param>
        /// <returns>true if downloading was successful</returns>
        public bool DownloadFileList(List<DownloadItem> listToDownload)
        {
            // Starts true and is ANDed with each counted file result, so one counted failure keeps
            // it false for the rest of the list.
            bool bSuccess = true;
            bool bAutoUpdateDisabled = false;
            bool bFileSuccessful = false;
            // Becomes true once any file is downloaded or already present, and decides whether
            // StopFileList is raised at the end.
            bool bUpdatesFound = false;
            
            OnStartFileList(listToDownload.Count);
            int nCurrent = 0;
            foreach (DownloadItem item in listToDownload)
            {
                string sOnlineUpdateVersion = string.Empty;
                // Picks the version string that matches the item's update type. Any other type
                // leaves it empty, and the web service lookup then runs with an empty version ID.
                switch (item.OnlineUpdateType)
                {
                    case UpdateProgramInfo.UpdateType.MainProgram:
                        sOnlineUpdateVersion = PSO.OnlineUpdateSettings.MainProgramAutoUpdateVersion;
                        break;
                    case UpdateProgramInfo.UpdateType.Tax:
                        sOnlineUpdateVersion = PSO.OnlineUpdateSettings.TaxAutoUpdateVersion;
                        break;
                    case UpdateProgramInfo.UpdateType.ProductAndServices:
                        sOnlineUpdateVersion = PSO.OnlineUpdateSettings.GetProductAndServicesAutoUpdateVersion(item.IsPNSDataUpdate);
                        break;
                }

                // Rebinds the client info for each item from the shared settings object, replacing
                // whatever the constructor set. InstallAndDownloadSettings.Instance must therefore
                // be assigned before this method runs.
                ResetClientInfo(InstallAndDownloadSettings.Instance.CustomerID, InstallAndDownloadSettings.Instance.SerialNumber, item.OnlineUpdateType, sOnlineUpdateVersion);
                // Reported before the item is attempted, and the pre-increment makes it 1-based:
                // the third of five items reports (5, 3).
                OnListProgress(listToDownload.Count, ++nCurrent);
                // An existing destination file counts as an update found without downloading, and
                // the item's DownloadSuccessfully is left untouched.
                if (!File.Exists(item.DestinationFile))
                {
                    // Once a transport error has been flagged, no further items are attempted, and
                    // each skipped item marks the whole list as failed.
                    if(!this.ErrorExceptionDownloading)
                    {
                        bFileSuccessful = DoDownloadFile(item.OnlineUpdateID, item.UrlToDownload, item.DestinationFile);
                        if (bFileSuccessful)
                        {
                            LoggingOnlineUpdate.LogOutput(string.Format(PO.Resources.LogUpdateFileSuccessfullyDownloaded, item.UrlToDownload, item.DestinationFile));
                            bUpdatesFound = bFileSuccessful;
                        }
                        else
                        {
                            LoggingOnlineUpdate.LogOutput(string.Format(PO.Resources.LogUpdateFileCannotBeDownloaded, item.UrlToDownload));
                        }

                        // A failed file lowers bSuccess only when the last certificate check
                        // passed and this attempt raised no transport flag, so a certificate
                        // rejection on its own leaves bSuccess unchanged.
                        if (this.IsValidCertificate && !ErrorExceptionDownloading)
                        {
                            bSuccess = bSuccess && bFileSuccessful;
                        }
                    }
                    else
                    {
                        bSuccess = false;
                    }
                    item.DownloadSuccessfully = bFileSuccessful;
                }
                else
                {
                    bUpdatesFound = true;
                }
            }
            // The return value reports only whether the transport flag is clear, not whether every
            // file arrived; per-item results are in DownloadSuccessfully.
            if(!ErrorExceptionDownloading)
            {
                if (bSuccess)
                {
                    // The last-checked time is recorded only when every counted download
                    // succeeded.
                    PSO.OnlineUpdateSettings.OURLastCheckedDate = System.DateTime.Now;
                }
                else
                {
                    bAutoUpdateDisabled = true;
                }
                if (bAutoUpdateDisabled)
                {
                    PSO.OnlineUpdateSettings.OUREnabled = true;
                }
                // StopFileList is raised only when something was found. With nothing found, or
                // after a transport error, this method raises no list stop event.
                if (bUpdatesFound)
                {
                    OnStopFileList(true);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Download a file from the specified url
        /// </summary>
        /// <param name="urlToDownload">Path to the file</param>
        /// <param name="destinationFile">Fully-qualified path to save the file</param>
        /// <returns></returns>
        public bool DownloadFile(string updateID, string urlToDownload, string destinationFile)
        {
            // Wraps a single DoDownloadFile in list events with a count of one. Unlike
            // DownloadFileList, it checks neither for an existing destination nor for the
            // transport flag, and it always raises StopFileList with the real result.
            OnStartFileList(1);
            OnListProgress(1, 1);

            bool bSuccess = DoDownloadFile(updateID, urlToDownload, destinationFile);

            OnStopFileList(bSuccess);
            return bSuccess;
        }

        /// <summary>
        /// Download the actual file from the given URL.
        /// Status will be sent through the stream and event handlers
        /// Basically passes off the fully path to <see cref="DownloadTheFile"/>
        /// </summary>
        /// <param name="updateID">Identifier of the update</param>
        /// <param name="urlToDownload">Path to the file to download</param>
        /// <param name="destinationFile">Fully-qualified path to where the file should be saved</param>
        /// <param name="outputDirectory">Directory for the unpacked files</param>
        /// <returns>Success or failure</returns>
        /// <seealso cref="OnStartFile"/>
        /// <seealso cref="OnFileProgress"/>
        /// <seealso cref="OnStopFile"/>
        protected bool DownloadFileFromWebService(string updateID, string urlToDownload, string destinationFile, string outputDirectory)
        {
            bool bIsSuccess = false;

            // The raw transfer comes first; if it fails, the web service is never contacted.
            if (DownloadTheFile(urlToDownload, destinationFile)) // Download the file
            {
                // Built from the client info last set by ResetClientInfo and disposed when the
                // block ends.
                using (Web.SageAutoUpdate sageAutoUpdate = new Web.SageAutoUpdate(this.CustomerID, this.SerialNumber))
                {
                    // Points the service at the folder holding the downloaded package, because
                    // VerifyAndUnpack receives only the file name. Unpacked output lands there
                    // too, and DoDownloadFile then lists that folder.
                    sageAutoUpdate.SageAutoUpdateWebService.DownloadDir = Path.GetDirectoryName(destinationFile);

                    // The lookup uses VersionID and UpdateType. A null result means false without
                    // any unpacking.
                    ISoftwareUpdate knownAvailableUpdate = sageAutoUpdate.FindUpdateByID(this.VersionID, this.UpdateType, updateID);
                    if( knownAvailableUpdate != null)
                    {
                        try
                        {
                            string results = sageAutoUpdate.SageAutoUpdateWebService.VerifyAndUnpack(knownAvailableUpdate, Path.GetFileName(destinationFile));
                            // Only a null or empty result counts as success. Any returned text is
                            // treated as failure and is not logged here.
                            if (string.IsNullOrEmpty(results))
                            {
                                bIsSuccess = true; // Success!
                            }
                        }
                        catch(Exception e)
                        {
                            // Exceptions from verifying or unpacking are logged and turned into a
                            // false result.
                            LoggingOnlineUpdate.LogOutput(e.Message);
                        }
                    }
                }
            }

            return bIsSuccess;
        }

        /// <summary>
        /// Function which writes the file to disk.
        /// This function handles the write process, and
        /// reports progress to the event handler.
        /// </summary>
        /// <param name="urlToDownload">Path to the file to download</param>
        /// <param name="destinationFile">Fully-qualified path to where the file should be saved</param>
        /// <returns>Success or failure</returns>
        /// <seealso cref="OnFileProgress"/>
        protected bool DownloadTheFile(string urlToDownload, string destinationFile)
        {
            // Created outside the try block, so an exception from a malformed URL reaches the
            // caller directly.
            HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(urlToDownload);
            request.KeepAlive = true;
            // The same setting serves as the connection timeout and the per-read timeout, both in
            // milliseconds for HttpWebRequest.
            request.Timeout = PSO.OnlineUpdateSettings.DownloadFileTimeOut;
            request.ReadWriteTimeout = PSO.OnlineUpdateSettings.DownloadFileTimeOut;
            bool bSuccess = false;

            try
            {
                // Delete the actual file first, because the new one might be smaller
                if (File.Exists(destinationFile))
                    File.Delete(destinationFile);
                // GetResponse throws WebException for connection failures, timeouts and HTTP error
                // statuses. WebException derives from InvalidOperationException, so these land in
                // that catch below.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    OnStartFile(urlToDownload, response.ContentLength);
                    // For a 250,000-byte response the step is 2,500, so progress fires after every
                    // third 1024-byte chunk (3,072 > 2,500). When ContentLength is -1 (length
                    // unknown) the step truncates to 0 and progress fires after every chunk.
                    int progressStep = (int)(response.ContentLength * 0.01); // 1% of total
                    int bytesSinceProgress = 0;
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        byte[] buffer = new byte[1024];
                        int readSize;
                        long downloadedSize = 0;
                        // Open "file" stream
                        using (Stream fs = File.OpenWrite(destinationFile))
                        {
                            // Reads up to 1024 bytes at a time; Read returns 0 only at the end of
                            // the stream.
                            while ((readSize = responseStream.Read(buffer, 0, 1024)) > 0)
                            {
                                fs.Write(buffer, 0, readSize);
                                downloadedSize += readSize;
                                bytesSinceProgress += readSize;
                                if (bytesSinceProgress > progressStep)
                                {
                                    OnFileProgress(response.ContentLength, downloadedSize);
                                    bytesSinceProgress = 0;
                                }
                            }
                        }
                        // Checks only that the file exists after the stream has closed; its size
                        // is not compared with ContentLength.
                        if (!File.Exists(destinationFile))
                        {
                            LoggingOnlineUpdate.LogOutput(string.Format(PO.Resources.LogFileWasNotFoundAfterDownloading, destinationFile));
                        }
                        else
                        {
                            bSuccess = true;
                        }
                    }
                }
            }
            catch (IOException exIO)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogIOException, "DownloadTheFile", exIO.Message));
                // Only IO errors caused by a socket failure are treated as a lost connection. Any
                // other IOException is rethrown after logging, and nothing between here and
                // DownloadFileList catches it.
                if (exIO.InnerException is System.Net.Sockets.SocketException)
                {
                    const string sMessage = "Sage.Zenvato.OnlineUpdate.Download.InternetConnectionLostOrTimeOut";
                    string errorMessage = Common.ResourceManager.Instance.GetString(sMessage);
                    OnStopFile(false, errorMessage, "Type Error Exception");
                    LoggingOnlineUpdate.LogOutput(errorMessage);
                    // This flag makes DownloadFileList skip every remaining item.
                    ErrorExceptionDownloading = true;
                }
                else
                {
                    LoggingOnlineUpdate.LogOutput(exIO.Message);
                    throw;
                }
            }
            catch (InvalidOperationException)
            {
                // Handles WebException from GetResponse as well, since it derives from
                // InvalidOperationException, so timeouts and unreachable servers end up here.
                const string sMessage = "Sage.Zenvato.OnlineUpdate.Download.InternetConnectionLostOrTimeOut";
                string errorMessage = Common.ResourceManager.Instance.GetString(sMessage);
                OnStopFile(false, errorMessage, "Type Error Exception");
                LoggingOnlineUpdate.LogOutput(PO.Resources.LogNetworkConnectionIsDisable);
                ErrorExceptionDownloading = true;
            } // if the network connection is down
            catch (ArgumentOutOfRangeException ae)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogArgumentOutOfRangeException, "DownloadTheFile", ae.Message));
                OnStopFile(false, ae.ToString(), "Type Error Exception");
                LoggingOnlineUpdate.LogOutput(ae.Message);
                // Like the other handled cases, this flags a transport error, which stops the rest
                // of a list download.
                ErrorExceptionDownloading = true;
            }
            catch (UnauthorizedAccessException exUnauthorizedAccess)
            {
                // Raised, for example, when the existing destination cannot be deleted or the new
                // file cannot be opened for writing.
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogUnauthorizedAccessException, "DownloadTheFile", exUnauthorizedAccess.Message));
                OnStopFile(false, exUnauthorizedAccess.ToString(), "Type Error Exception");
                ErrorExceptionDownloading = true;
            }

            // False on every handled exception path, true only when the file exists after writing.
            return bSuccess;
        }

        /// <summary>
        /// Function that will copy the file from the temporary location to the 
        /// destination location
        /// </summary>
        /// <param name="temporaryFile">File in the temporary location</param>
        /// <param name="destinationFile">File to copy to</param>
        /// <returns>Success or failure</returns>
        protected bool CopyTemporaryFile(string temporaryFile, string destinationFile)
        {
            // Returns false after logging any directory, access or IO error; DoDownloadFile then
            // moves on to its next candidate file.
            bool bSuccess = false;
            try
            {
                // Delete the actual file first, because the new one might be smaller
                if (File.Exists(destinationFile))
                {
                    // File.Copy without the overwrite flag throws IOException when the destination
                    // exists, so the old file has to go first.
                    File.Delete(destinationFile);
                    LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogDeleteFileDownloaded, destinationFile));
                }
                File.Copy(temporaryFile, destinationFile);
                bSuccess = true;
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogCopyFileFromTempLocationToDestinationLocation, temporaryFile, destinationFile));
            }
            catch (DirectoryNotFoundException exDirNotFoundException)
            {
                LoggingOnlineUpdate.LogOutput(string.Format("DirectoryNotFoundException - Error when temporary file is copied. Source File Name: {0}. Destination File Name: {1} - Exception message {2}", temporaryFile, destinationFile, exDirNotFoundException.Message));
            }
            catch (UnauthorizedAccessException exUnauthorizedAccess)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogUnauthorizedAccessException, "CopyTemporaryFile", exUnauthorizedAccess.Message));
            }
            catch (IOException exIO)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogIOException, "CopyTemporaryFile", exIO.Message));
            }

            return bSuccess;
        }

        /// <summary>
        ///  Function to delete the temporary directory
        /// </summary>
        /// <param name="temporaryDirectory">Temporary directory where the file to download was stored</param>
        protected void DeleteTemporaryDirectory(string temporaryDirectory)
        {
            // Failures are only logged. A leftover folder is reused by CreateDirectory the next
            // time a package with the same name is downloaded.
            try
            {
                if (Directory.Exists(temporaryDirectory))
                {
                    // A recursive delete removes the package and the unpacked files together with
                    // the folder.
                    Directory.Delete(temporaryDirectory, true);
                }
            }
            catch (DirectoryNotFoundException exDirNotFoundException)
            {
                LoggingOnlineUpdate.LogOutput(string.Format("DirectoryNotFoundException - Error when temporary directory is deleted. Directory Name: {0}. Exception message: {1}", temporaryDirectory, exDirNotFoundException.Message));
            }
            catch (UnauthorizedAccessException exUnauthorizedAccess)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogUnauthorizedAccessException, "DeleteTemporaryDirectory", exUnauthorizedAccess.Message));
            }
            catch (IOException exIO)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogIOException, "DeleteTemporaryDirectory", exIO.Message));
            }
        }

        /// <summary>
        /// Removes the downloaded package if it is present; missing files are skipped and errors
        /// are logged and swallowed.
        /// </summary>
        protected void DeleteTemporaryDownloadedFile(string temporaryDownloadedFile)
        {
            try
            {
                if (File.Exists(temporaryDownloadedFile))
                {
                    File.Delete(temporaryDownloadedFile);
                    LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogDeleteFileDownloaded, temporaryDownloadedFile));
                }
            }
            catch (DirectoryNotFoundException exDirNotFoundException)
            {
                LoggingOnlineUpdate.LogOutput(string.Format("DirectoryNotFoundException - Error when temporary file is deleted. File Name: {0}. Exception message: {1}", temporaryDownloadedFile, exDirNotFoundException.Message));
            }
            catch (UnauthorizedAccessException exUnauthorizedAccess)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogUnauthorizedAccessException, "DeleteTemporaryDownloadedFile", exUnauthorizedAccess.Message));
            }
            catch (IOException exIO)
            {
                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogIOException, "DeleteTemporaryDownloadedFile", exIO.Message));
            }
        }

        /// <summary>
        /// Downloads the update package into a temporary directory named after it,
        /// verifies and unpacks it, and copies the unpacked file to the destination.
        /// </summary>
        /// <param name="updateID">Identifier of the update</param>
        /// <param name="urlToDownload">Path to the file to download</param>
        /// <param name="destinationFile">Fully-qualified path to where the file should be saved</param>
        /// <returns></returns>
        protected bool DoDownloadFile(string updateID, string urlToDownload, string destinationFile)
        {
            // Determine the Unzipped file name.
            Uri u = new Uri(urlToDownload);
            // For a URL whose path is /updates/pkg.zip, LocalPath yields "pkg.zip". The folder
            // becomes the temp path plus "pkg" (GetTempPath ends with a separator), and the
            // package is saved as pkg.zip inside it.
            string strServerFileName = Path.GetFileName(u.LocalPath);

            // Get a temporary directory to download to and name it after the ZIP File.
            string temporaryDestination = string.Format("{0}{1}",
                Path.GetTempPath(), Path.GetFileNameWithoutExtension(strServerFileName));
            // Does nothing if the folder already exists. Files left from an earlier run stay there
            // and count toward the two-file check below.
            Directory.CreateDirectory(temporaryDestination);

            // For now let's put the Zip file here.
            string temporaryFile = Path.Combine(temporaryDestination, strServerFileName);

            bool bSuccess = false;
            // The temporary folder is passed both as the download location's parent and as the
            // output directory.
            if (DownloadFileFromWebService(updateID, urlToDownload, temporaryFile, temporaryDestination))
            {
                // The files should be unzipped by now.
                string[] files = Directory.GetFiles(temporaryDestination, "*");

                // Expects exactly the downloaded package plus one unpacked file. Any other count
                // is logged, returns false and leaves the temporary folder in place.
                if (files.Length == 2) // This is correct.
                {
                    foreach (string file in files)
                    {
                        // GetFiles returns paths prefixed with temporaryDestination, so the
                        // package's own path matches temporaryFile and is skipped.
                        if (file != temporaryFile)
                        {
                            // The upper-cased extension is searched with Contains, so ".zip" in
                            // any case matches. A zip file is copied without a certificate check,
                            // and IsValidCertificate keeps its previous value.
                            if (Path.GetExtension(file).ToUpper().Contains(".ZIP"))
                            {
                                if (!CopyTemporaryFile(file, destinationFile))
                                {
                                    // With only one candidate file, continuing ends the loop, and
                                    // bSuccess stays false.
                                    continue;
                                }
                                // The message type "Type Error None" tells StopFile subscribers
                                // that the file succeeded.
                                OnStopFile(true, string.Empty, "Type Error None");
                                bSuccess = true;
                                break;
                            }

                            // The file to copy is not a zip, so check if it has a Sage Certificate
                            this.IsValidCertificate = OnlineUpdateHelper.VerifyCertificate(file);
                            if (this.IsValidCertificate)
                            {
                                // Certificate is valid
                                // Check and copy the temporary file to destination file
                                if (!CopyTemporaryFile(file, destinationFile))
                                {
                                    continue;
                                }
                                OnStopFile(true, string.Empty, "Type Error None");
                                bSuccess = true;
                                break;
                            }
                            else
                            {
                                string message = Common.ResourceManager.Instance.GetString("Sage.Zenvato.OnlineUpdate.ProgressDownload.ErrorVerifyCerticate");
                                // IsValidCertificate is false here, so subscribers receive a
                                // failure with the certificate message.
                                OnStopFile(this.IsValidCertificate, message, "Type Error Certificate Invalid");
                                LoggingOnlineUpdate.LogOutput(String.Format(PO.Resources.LogErrorVerifyCerticate, urlToDownload));
                                // Exit the loop, because the certificate is not valid
                                break;
                            }
                        }
                    }

                    // Now delete the temporary files.
                    DeleteTemporaryDownloadedFile(temporaryFile);
                    DeleteTemporaryDirectory(temporaryDestination);
                }
                else
                {
                    LoggingOnlineUpdate.LogOutput(string.Format(PO.Resources.ZipHasMoreFiles, strServerFileName, files));
                }
            }

            return bSuccess;
        }

        #region Event Handling

        /// <summary>
        /// Event handlers / delegates
        /// </summary>
        public delegate void StartFileListHandler(object sender, StartFileListArgs fileListInformation);
        public delegate void ListProgressHandler(object sender, ListProgressArgs progressInformation);
        public delegate void StopFileListHandler(object sender, StopFileListArgs fileListInformation);

        /// <summary>
        /// File-level events come from DownloadTheFile (start, progress, transport failures) and
        /// from DoDownloadFile (success, certificate failure). List-level events come from
        /// DownloadFileList and DownloadFile.
        /// </summary>
        public delegate void StartFileHandler(object sender, StartFileArgs fileInforamtion);
        public delegate void FileProgressHandler(object sender, FileProgressArgs progressInformation);
        public delegate void StopFilehandler(object sender, StopFileArgs fileInformation);

        /// <summary>
        /// Event handlers for event when it added into constructor
        /// </summary>
        public event StartFileListHandler StartFileList;
        public event ListProgressHandler ListProgress;
        public event StopFileListHandler StopFileList;

        public event StartFileHandler StartFile;
        public event FileProgressHandler FileProgress;
        public event StopFilehandler StopFile;

        /// <summary>
        /// Event Arg handlers
        /// </summary>
        public class StartFileListArgs : System.EventArgs
        {
            public int NumberInList { get; set; }
        }
        public class ListProgressArgs : System.EventArgs
        {
            public int NumberInList { get; set; }
            public int Current { get; set; }
        }
        public class StopFileListArgs : System.EventArgs
        {
            public bool Success { get; set; }
        }

        public class StartFileArgs : System.EventArgs
        {
            public string Url { get; set; }
            /// <summary>
            /// The response ContentLength, which is -1 when the server sends no length.
            /// </summary>
            public long Size { get; set; }
        }
        public class FileProgressArgs : System.EventArgs
        {
            public long TotalSize { get; set; }
            public long Downloaded { get; set; }
        }
        public class StopFileArgs : System.EventArgs
        {
            public bool Success { get; set; }
            public string FailureMessage { get; set; }
            /// <summary>
            /// The values used in this class are "Type Error None", "Type Error Exception" and
            /// "Type Error Certificate Invalid". FailureMessage is empty on success and otherwise
            /// holds a resource string or exception text.
            /// </summary>
            public string MessageType { get; set; }
        }
        #endregion

        #region Event Result Methods
        /// <summary>
        /// Methods to call the event handlers
        /// </summary>
        /// <param name="number"></param>
        protected void OnStartFileList(int number)
        {
            // Each raiser builds its arguments and invokes the event only when it has subscribers;
            // with none, the call does nothing.
            if (this.StartFileList != null)
            {
                StartFileListArgs e = new StartFileListArgs();
                e.NumberInList = number;
                this.StartFileList(this, e);
            }
        }
        protected void OnListProgress(int number, int current)
        {
            if (ListProgress != null)
            {
                ListProgressArgs e = new ListProgressArgs();
                e.NumberInList = number;
                e.Current = current;
                this.ListProgress(this, e);
            }
        }
        protected void OnStopFileList(bool success)
        {
            if (this.StopFileList != null)
            {
                StopFileListArgs e = new StopFileListArgs();
                e.Success = success;
                this.StopFileList(this, e);
            }
        }

        protected void OnStartFile(string url, long size)
        {
            if (this.StartFile != null)
            {
                StartFileArgs e = new StartFileArgs();
                e.Url = url;
                e.Size = size;
                this.StartFile(this, e);
            }
        }
        protected void OnFileProgress(long totalSize, long downloaded)
        {
            if (this.FileProgress != null)
            {
                FileProgressArgs e = new FileProgressArgs();
                e.TotalSize = totalSize;
                e.Downloaded = downloaded;
                this.FileProgress(this, e);
            }
        }
        protected void OnStopFile(bool success, string message, string messageType)
        {
            if (this.StopFile != null)
            {
                StopFileArgs e = new StopFileArgs();
                e.Success = success;
                e.FailureMessage = message;
                e.MessageType = messageType;
                this.StopFile(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Read by DownloadFileFromWebService for the web service lookup, and replaced as a group
        /// by ResetClientInfo.
        /// </summary>
        private string CustomerID { get; set; }
        private string SerialNumber { get; set; }
        private string VersionID { get; set; }
        private PSO.BusinessLogic.UpdateProgramInfo.UpdateType UpdateType { get; set; }

        /// <summary>
        /// Set by DownloadTheFile's exception handlers and read by DownloadFileList to stop further
        /// attempts.
        /// </summary>
        private bool m_bErrorExceptionDownloading;        
		public bool ErrorExceptionDownloading
        {
            get { return m_bErrorExceptionDownloading; }
            set { m_bErrorExceptionDownloading = value; }
        }

        /// <summary>
        /// Written only by DoDownloadFile's certificate check on files that are not zips.
        /// </summary>
        public bool IsValidCertificate { get; set; }

        public FileDownloader(string customerID, string serialNumber, UpdateProgramInfo.UpdateType updateType, string versionID)
        {
            // Routes through ResetClientInfo, so the constructor and per-item rebinding set the
            // same four values.
            ResetClientInfo(customerID, serialNumber,updateType, versionID);
        }
        public void ResetClientInfo(string customerID, string serialNumber, UpdateProgramInfo.UpdateType updateType, string versionID)
        {
            CustomerID = customerID;
            SerialNumber = serialNumber;
            VersionID = versionID;
            UpdateType = updateType;
        }
    }
}
