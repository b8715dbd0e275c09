/*
 * Takes batches raised by the data source's DataExtracted event and writes them as per-table CSV
 * files into the current task's working folder. It splits the export into a new task when the
 * running row count or attachment size reaches a limit. Each task has a saved SageNetworkStatus
 * record. When a task is closed by a split or by Dispose, its folder is zipped, hashed and
 * encrypted into a .dat file, and the status moves to WaitingForUpload; if the task wrote no rows,
 * the status is deleted instead. The constructor opens the first task, and Dispose must run to
 * package the last one.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using System.IO.Compression;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Extensions;
using Sage.Zenvato.BusinessLogic;
using SBD = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    internal class ConnectorFileAdapter : IDisposable
    {
        /// <summary>
        /// A split happens when current rows plus the incoming batch reach this value. The check
        /// runs before the batch is added, so the whole batch goes into the new task: with 19000
        /// rows held and a batch of 1500, 20500 &gt;= 19999 starts a new task, and the 1500 rows
        /// become its first rows.
        /// </summary>
        private const int MaximumRows = 19999;

        /// <summary>
        /// Upper bound in MB for the zip built by PackageCurrentTask; a larger zip throws instead
        /// of being encrypted.
        /// </summary>
        private const decimal PackageDatLimit = 1024m;

        internal static readonly byte[] m_master = Encoding.UTF8.GetBytes("MASTER_KEY_PLACEHOLDER");

        /// <summary>
        /// Recomputed on every read as the hash of the m_master bytes, and passed as the key to
        /// EncryptionHelper.EncryptFile.
        /// </summary>
        internal static string Key => HashHelper.ComputeHash(m_master);

        private bool disposedValue;

        private ConnectorDataSource m_dataSource;

        private CancellationToken m_cancellationToken;
        /// <summary>
        /// Per-task counters, reset to zero by StartNewTask and compared against the split limits
        /// in OnDataExtracted.
        /// </summary>
        private int m_currentRowCount;
        private decimal m_currentAttachmentMB;

        private PackageType m_packageType;

        private CollectionTaskInfo TaskInfo
        {
            get { return m_dataSource.TaskInfo; }
        }

        /// <summary>
        /// The working folder path with ".zip" appended, so the archive sits beside the folder
        /// rather than inside the directory being zipped.
        /// </summary>
        private string ZipFilePathName
        {
            get { return TaskInfo.WorkingFolder + ".zip"; }
        }

        private string DatFilePathName
        {
            // Named after the current task id, which is the status LocalKey;
            // TaskDataManager.DeleteSync removes the same "<LocalKey>.dat" path.
            get { return Path.Combine(Paths.DatFileFolder, TaskInfo.CurrentTaskId.ToString()) + ".dat"; }
        }

        /// <summary>
        /// Counts rows across every task this adapter has opened; unlike m_currentRowCount, it is
        /// never reset.
        /// </summary>
        public int LifetimeRowCount { get; set; }

        public ConnectorFileAdapter(ConnectorDataSource dataSource, PackageType packageType, CancellationToken cancellationToken)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            this.m_packageType = packageType;

            this.m_cancellationToken = cancellationToken;
            this.m_dataSource = dataSource;
            // The handler is attached before StartNewTask, and Dispose removes it before packaging
            // the final task.
            this.m_dataSource.DataExtracted += this.OnDataExtracted;

            StartNewTask();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // Unsubscribing first stops further batches from being appended while the last
                    // task is zipped and encrypted; disposedValue makes a second Dispose do
                    // nothing.
                    this.m_dataSource.DataExtracted -= this.OnDataExtracted;

                    PackageCurrentTask();

                    this.m_dataSource = null;
                }

                this.disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void OnDataExtracted(object sender, DataExtractedEventArgs e)
        {
            decimal tally = 0;

            // Only attachment data types add to the size tally; other types count toward the row
            // limit only.
            if (e.Data.DataType.IsAttachment())
            {
                foreach (ExtractedRecord row in e.Data.Rows)
                {
                    if (Guid.Empty != row.Key)       // There is no use reporting empty attachments in the file counter.  This will also bypass missing attachments on deletes.
                    {
                        tally += FileHelper.GetFileSizeMB(Path.Combine(this.TaskInfo.AttachmentFolder, row.Key.GetFileName()));
                    }
                }
            }

            decimal totalAttachmentMB = tally + m_currentAttachmentMB;
            int totalRowCount = this.m_currentRowCount + e.Data.Rows.Count;

            // Either limit alone triggers a split. For example, 0.5 MB of new attachments on top
            // of 499.8 MB held reaches a 500 MB setting even if the row count is low.
            if (totalAttachmentMB >= ConfigHelper.MaxTotalAttachmentSizeMB || totalRowCount >= MaximumRows)
            {
                SageNetworkLogFile.Instance.Info($"Dividing export: Attachment Size: {totalAttachmentMB} >= {ConfigHelper.MaxTotalAttachmentSizeMB} || RowCount: {totalRowCount} >= {MaximumRows} from {CompanyContext.Instance.CompanyDataPath}");

                StartNewTask();
            }

            // add to working file
            this.m_currentRowCount += e.Data.Rows.Count;
            this.LifetimeRowCount += e.Data.Rows.Count;
            this.m_currentAttachmentMB += tally;
            
            // Process files as CSV.
            string csvFile = Path.Combine(this.TaskInfo.WorkingFolder, e.Data.TableName + ".csv");
                  
            // The header is written only when the table's CSV does not yet exist in this working
            // folder, so each new task's CSV starts with its own header.
            if (!File.Exists(csvFile))
            {
                File.AppendAllLines(csvFile, new string[] {e.Data.HeaderRow});      // Write Header Row.
            }

            File.AppendAllLines(csvFile, e.Data.Rows.Select(p => p.CsvLine));       // Add Data.

            SageNetworkLogFile.Instance.Debug($"Extracted {e.Data.Rows.Count} rows of {e.Data.DataType}.");
        }

        private void StartNewTask()
        {
            // Any open task is packaged and cleared before a new one is created, so only one
            // working folder is active at a time.
            if (this.TaskInfo.CurrentTaskId.HasValue)
            {
                this.PackageCurrentTask();
            }

            // After cancellation, the previous task is still packaged, but no new status or folder
            // is created.
            if (this.m_cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // DELTA is chosen when any hash records exist; otherwise the task is a FULL sync.
            SageConnectorSDK.NetStandard20.Enums.SyncType syncType = SageNetworkHash.DoesAnyExist() == true ? SageConnectorSDK.NetStandard20.Enums.SyncType.DELTA : SageConnectorSDK.NetStandard20.Enums.SyncType.FULL;

            var stat = new SageNetworkStatus();
            stat.SetSyncType(syncType);
            stat.SetLocalState(LocalStates.CollectingData);
            stat.SetServerState(SageConnectorSDK.NetStandard20.Enums.SyncStatus.NOT_APPLICABLE);
            stat.SetPackageType(this.m_packageType);
            // Each task gets a fresh GUID-named folder under the system temp path.
            stat.BaseWorkingPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            stat.Save();

            // The saved status's LocalKey becomes the task id, and the working folder is
            // BaseWorkingPath/LocalKey.
            this.TaskInfo.StartNewTask(stat.LocalKey, Path.Combine(stat.BaseWorkingPath, stat.LocalKey.ToString()));
            SageNetworkLogFile.Instance.Debug("Working folder set to " + this.TaskInfo.WorkingFolder);

            // create working folder
            FileHelper.CreateDirectory(this.TaskInfo.WorkingFolder);

            this.m_currentRowCount = 0;
            this.m_currentAttachmentMB = 0;
        }

        /// <summary>
        /// Closes the current task. If it holds rows, the task is zipped, hashed and encrypted, and
        /// its status is saved as WaitingForUpload; if not, its status record is deleted. The
        /// finally block always removes temp files and clears TaskInfo, even when packaging throws,
        /// so a later StartNewTask does not package the same task again.
        /// </summary>
        private void PackageCurrentTask()
        {
            SageNetworkStatus stat = null;
            try
            {
                if (this.TaskInfo.CurrentTaskId.HasValue)
                {
                    stat = new SageNetworkStatus();
                    stat.Load(this.TaskInfo.CurrentTaskId.Value);

                    // The decision uses rows only, so a task that wrote no rows produces no
                    // package.
                    if (this.m_currentRowCount > 0)
                    {
                        ZipFile.CreateFromDirectory(this.TaskInfo.WorkingFolder, this.ZipFilePathName);

                        decimal zipFileSizeMB = FileHelper.GetFileSizeMB(this.ZipFilePathName);
                        if (zipFileSizeMB > PackageDatLimit)
                        {
                            // Throwing here skips the hash, the encryption and the
                            // WaitingForUpload save, so the status keeps the state it was loaded
                            // with.
                            throw new NetworkConnectorException($"{this.ZipFilePathName}, Size: {zipFileSizeMB}Mb Exceeds the limit of {PackageDatLimit}");
                        }

                        // The hash of the unencrypted zip is stored on the status and also passed
                        // to EncryptFile together with Key.
                        stat.ZipFileHash = HashHelper.ComputeFileHash(this.ZipFilePathName);

                        FileHelper.CreateDirectory(Paths.DatFileFolder);
                        EncryptionHelper.EncryptFile(this.ZipFilePathName, this.DatFilePathName, Key, stat.ZipFileHash);

                        stat.SetLocalState(LocalStates.WaitingForUpload);
                        stat.Save();
                        SageNetworkLogFile.Instance.Debug($"Package {this.TaskInfo.CurrentTaskId}.dat created.");
                    }
                    else
                    {
                        SageNetworkLogFile.Instance.Debug("No package created.  There was no data to extract.");
                        stat.Delete();
                    }
                }
            }
            finally
            {
                if (stat != null)
                {
                    stat.DeleteTempFiles();
                }
                this.TaskInfo.Clear();
            }
        }
    }
}
