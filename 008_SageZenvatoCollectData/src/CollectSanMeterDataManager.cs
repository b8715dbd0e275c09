using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// San Meter Data Manager is the entry point for collecting usage meter data.
    /// We count the number of active journals per journal type in order to calculate the usage of the feature.
    /// </summary>
    public class CollectSanMeterDataManager : CollectDataManager
    {
        #region Singleton Management
        /// <summary>
        /// Property that can only be used to access the CollectSanMeterDataManager.
        /// </summary>
        public static CollectSanMeterDataManager CollectSanMeterDataManagerInstance
        {
            get
            {
                if (m_collectSanMeterDataManager == null)
                {
                    m_collectSanMeterDataManager = new CollectSanMeterDataManager();
                }
                return m_collectSanMeterDataManager;
            }
        }
        /// <summary>
        /// Protected constructor
        /// </summary>
        protected CollectSanMeterDataManager()
        {

        }
        #endregion
        #region Properities of CollectSanMeterDataManager
        /// <summary>
        /// Retrieve the old data file name
        /// </summary>
        protected override string OldDataFileName
        {
            get
            {
                return "S50A004.DAT";
            }
        }

        /// <summary>
        /// Retrieve the data file name
        /// </summary>
        protected override string DataFileName
        {
            get
            {
                return "S50A004N.DAT";
            }
        }
        #endregion


        private static CollectSanMeterDataManager m_collectSanMeterDataManager = null;

        /// <summary>
        /// Purges the data in the singleton object when the company closed event is initiated. Ensures that the next time is
        /// called it wll start with an empty singleton object.
        /// </summary>
        public static void PurgeSingletonOnCompanyClosed()
        {
            if (m_collectSanMeterDataManager != null)
            {
                if (m_collectSanMeterDataManager.IsCollecting)
                {
                    m_collectSanMeterDataManager.EndCollectDataSession();
                }
            }
            m_collectSanMeterDataManager = null;
        }

        /// <summary>
        /// Add number of active journals for the journal type.
        /// </summary>
        public void AddUsageMeterCount(int journalType)
        {
            // Counts are only added while collection is allowed, which excludes sample companies.
            if (CanCollectData())
            {
                (DataModel as SanMeterDataModelList).AddActiveUsageMeterCount(journalType);
            }
        }

        #region Overriden Functions

        #region Success and Error Handlers
        /// <summary>
        ///  Handle Success UPload.
        ///  Empty the current san meter model and write model ove the file
        /// </summary>
        protected override void HandleSuccessUpload()
        {
            // With no local file there is nothing to update, so the uploaded model is left as it
            // is.
            Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList list = GetDataFromLocalComputer() as Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList;
            if (list == null)
            {
                return;
            }

            SanMeterDataModelList newDataModel = new SanMeterDataModelList(list, InstanceData);
            SanMeterDataModelList dataModel = DataModelForUpload as SanMeterDataModelList;

            if (dataModel == null)
            {
                return;
            }

            // The uploaded counts are taken off the file's counts before the file is rewritten.
            // The upload model is cleared afterwards so the same counts are not taken off again.
            newDataModel.RemoveSanMeterData(dataModel);
            CreateDataFile(newDataModel.GetData());
            dataModel.ClearData();
        }

        /// <summary>
        /// Handle Failed Upload.
        /// Reset the DataModel Status, we could not get any data from the kernel at this time due to a lock on the data.
        /// </summary>
        protected override void HandleFailedUpload()
        {
            base.HandleFailedUpload();
            Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList list = GetDataFromLocalComputer() as Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList;
            if (list == null)
            {
                return;
            }

            SanMeterDataModelList newDataModel = new SanMeterDataModelList(list, InstanceData);
            SanMeterDataModelList dataModel = DataModelForUpload as SanMeterDataModelList;

            if (dataModel == null)
            {
                return;
            }

            // On failure the counts are put back into the file's data, so they are sent again on
            // the next upload.
            newDataModel.RestoreSanMeterData(dataModel);
            CreateDataFile(newDataModel.GetData());
            dataModel.ClearData();
        }
        #endregion
        /// <summary>
        /// Create the san meter data model list upload manager.
        /// </summary>
        /// <returns></returns>
        protected override IUploadProcess CreateUploadManager()
        {
            return new UploadCollectSanMeterDataThread(this);
        }

        /// <summary>
        /// Reads the SanMeter Data from the Binary File and copies it to the DataModelForUpload
        /// </summary>
        protected override void ReadDataForUpload()
        {
            Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList list = GetDataFromLocalComputer() as Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList;
            if (list == null)
            {
                return;
            }
            SanMeterDataModelList newDataModel = new SanMeterDataModelList(list, InstanceData);
            // Entries older than MINIMUM_UPLOAD_PERIOD are marked ready, and the marks are saved
            // to the file before the returned entries are removed from the upload model.
            SanMeterDataModelList dataModelUploaded = newDataModel.MarkDataAsReadyToUpload(MINIMUM_UPLOAD_PERIOD);
            CreateDataFile(newDataModel.GetData());
            newDataModel.RemoveDataModelList(dataModelUploaded);
            DataModelForUpload = newDataModel;
        }
        /// <summary>
        /// Create San Meter Data Model List to hold Uploaded Data...
        /// </summary>
        /// <returns></returns>
        protected override ICollectDataModelList CreateDataModel()
        {
            return new SanMeterDataModelList(InstanceData);
        }
        /// <summary>
        /// Create San Meter Data Model List from the data provided...
        /// </summary>
        /// <returns></returns>
        protected override ICollectDataModelList CreateDataModel(object data)
        {
            return new SanMeterDataModelList(data as Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList, InstanceData);
        }
        /// <summary>
        /// Write the san meter data to the local file. Only write the data with SanMeter Information...
        /// </summary>
        /// <returns></returns>
        protected override bool AddDataToBinaryFile()
        {
            // The base class decides first whether writing is allowed. A false result stops the
            // merge.
            if (base.AddDataToBinaryFile() == false)
            {
                return false;
            }

            SanMeterDataModelList newDataModel = DataModel as SanMeterDataModelList;
            if (newDataModel.HasData == false)
            {
                return (true);
            }
            Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList dataCollectedList = GetDataFromLocalComputer() as Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList;
            if (dataCollectedList == null)
            {
                dataCollectedList = new Sage.Zenvato.CollectData.WebService.Data.SanMeterDataList();
            }

            SanMeterDataModelList dataModelList = new SanMeterDataModelList(dataCollectedList, InstanceData);
            // New counts are combined into the stored counts instead of being appended. Memory is
            // cleared before the write, so a failed write loses these counts.
            dataModelList.CombineSanMeterDataModelList(newDataModel);
            newDataModel.ClearData();
            return (CreateDataFile(dataModelList.GetData()));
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
        /// Retrieve the feature type of the collect manager.
        /// </summary>
        /// <returns></returns>
        protected override ErrorDataModel.FeatureType GetErrorFeatureType()
        {
            return ErrorDataModel.FeatureType.SanMeterData;
        }

        /// <summary>
        /// Four days: counts must be at least this old before ReadDataForUpload picks them for
        /// upload.
        /// </summary>
        private static readonly TimeSpan MINIMUM_UPLOAD_PERIOD = new TimeSpan(4, 0, 0, 0);
        #endregion
    }
}
