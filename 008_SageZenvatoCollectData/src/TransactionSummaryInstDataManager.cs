using System;
using System.IO;

using Sage.Zenvato.BusinessLogic;
using Data = Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.CollectData.Common;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// Singleton that collects monthly transaction totals by type, keeps them in a local data file
    /// and uploads them; it rebuilds when the file's recorded creation time no longer matches.
    /// </summary>
    public class TransactionSummaryInstDataManager : CollectDataManager
    {
        private static TransactionSummaryInstDataManager m_transactionSummaryInstDataManager = null;
        private SystemPreference m_transactionSummaryDataBinaryFileCreationTimePref = null;
        private const int TRANSACTION_REVISION_NUMBER_AFTER_FIRST_SAVE_AND_POST = 2;
        /// <summary>
        /// The machine name is part of the key, so each computer keeps its own record of when its
        /// data file was made.
        /// </summary>
        private static readonly string TransactionSummaryDataFileCreationTimeKey =
               "FCDtTrsSm" + Environment.MachineName;
        private static readonly string TransactionSummaryDataUploadTimeKey =
               "UPDtTrsSm";
        private bool m_uploadProcessFullyComplete;
        private Object thisLock = new Object();

        protected TransactionSummaryInstDataManager()
        {
            this.RebuildRequired = false;
        }

        /// <summary>
        /// Created lazily without a lock; callers are expected to reach it from one thread.
        /// </summary>
        public static TransactionSummaryInstDataManager TransactionSummaryDataManagerInstance
        {
            get
            {
                if (m_transactionSummaryInstDataManager == null)
                {
                    m_transactionSummaryInstDataManager = new TransactionSummaryInstDataManager();
                }
                return m_transactionSummaryInstDataManager;
            }
        }

        protected override string OldDataFileName
        {
            get { return "S50A006.DAT"; }
        }

        protected override string DataFileName
        {
            get { return "S50A006N.DAT"; }
        }

        protected SystemPreference TransactionSummaryDataFileCreationTimePref
        {
            get
            {
                if (m_transactionSummaryDataBinaryFileCreationTimePref == null)
                {
                    m_transactionSummaryDataBinaryFileCreationTimePref =
                            new SystemPreference(TransactionSummaryDataFileCreationTimeKey, SystemPreferenceCategoryType.None);
                    if (SystemPreference.DoesSystemPreferenceExist(TransactionSummaryDataFileCreationTimeKey))
                    {
                        m_transactionSummaryDataBinaryFileCreationTimePref.Load(TransactionSummaryDataFileCreationTimeKey);
                    }
                }

                return m_transactionSummaryDataBinaryFileCreationTimePref;
            }
        }

        /// <summary>
        /// Setting this saves the preference at once; null means no creation time has been recorded
        /// yet.
        /// </summary>
        public Nullable<DateTime> TransactionSummaryDataFileCreationDate
        {
            get { return this.TransactionSummaryDataFileCreationTimePref.DateTime; }
            set
            {
                this.TransactionSummaryDataFileCreationTimePref.DateTime = value;
                this.TransactionSummaryDataFileCreationTimePref.Save();
            }
        }

        /// <summary>
        /// Ends any running session before dropping the instance, so the next company gets a new
        /// manager with fresh state.
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            if (m_transactionSummaryInstDataManager != null && m_transactionSummaryInstDataManager.IsCollecting)
            {
                m_transactionSummaryInstDataManager.EndCollectDataSession();
            }

            m_transactionSummaryInstDataManager = null;
        }

        /// <summary>
        /// Queues one month's total for a transaction type in memory; errors are logged and
        /// swallowed so the caller's posting is never interrupted.
        /// </summary>
        public void AddTransacData(int transactionMonth, int transactionYear, string transactionType, decimal transactionTotalAmount,int transactionTotalCount)
        {
            try
            {
                TransactionSummaryDataModel dataModel = new TransactionSummaryDataModel(InstanceData);
                dataModel.TransactionMonth = transactionMonth;
                dataModel.TransactionYear = transactionYear;
                dataModel.TransactionType = transactionType;
                dataModel.TransactionTotalAmount = transactionTotalAmount;
                dataModel.TransactionTotalCount = transactionTotalCount;
  
                AddDataToManager(dataModel);
            }
            catch (Exception ex)
            {
                Common.LogHelper.LogError(
                    String.Format("CollectDataError {0}.AddTransacData:{1}\n{2}", GetType().Name, ex.Message, ex.StackTrace));
            }
        }

        public Boolean RebuildRequired { get; set; }

        /// <summary>
        /// Compares creation times as formatted strings, so differences below one second are
        /// ignored; with no recorded time nothing changes. Once set, RebuildRequired stays true
        /// until a full upload succeeds.
        /// </summary>
        public Boolean CheckRebuild()
        {
            if (this.TransactionSummaryDataFileCreationDate != null)
            {
                if (this.TransactionSummaryDataFileCreationDate.Value.ToString().CompareTo(File.GetCreationTime(this.DataFilePathAndName).ToString()) != 0)
                {
                    this.RebuildRequired = true;
                }
            }
            return this.RebuildRequired;
        }


        protected override bool CanCollectData()
        {
            if (!base.CanCollectData())
            {
                return false;
            }

            if (InstanceData.IsSampleCompany)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Merges pending totals with what the file holds, sorts by creation date and rewrites the
        /// whole file.
        /// </summary>
        protected override Boolean AddDataToBinaryFile()
        {
            if (!base.AddDataToBinaryFile())
            {
                return false;
            }

            ErrorDataModel.ErrorType? lastErrorFromDataFile = null;

            TransactionSummaryDataModelList dataModelToAdd = DataModel as TransactionSummaryDataModelList;

            if(dataModelToAdd.HasData == false)
            {
                return true;
            }

            Data.TransactionSummaryDataList dataFromFile = GetDataFromLocalComputer(out lastErrorFromDataFile)
                                         as Data.TransactionSummaryDataList;

            if (dataFromFile == null)
            {
                dataFromFile = new Data.TransactionSummaryDataList();
            }

            // If we have an error and it is not the one we expect to see when the data file is missing,
            // then flag the data manager to rebuild the data the next time we need to evaluate
            // if we need to rebuild.
            // If no error is returned (file found) or binary file removed is the error then check for a rebuild.
            if (lastErrorFromDataFile.HasValue && lastErrorFromDataFile != ErrorDataModel.ErrorType.BinaryFileRemoved)
            {
                TransactionSummaryDataManagerInstance.RebuildRequired = true;
            }
            else
            {
                TransactionSummaryDataManagerInstance.CheckRebuild();
            }

            TransactionSummaryDataModelList dataUsingFile = CreateDataModel(dataFromFile) as TransactionSummaryDataModelList;
            dataUsingFile.AddDataModelList(dataModelToAdd);
            dataUsingFile.SortListByCreateDate();
            Boolean result = CreateDataFile(dataUsingFile.GetData());

            // If all went well and we have not already recorded the created time of the binary file then do so now.
            if (result)
            {
                if (TransactionSummaryDataFileCreationDate == null)
                {
                    TransactionSummaryDataManagerInstance.TransactionSummaryDataFileCreationDate = File.GetCreationTime(this.DataFilePathAndName);
                }
            }

            return result;
        }

        protected void AddDataToManager(TransactionSummaryDataModel dataModel)
        {
            if (dataModel == null)
            {
                return;
            }

            (DataModel as TransactionSummaryDataModelList).AddDataModel(dataModel);
        }

        /// <summary>
        /// The file is written first so the upload reads everything; the token is cleared to force
        /// a new one.
        /// </summary>
        protected override void UploadDataToServer()
        {
            if (!CanCollectData() || IsUploadThreadBusy())
            {
                return;
            }

            // We write out any changes to the data file before uploading the data to the server.
            WriteDataToLocalComputer();

            // Mark the upload process as starting.
            m_uploadProcessFullyComplete = false;

            // Force a token request and the do the upload process.
            InstanceData.ClearToken();
            DoUploadProcess();

            // Mark the upload process as complete.
            m_uploadProcessFullyComplete = true;
        }

        protected override void ReadDataForUpload()
        {
            // Get the data from the local file, this will automatically create an empty file if none exists.
            Data.TransactionSummaryDataList dataFromFile = GetDataFromLocalComputer()
                                                 as Data.TransactionSummaryDataList;

            // Cast our current data model as a stand alone data model (it should already have been created)
            TransactionSummaryDataModelList dataModelToAdd = DataModel as TransactionSummaryDataModelList;

            // Create a new data model from the data
            TransactionSummaryDataModelList dataUsingFile = CreateDataModel(dataFromFile) as TransactionSummaryDataModelList;

            // If no data exists in the local file or in our pending model then there is nothing to upload.
            if (dataFromFile == null && !dataModelToAdd.HasData)
            {
                return;
            }

            dataUsingFile.AddDataModelList(dataModelToAdd);
            this.DataModelForUpload = dataUsingFile;
        }

        protected override ICollectDataModelList CreateDataModel()
        {
            return new TransactionSummaryDataModelList(InstanceData);
        }

        protected override ICollectDataModelList CreateDataModel(Object data)
        {
            return new TransactionSummaryDataModelList(data as Data.TransactionSummaryDataList, InstanceData);
        }

        protected override IUploadProcess CreateUploadManager()
        {
            return new UploadCollectTransactionSummaryDataThread(this);
        }

        protected override ErrorDataModel.FeatureType GetErrorFeatureType()
        {
            return ErrorDataModel.FeatureType.TransactionSummaryData;
        }

        /// <summary>
        /// The rebuild runs under the lock so two preparations cannot start it at once.
        /// </summary>
        public override void PrepDataForUpload()
        {
            base.PrepDataForUpload();

            lock (thisLock)
            {
                // Check to see if the data needs to be rebuilt. (Database Upgrade)
                if (RebuildRequired == true)
                {
                    TransactionSummaryProcessor.ProcessRetry();
                }
            }
        }

        /// <summary>
        /// During a rebuild the new file's time is not recorded, so CheckRebuild keeps flagging
        /// until the rebuild finishes.
        /// </summary>
        protected override void MarkBinaryFileCreated()
        {
            base.MarkBinaryFileCreated();

            // Record the created datetime only if we are not currently rebuilding.
            if (this.RebuildRequired == false)
            {
                TransactionSummaryDataManagerInstance.TransactionSummaryDataFileCreationDate = File.GetCreationTime(this.DataFilePathAndName);
            }
        }

        protected override ICollectDataModelList DataModelForUpload
        {
            get { return GetDataModelForUploadByIndex(GetDataModelIndex()); }
            set { SetDataModelForUploadbyIndex(GetDataModelIndex(), value); }
        }

        /// <summary>
        /// Runs only once UploadDataToServer has finished its whole pass; sent entries are removed
        /// from memory and from the file, then the file is rewritten and the upload time saved.
        /// </summary>
        protected override void HandleSuccessUpload()
        {
            if (m_uploadProcessFullyComplete)
            {
                //Rebuild completed sucessfully
                this.RebuildRequired = false;

                TransactionSummaryDataModelList dataFromBinaryFile = CreateDataModel(this.GetDataFromLocalComputer() as
                                        Sage.Zenvato.CollectData.WebService.Data.TransactionSummaryDataList) as TransactionSummaryDataModelList;

                TransactionSummaryDataModelList transactionModel = DataModel as TransactionSummaryDataModelList;
                TransactionSummaryDataModelList modelForUpload = GetDataModelForUploadByIndex(0) as TransactionSummaryDataModelList;
                if (modelForUpload != null && modelForUpload.HasData)
                {
                    // Clear out the data in the data model since it was successfully uploaded.
                    transactionModel.RemoveDataModelList(modelForUpload);
                    dataFromBinaryFile.RemoveDataModelList(modelForUpload);
                    modelForUpload.ClearData();
                }
                // We need to update the data file regardless of whether the IsDataUploaded flag is true or not.
                CreateDataFile(dataFromBinaryFile.GetData());
   
                UpdateTransactionSummaryDataUploadTime();
            }
        }

        /// <summary>
        /// On failure the file is rewritten unchanged and the upload model cleared; the entries
        /// stay in the file for a later retry.
        /// </summary>
        protected override void HandleFailedUpload()
        {
            base.HandleFailedUpload();

            if (m_uploadProcessFullyComplete)
            {
                // Get the data from the file, if it doesn't exist then return, there is nothing to update.
                Data.TransactionSummaryDataList data = GetDataFromLocalComputer() as Data.TransactionSummaryDataList;
                if (data == null)
                {
                    return;
                }

                // Create a data model from the data pulled from the file.
                TransactionSummaryDataModelList dataModel = CreateDataModel(data) as TransactionSummaryDataModelList;
                TransactionSummaryDataModelList modelForUpload = GetDataModelForUploadByIndex(0) as TransactionSummaryDataModelList;

                // We need to update the data file regardless of whether the IsDataUploaded flag is true or not.
                CreateDataFile(dataModel.GetData());
                if (modelForUpload != null)
                {
                    // Scrap the data from the upload model, since we don't want to upload it again,
                    // it will just get saved to file and then retried in the future.
                    modelForUpload.ClearData();
                }
            }
        }

        protected override Boolean ValidateCollectDataModel()
        {
            if (DataModelForUpload == null)
            {
                return false;
            }

            return DataModelForUpload.ValidateModelData();
        }

        /// <summary>
        /// The upload manager is reset so StartUploadThread makes a new one for this pass.
        /// </summary>
        protected void DoUploadProcess()
        {
            ReadDataForUpload();

            if (!IsDataReadyToUpload() || !ValidateCollectDataModel())
            {
                return;
            }

            m_uploadManager = null;
            StartUploadThread();
        }

        /// <summary>
        /// There is only one upload model, always at index 0.
        /// </summary>
        private int GetDataModelIndex()
        {
            return 0;
        }

        private void UpdateTransactionSummaryDataUploadTime()
        {
            try
            {
                SystemPreference pref = new SystemPreference(TransactionSummaryDataUploadTimeKey, SystemPreferenceCategoryType.None);
                if (SystemPreference.DoesSystemPreferenceExist(TransactionSummaryDataUploadTimeKey))
                {
                    pref.Load(TransactionSummaryDataUploadTimeKey);
                }
                // Uses the server's extrapolated local time rather than this machine's clock.
                pref.DateTime = CompanyContext.Instance.ServerLocalDateTimeExtrapolated;
                pref.Save();
            }
            catch (Exception ex)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Warn(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Zenvato,
                    "CollectData TransactionSummary WARNING:\n" + ex.ToString());
            }
        }
    }
}
