using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.IO;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// Payroll transaction Data Manager is the entry point for collecting payroll transaction data.
    /// </summary>
    public class CollectPayrollTransactionDataManager : CollectPayrollDataManager
    {
        #region Singleton Management
        /// <summary>
        /// Property that can only be used to access the CollectPayrollTransactionDataManager.
        /// </summary>
        public static CollectPayrollTransactionDataManager CollectPayrollTransactionDataManagerInstance
        {
            // Created on first access and never locked, so two threads reaching it at once could
            // each build a manager; only the last one assigned stays in the field.
            get
            {
                if (m_collectPayrollTransactionDataManager == null)
                {
                    m_collectPayrollTransactionDataManager = new CollectPayrollTransactionDataManager();
                }
                return m_collectPayrollTransactionDataManager;
            }
        }
        /// <summary>
        /// Protected constructor
        /// </summary>
        protected CollectPayrollTransactionDataManager()
        {
            // A new manager starts out assuming no rebuild. CheckRebuild is the only place in this
            // class that sets the flag to true.
            RebuildRequired = false;
        }
        #endregion
        #region Properities of CollectPayrollTransactionDataManager
        /// <summary>
        /// Retrieve the old data file name
        /// </summary>
        protected override string OldDataFileName
        {
            get
            {
                return "S50A002.DAT";
            }
        }

        /// <summary>
        /// Retrieve the data file name
        /// </summary>
        protected override string DataFileName
        {
            get
            {
                return "S50A002N.DAT";
            }
        }

        /// <summary>
        /// Keys to Store and retrieve the Create Time of the payroll data file
        /// </summary>
        private static readonly string PayrollDataFileCreationTimeKey = "FileCreateDate" + System.Environment.MachineName;
        /// <summary>
        /// object to hold for the file creation date
        /// </summary>
        private Sage.Zenvato.BusinessLogic.SystemPreference m_payrollDataBinaryFileCreationTimePref;

        /// <summary>
        /// The system preference item for the binary file creation.
        /// </summary>
        protected SystemPreference PayrollDataFileCreationTimePref
        {
            get
            {
                if (m_payrollDataBinaryFileCreationTimePref == null)
                {
                    // The key includes the machine name, so each computer that shares the company
                    // keeps its own record of when its data file was created.
                    m_payrollDataBinaryFileCreationTimePref = new SystemPreference(PayrollDataFileCreationTimeKey, SystemPreferenceCategoryType.User);
                    // An existing preference is loaded so the stored date is kept. Without one,
                    // the new preference has no date, and CheckRebuild treats that as a reason to
                    // rebuild.
                    if (SystemPreference.DoesSystemPreferenceExist(PayrollDataFileCreationTimeKey))
                    {
                        m_payrollDataBinaryFileCreationTimePref.Load(PayrollDataFileCreationTimeKey);
                    }
                }
                return m_payrollDataBinaryFileCreationTimePref;
            }
        }

        /// <summary>
        /// Returns the paycheck data file creation date
        /// </summary>
        public DateTime? PayrollDataFileCreationDate
        {
            get
            {
                return PayrollDataFileCreationTimePref.DateTime;
            }
            set
            {
                // Every assignment is saved straight away, so the stored date survives the company
                // being closed and reopened.
                PayrollDataFileCreationTimePref.DateTime = value;
                PayrollDataFileCreationTimePref.Save();
            }
        }
        #endregion
        /// <summary>
        /// Purges the data in the singleton object when the company closed event is initiated. Ensures that the next time is
        /// called it wll start with an empty singleton object.
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            // A session that is still collecting is ended before the field is cleared, so the next
            // access after a company closes starts from a fresh manager.
            if (m_collectPayrollTransactionDataManager != null)
            {
                if (m_collectPayrollTransactionDataManager.IsCollecting)
                {
                    m_collectPayrollTransactionDataManager.EndCollectDataSession();
                }
            }
            m_collectPayrollTransactionDataManager = null;
        }

        /// <summary>
        /// Add transaction data given the necessary information.
        /// </summary>
        /// <param name="employeeRecNum">Employee record number.</param>
        /// <param name="empID">Employee ID.</param>
        /// <param name="empName">Employee name.</param>
        /// <param name="reference">Check reference number.</param>
        /// <param name="payDate">Check date.</param>
        /// <param name="grossPay">Gross amount.</param>
        /// <param name="netPay">Net amount.</param>
        /// <param name="status">Paycheck status.</param>
        /// <param name="manualCalc">Is manual calc?</param>
        /// <param name="checkGuid">Check Guid.</param>
        /// <param name="voidedCheckPostOrder">Post order of the voided check in hex.</param>
        /// <param name="revisionNum">Revision number.</param>
        /// <param name="directDeposit">Direct deposit check?</param>
        /// <param name="recovered">Recovered data?</param>
        /// <param name="isVoider">True if the check is a voider.</param>
        /// <param name="needsToken">Does paycheck need a token</param>
        public void AddTransacData(int employeeRecNum, string empID, string empName, string reference,
            DateTime? payDate, decimal grossPay, decimal netPay, bool manualCalc, int status, Guid checkGuid,
            uint voidedCheckPostOrder, int revisionNum, bool directDeposit, bool recovered, bool isVoider, bool needsToken)
        {
            //cannot add transaction data if the record number is 0, txn is missing data.
            if (employeeRecNum == 0)
            {
                // Collection is skipped before any field is read. The date line further down calls
                // payDate.Value, so a null payDate throws unless this returns first.
                return;
            }

            var transData = new PayrollTransacDataModel(InstanceData);
            transData.EmployeeRecordNumber = employeeRecNum;
            // Name and ID are blanked whatever is passed in, so empName and empID never reach the
            // data file.
            transData.EmployeeName = string.Empty;
            transData.Reference = reference;
            transData.ChequeDate = payDate.Value.Date.ToString(CollectDataModel.DateFormat);
            transData.NetAmount = netPay;
            transData.ProcessDate = DateTime.Now;
            transData.IsManualCalc = manualCalc ? "1" : "0";
            transData.Status = status.ToString();
            transData.CheckGuid = checkGuid.ToString();
            if (isVoider)
            {
                // The voided cheque's post order is turned into its GUID. Convert.ToInt32 throws
                // an OverflowException for values above int.MaxValue, and this overload has no
                // catch around it.
                transData.VoidedCheckGUID = Paycheck.TranslateKeyTo<KeyInfo<Guid>>(new KeyInfo<int>(Convert.ToInt32(voidedCheckPostOrder))).Key.ToString();
            }
            else
            {
                transData.VoidedCheckGUID = Guid.Empty.ToString();
            }
            transData.GrossAmount = grossPay;
            transData.RevisionNumber = revisionNum;
            transData.EmployeeID = string.Empty;
            transData.Recovered = recovered;
            transData.DirectDeposit = directDeposit;
            transData.NeedsToken = needsToken;

            AddDataToManager(transData);
        }

        /// <summary>
        /// Add transaction data given a paycheck...
        /// </summary>
        /// <param name="check">The paycheck to add it's data.</param>
        /// <param name="status">The paycheck status</param>
        /// <param name="recovered">Recovered Data?</param>
        /// <param name="needsToken">Does paycheck need a token</param>
        public void AddTransacData(Paycheck check, int status, bool recovered, bool needsToken)
        {
            // A paycheck with record number 0 is left out. The record number is read before the
            // try, so a null check throws to the caller instead of being logged.
            if (check.LedgerKey.RecordNumber == 0)
            {
                //cannot add transaction data if the record number is 0, txn is missing data.
                return;
            }
            try
            {
                var transData = new PayrollTransacDataModel(InstanceData);
                transData.EmployeeRecordNumber = check.LedgerKey.RecordNumber;
                transData.EmployeeName = string.Empty;
                transData.Reference = check.Reference;
                transData.ChequeDate = check.LedgerKey.Date.Date.ToString(CollectDataModel.DateFormat);
                transData.ProcessDate = DateTime.Now;
                transData.IsManualCalc = check.ManualCheck ? "1" : "0";
                transData.CheckGuid = check.JournalGUID.ToString();
                // The literal 2 matches TxnStatus.Voided, the value GetPaycheckStatus returns for
                // a voided cheque.
                if (status == 2) //TxnStatus.Voided
                {
                    transData.VoidedCheckGUID = Paycheck.TranslateKeyTo<KeyInfo<Guid>>(new KeyInfo<int>(Convert.ToInt32(check.TrxVoidedBy))).Key.ToString();
                }
                else
                {
                    transData.VoidedCheckGUID = Guid.Empty.ToString();
                }
                transData.DirectDeposit = check.DirectDepositCheck;
                transData.RevisionNumber = (int)check.Revision.RevisionNumber;
                transData.NetAmount = check.MainAmount;
                // Gross is rebuilt from the detail rows instead of being read from the check. Only
                // rows 1 to 20 are added; for example, rows 1, 2 and 25 of 100, 50 and 30 give a
                // gross of 150.
                transData.GrossAmount = 0;
                foreach (PaycheckDetail payTxnDetail in check.PayrollDetails)
                {
                    //ONLY ADD PayAccount & Employee Type Data
                    if (payTxnDetail.RowNumber > 0 && payTxnDetail.RowNumber <= 20)
                    {
                        transData.GrossAmount += payTxnDetail.Amount;
                    }
                }
                transData.Status = status.ToString();
                transData.Recovered = recovered;
                transData.EmployeeID = string.Empty;
                transData.NeedsToken = needsToken;

                AddDataToManager(transData);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so one bad paycheck never stops a rebuild
                // loop or the caller.
                LogHelper.LogError(string.Format("CollectDataError {0}.AddTransacData:{1}\n{2}", GetType().Name, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Add transaction data given a post order. 
        /// </summary>
        /// <param name="PostOrder">the post order of the paycheck</param>
        /// <param name="status">thestatus of the paycheck</param>
        /// <param name="recovered">Recovered Data?</param>
        /// <param name="needsToken">does the paycheck need a token</param>
        public void AddTransacData(int PostOrder, int status, bool recovered, bool needsToken)
        {
            try
            {
                Paycheck check = new Paycheck();
                // Load failures fall through to the catch below and are only logged.
                check.Load(PostOrder);
                AddTransacData(check, status, recovered, needsToken);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(string.Format("CollectDataError {0}.AddTransacData:{1}\n{2}", GetType().Name, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Flag to indicate if the date collected is rebuilt.
        /// </summary>
        public bool RebuildRequired
        {
            get;
            set;
        }

        /// <summary>
        /// Check if collected data is outdated
        /// </summary>
        /// <returns></returns>
        public bool CheckRebuild()
        {
            // A missing stored date means the file's creation was never recorded, so a full
            // rebuild is requested.
            if(PayrollDataFileCreationDate == null)
            {
                RebuildRequired = true;
                return RebuildRequired;
            }

            if (PayrollDataFileCreationDate != null)
            {
                // The dates are compared as default-format strings, so any difference at the
                // precision of ToString, down to the second, counts as a mismatch and asks for a
                // rebuild. Once true, the flag is only cleared elsewhere.
                if (PayrollDataFileCreationDate.Value.ToString().CompareTo(File.GetCreationTime(DataFilePathAndName).ToString()) != 0)
                {
                    //Rebuild Entire Binary File
                    RebuildRequired = true;
                    return RebuildRequired;
                }
            }
            return RebuildRequired;
        }

        /// <summary>
        /// Rebuilds the Payroll Data given a date range. Should only be done during special circumstances at which the 
        /// binary file needs to be rebuilt. Rebuilding shouldn't be done during press collect data or when the paychecks are being processed.
        /// </summary>
        /// <param name="startDate">Date to start rebuilding the payroll date</param>
        /// <param name="endDate">Date to rebuild to. When calling it from SEA should be the current date</param>
        public void RebuildPayrollData(DateTime startDate, DateTime endDate)
        {
            PaycheckList paycheckList = new PaycheckList();
            PropertyFilterGroup pfg = new PropertyFilterGroup();
            pfg.Combination = PropertyFilterGroup.CombinationOperator.And;
            pfg.Operands.Add(new PropertyFilter(PaycheckProperty.LedgerKey_Date, PropertyFilter.ComparisonOperator.GreaterThanEqualTo, startDate));
            pfg.Operands.Add(new PropertyFilter(PaycheckProperty.LedgerKey_Date, PropertyFilter.ComparisonOperator.LessThanEqualTo, endDate));

            // Cheques already held in memory are left out by GUID, so rebuilding does not add them
            // twice. Entries whose CheckGuid does not parse are not excluded.
            if (DataModel.DataCount > 0)
            {
                List<Guid> guidList = new List<Guid>();
                Guid guid;
                PayrollTransacDataModelList di = DataModel as PayrollTransacDataModelList;
                for (int i = 0; i < di.DataCount; i++)
                {
                    if (Guid.TryParse((di.GetDataModel(i) as PayrollTransacDataModel).CheckGuid, out guid))
                    {
                        guidList.Add(guid);
                    }
                }
                PropertyFilter guidFilter = new PropertyFilter(PaycheckProperty.JournalGUID, PropertyFilter.ComparisonOperator.In, guidList);
                guidFilter.Not = true;
                pfg.Operands.Add(guidFilter);
            }

            paycheckList.Filter = pfg;
            foreach (Paycheck paycheck in paycheckList)
            {
                // Rebuilt entries are marked as recovered and as not needing a token, so they are
                // uploaded on the pass that runs without a token.
                AddTransacData(paycheck, GetPaycheckStatus(paycheck), true, false);
            }
            // The new entries are written to the file before reading for upload, so the upload
            // sees them.
            WriteDataToLocalComputer();
            ReadDataForUpload();
        }

        /// <summary>
        /// Get the payroll transaction status given the paycheck:
        /// -1 = New
        /// 0 = Open
        /// 1 = Committed
        /// 2 = Voided
        /// 3 = Modified
        /// </summary>
        /// <param name="paycheck"></param>
        /// <returns></returns>
        private int GetPaycheckStatus(Paycheck paycheck)
        {
            // A check counts as voided only when it has a voider and its own post order comes
            // after it.
            if (paycheck.TrxVoidedBy != 0 && paycheck.PostOrder > paycheck.TrxVoidedBy)
            {
                return (int)TxnStatus.Voided;
            }
            else if (Convert.ToInt32(paycheck.Revision.RevisionNumber) > 2)
            {
                return (int)TxnStatus.Modified;
            }
            else
            {
                return (int)TxnStatus.Committed; ;
            }
        }
        #region Overriden Functions
        /// <summary>
        /// Upload the payroll transaction data to the collection server..
        /// </summary>
        protected override void UploadDataToServer()
        {
            if (CanCollectData() && !IsUploadThreadBusy())
            {
                // Memory is flushed to the file before either pass, so both passes read the same
                // file contents.
                WriteDataToLocalComputer();
                InstanceData.RetreiveToken();
                // The flag is held false while both passes run, so the handlers called on the way
                // do nothing to the file until the whole process has finished.
                m_uploadProcessFullyComplete = false;
                // The first pass uploads entries that need a token while one is held. With no
                // token, those entries are only read, and the failure handler is called for them.
                if (!String.IsNullOrEmpty(InstanceData.SageIDToken))
                {
                    DoUploadProcess();
                }
                else
                {
                    ReadDataForUpload();
                    HandleFailedUpload();
                }
                // The second pass runs after the token is cleared, so it uploads only the entries
                // that need no token.
                InstanceData.ClearToken();
                DoUploadProcess();

                // Set only after both passes have started, so later success or failure handlers
                // act on the file.
                m_uploadProcessFullyComplete = true;
            }
        }

        /// <summary>
        /// Read the Payroll Data in the binary file and copy it to the upload model list
        /// </summary>
        protected override void ReadDataForUpload()
        {
            PayrollDataList data = GetDataFromLocalComputer() as PayrollDataList;
            PayrollDataModelList dataModel = DataModel as PayrollDataModelList;
            var dataModelToUpload = CreateDataModel() as PayrollDataModelList;
            var dataModelFromComputer = CreateDataModel(data) as PayrollDataModelList;
            // Returns only when there is neither a file nor data in memory. If the file is missing
            // but memory has data, CreateDataModel(null) is still called.
            if (data == null && !dataModel.HasData)
            {
                return;
            }
            dataModelFromComputer.AddDataModelList(dataModel);
            for (int i = 0; i < dataModelFromComputer.DataCount; i++)
            {
                PayrollTransacDataModel dataModelItemToBeAdded = dataModelFromComputer.GetDataModel(i) as PayrollTransacDataModel;
                // Entries are sorted by whether a token is held now: entries that need a token go
                // up only with a token, and the rest go up only without one.
                if (dataModelItemToBeAdded.NeedsToken == !String.IsNullOrEmpty(InstanceData.SageIDToken))
                {
                    dataModelToUpload.AddDataModel(dataModelItemToBeAdded);
                }
            }
            DataModelForUpload = dataModelToUpload;
        }
        /// <summary>
        /// Create a Payroll Data Model List
        /// </summary>
        /// <returns>ICollectDataModelList</returns>
        protected override ICollectDataModelList CreateDataModel()
        {
            return new PayrollTransacDataModelList(InstanceData);
        }

        /// <summary>
        /// Create a Payroll Data Model List
        /// </summary>
        /// <returns>ICollectDataModelList</returns>
        protected override ICollectDataModelList CreateDataModel(object data)
        {
            return new PayrollTransacDataModelList(data as PayrollDataList, InstanceData);
        }
        /// <summary>
        /// Create the payroll transaction data model list upload manager.
        /// </summary>
        /// <returns></returns>
        protected override IUploadProcess CreateUploadManager()
        {
            // The upload thread type follows the token state at the moment it is created, the same
            // rule that GetDataModelIndex and ReadDataForUpload use.
            if (!String.IsNullOrEmpty(InstanceData.SageIDToken))
            {
                return new UploadCollectPayrollTranDataPPUPThread(this);
            }
            else
            {
                return new UploadCollectPayrollTranDataThread(this);
            }
        }
        /// <summary>
        /// Retrieve the feature type of the collect manager.
        /// </summary>
        /// <returns></returns>
        protected override ErrorDataModel.FeatureType GetErrorFeatureType()
        {
            return ErrorDataModel.FeatureType.PayrollTransactionData;
        }

        /// <summary>
        /// Writes payroll data to binary file and Validates if we need to rebuild the payroll
        /// </summary>
        public override void PrepDataForUpload()
        {
            // The base class runs its own preparation first, so rebuilt data is added after it.
            base.PrepDataForUpload();
            lock (thisLock)
            {
                // The lock keeps two preparations from rebuilding at the same time.
                // RebuildPayrollData itself takes no lock.
                if (RebuildRequired)
                {
                    //Upload all Data from the last 60 days
                    RebuildPayrollData(DateTime.Now.AddDays(-61), DateTime.Now);
                }
            }
        }

        #region private 
        /// <summary>
        /// Mark the binary as been created...
        /// </summary>
        protected override void MarkBinaryFileCreated()
        {
            base.MarkBinaryFileCreated();
            // During a rebuild the creation date is not recorded, so the mismatch stays and the
            // rebuild is not cut short.
            if (!RebuildRequired)
            {
                CollectPayrollTransactionDataManager.CollectPayrollTransactionDataManagerInstance.PayrollDataFileCreationDate = File.GetCreationTime(DataFilePathAndName);
            }
        }

        /// <summary>
        /// Gets or Sets the model list for upload...
        /// </summary>
        protected override ICollectDataModelList DataModelForUpload
        {
            // Slot 1 is used while a token is held and slot 0 without one. HandleSuccessUpload
            // reads both slots by fixed index.
            get { return GetDataModelForUploadByIndex(GetDataModelIndex()); }
            set { SetDataModelForUploadbyIndex(GetDataModelIndex(), value); }
        }
        #region Success and Error Handlers

        private static CollectPayrollTransactionDataManager m_collectPayrollTransactionDataManager = null;

        const int PAYCHECK_REVISION_NUMBER_AFTER_FIRST_SAVE_AND_POST = 2;
        private readonly Object thisLock = new Object();
        bool m_uploadProcessFullyComplete = false;
        /// <summary>
        ///  Handle Success UPload.
        ///  Empty the current payroll model and write model over the file
        /// </summary>
        protected override void HandleSuccessUpload()
        {
            // Does nothing while UploadDataToServer is still in the middle of its two passes. Runs
            // only once both have started.
            if (!m_uploadProcessFullyComplete)
            {
                return;
            }
            RebuildRequired = false;
            // A fresh copy of the file is taken, so entries added since the read that are not part
            // of this upload are kept when the file is rewritten.
            PayrollDataModelList newDataModel = CreateDataModel(GetDataFromLocalComputer() as PayrollDataList) as PayrollDataModelList;
                
            PayrollDataModelList dataModel = DataModel as PayrollDataModelList;
            // Both upload slots are removed from the file and from memory, because each pass may
            // have uploaded its own share.
            PayrollDataModelList dataModelToken = GetDataModelForUploadByIndex(0) as PayrollDataModelList;
            PayrollDataModelList dataModelNoToken = GetDataModelForUploadByIndex(1) as PayrollDataModelList;
            if (dataModelToken != null && dataModelToken.HasData)
            {
                dataModel.RemoveDataModelList(dataModelToken);
                newDataModel.RemoveDataModelList(dataModelToken);
                dataModelToken.ClearData();
            }
            if (dataModelNoToken != null && dataModelNoToken.HasData)
            {
                dataModel.RemoveDataModelList(dataModelNoToken);
                newDataModel.RemoveDataModelList(dataModelNoToken);
                dataModelNoToken.ClearData();
            }
            // The file is rewritten without the uploaded entries. If neither slot held data, the
            // file is rewritten unchanged.
            CreateDataFile(newDataModel.GetData());
        }

        /// <summary>
        /// Handle Failed Upload.
        /// Reset the DataModel Status, we could not get any data from the kernel at this time due to a lock on the data.
        /// </summary>
        protected override void HandleFailedUpload()
        {
            base.HandleFailedUpload();
            // The base handler always runs; the file is only touched once the full process is
            // complete.
            if (!m_uploadProcessFullyComplete)
            {
                return;
            }
            PayrollDataList data = GetDataFromLocalComputer() as PayrollDataList;
            if (data == null)
            {
                return;
            }
            PayrollDataModelList newDataModel = CreateDataModel(data) as PayrollDataModelList;
            PayrollDataModelList dataModelToken = GetDataModelForUploadByIndex(0) as PayrollDataModelList;
            PayrollDataModelList dataModelNoToken = GetDataModelForUploadByIndex(1) as PayrollDataModelList;

            // The file is rewritten from its own contents and only the upload slots are cleared,
            // so failed entries stay on disk for the next retry.
            CreateDataFile(newDataModel.GetData());
            if (dataModelToken != null)
            {
                dataModelToken.ClearData();
            }
            if (dataModelNoToken != null)
            {
                dataModelNoToken.ClearData();
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Ensures that we can optimally collect the data for the data being collected.
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateCollectDataModel()
        {
            if (DataModelForUpload == null)
            {
                return false;
            }
            return DataModelForUpload.ValidateModelData();
        }
        #endregion

        #region private methods
        /// <summary>
        /// Do upload process
        /// </summary>
        protected void DoUploadProcess()
        {
            ReadDataForUpload();
            // The thread is started only when the data is ready and the model validates. The
            // manager is cleared so CreateUploadManager picks a thread type for the current token.
            if (IsDataReadyToUpload() && ValidateCollectDataModel())
            {
                m_uploadManager = null;
                StartUploadThread();
            }
        }

        /// <summary>
        /// Returns the index of the model we process
        /// </summary>
        /// <returns></returns>
        private int GetDataModelIndex()
        {
            int dataModelIndex = 0;
            if (!String.IsNullOrEmpty(InstanceData.SageIDToken))
            {
                dataModelIndex = 1;
            }
            return dataModelIndex;
        }
        #endregion
    }
}
