using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.CollectData.WebService.Data;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// Error Data Manager is the entry point for collecting error data.
    /// Every time an error occurs, we collect the data associated with the transaction where the error occured.
    /// </summary>
    public class CollectUserErrorDataManager : CollectDataManager
    {
        #region Singleton Management
        /// <summary>
        /// Property that can only be used to access the CollectUserErrorDataManager.
        /// </summary>
        public static CollectUserErrorDataManager CollectUserErrorDataManagerInstance
        {
            get
            {
                if (m_collectUserErrorDataManager == null)
                {
                    m_collectUserErrorDataManager = new CollectUserErrorDataManager();
                }
                return m_collectUserErrorDataManager;
            }
        }
        /// <summary>
        /// Protected constructor
        /// </summary>
        protected CollectUserErrorDataManager()
        {
        }
        #endregion
        #region Properities of CollectUserErrorDataManager
        /// <summary>
        /// Retrieve the old data file name
        /// </summary>
        protected override string OldDataFileName
        {
            get
            {
                return "S50A005.DAT";
            }
        }

        /// <summary>
        /// Retrieve the data file name
        /// </summary>
        protected override string DataFileName
        {
            get
            {
                return "S50A005N.DAT";
            }
        }
        #endregion
        #region Fields & Properties of CollectErrorDataManager
        static CollectUserErrorDataManager m_collectUserErrorDataManager;

        protected override bool CanCollectErrorData
        {
            get
            {
                // This manager reports no error data about itself, so a failure while collecting
                // errors does not create another error entry.
                return false;
            }
        }

        ErrorDataModelList m_dataModelUploaded;
        /// <summary>
        /// Holds errors uploaded in this session, so AddUserErrorData skips an identical error that
        /// was already sent. The list lives only as long as this singleton.
        /// </summary>
        protected ErrorDataModelList UploadedDataModel
        {
            get
            {
                if (m_dataModelUploaded == null)
                {
                    m_dataModelUploaded = new ErrorDataModelList(InstanceData);
                }
                return m_dataModelUploaded;
            }
        }
        #endregion

        /// <summary>
        /// Purges the data in the singleton object when the company closed event is initiated. Ensures that the next time is
        /// called it wll start with an empty singleton object.
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            if (m_collectUserErrorDataManager != null)
            {
                if (m_collectUserErrorDataManager.IsCollecting)
                {
                    m_collectUserErrorDataManager.EndCollectDataSession();
                }
            }
            m_collectUserErrorDataManager = null;
        }

        #region User Error Data Collection Function

        /// <summary>
        /// Add user error data
        /// </summary>
        /// <param name="inst"></param>
        /// <param name="errorType"></param>
        /// <param name="message"></param>
        public void AddUserErrorData(Sage50InstanceData inst, ErrorDataModel.ErrorType errorType, string message)
        {
            // The passed instance replaces the manager's instance data before the model is built,
            // so the error is recorded against that company.
            InstanceData = inst;
            ErrorDataModel newDataModel = new ErrorDataModel(InstanceData);
            newDataModel.Code = (int)errorType;
            newDataModel.Message = message;
            if (UploadedDataModel.HasDataModel(newDataModel) == false)
            {
                (DataModel as ErrorDataModelList).AddDataModel(newDataModel);
            }

            // Each error is written to the file at once. If writing fails, the session is ended.
            if (WriteDataToLocalComputer() == false)
            {
                EndCollectDataSession();
            }
        }
        #endregion

        #region Overriden Functions
        /// <summary>
        ///  Handle Success UPload.
        ///  Empty the current error model and write model ove the file
        /// </summary>
        protected override void HandleSuccessUpload()
        {
            ErrorDataModelList dataModelFile = new ErrorDataModelList(GetDataFromLocalComputer() as Sage.Zenvato.CollectData.WebService.Data.ErrorDataList, InstanceData);
            ErrorDataModelList dataModel = DataModel as ErrorDataModelList;
            ErrorDataModelList dataModelToUpload = DataModelForUpload as ErrorDataModelList;
            if (dataModelToUpload == null)
            {
                //not expecting dataModelToUpload to be null, but in case it is.
                return;
            }
            //Remove the Items that were uploaded from both the list from the file and the current model list
            dataModel.RemoveDataModelList(dataModelToUpload);
            // Uploaded entries are removed from both the file and memory, so neither puts them
            // back on the next write.
            dataModelFile.RemoveDataModelList(dataModelToUpload);
            CreateDataFile(dataModelFile.GetData());
            // Kept as uploaded, so the same error reported again this session is not added again.
            UploadedDataModel.AddDataModelList(dataModelToUpload);
            dataModelToUpload.ClearData();
        }

        /// <summary>
        /// Ensures that we can optimally collect the data.
        /// </summary>
        /// <returns></returns>
        protected override bool CanCollectData()
        {
            if (base.CanCollectData() == false)
            {
                return false;
            }
            if (InstanceData.IsSampleCompany)
            {
                return false;
            }
            //We didn't check license type in collecting USI data so it doesn't check license type here either...
            return true;
        }
        /// <summary>
        /// Write the error data to the local file.
        /// </summary>
        /// <returns></returns>
        protected override bool AddDataToBinaryFile()
        {
            if (base.AddDataToBinaryFile() == false)
            {
                return false;
            }

            ErrorDataModelList newDataModel = DataModel as ErrorDataModelList;
            // An empty model leaves the file untouched and still counts as success.
            if (newDataModel.HasData == false)
            {
                return (true);
            }

            ErrorDataList dataCollectedList = GetDataFromLocalComputer() as ErrorDataList;
            if (dataCollectedList == null)
            {
                dataCollectedList = new ErrorDataList();
            }

            ErrorDataModelList dataModelList = new ErrorDataModelList(dataCollectedList, InstanceData);
            // Duplicates are dropped by AddDataModel's Contains check, which uses the model's
            // equality. Memory is not cleared here, and that check is what stops entries from
            // being stored twice.
            dataModelList.AddDataModelList(newDataModel);
            return (CreateDataFile(dataModelList.GetData()));
        }

        /// <summary>
        /// Create Error Data Model List to hold Uploaded Data...
        /// </summary>
        /// <returns></returns>
        protected override ICollectDataModelList CreateDataModel()
        {
            return new ErrorDataModelList(InstanceData);
        }
        /// <summary>
        /// Create Error Data Model List from the data provided...
        /// </summary>
        /// <returns></returns>
        protected override ICollectDataModelList CreateDataModel(object data)
        {
            return new ErrorDataModelList(data as ErrorDataList, InstanceData);
        }
        /// <summary>
        /// Create the user error data model list upload manager.
        /// </summary>
        /// <returns></returns>
        protected override IUploadProcess CreateUploadManager()
        {
            return new UploadCollectUserErrorDataThread(this);
        }

        /// <summary>
        /// The upload model is the file's entries plus the ones in memory, merged without
        /// duplicates.
        /// </summary>
        protected override void ReadDataForUpload()
        {
            ErrorDataList list = GetDataFromLocalComputer() as ErrorDataList;
            ErrorDataModelList dataModel = DataModel as ErrorDataModelList;
            if (list == null && dataModel.HasData == false)
            {
                return;
            }
            ErrorDataModelList newDataModel = new ErrorDataModelList(list, InstanceData);
            //Add the Current Model to the stored value....
            newDataModel.AddDataModelList(dataModel);

            //Set the Data Model to Upload to the New Data Model
            DataModelForUpload = newDataModel;
        }

        /// <summary>
        /// Retrieve the feature type of the collect manager.
        /// </summary>
        /// <returns></returns>
        protected override ErrorDataModel.FeatureType GetErrorFeatureType()
        {
            return ErrorDataModel.FeatureType.ErrorData;
        }
        #endregion
    }
}
