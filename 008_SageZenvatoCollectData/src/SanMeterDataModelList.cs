/*
 * Keeps a list of SanMeterDataModel usage counts and merges new counts into existing entries.
 * CombineSanMeterDataModel adds a model's counts to the first active, compatible entry, or appends
 * the model when none matches. AddActiveUsageMeterCount and CombineSanMeterDataModelList both go
 * through it. For upload, MarkDataAsReadyToUpload flags entries older than a period,
 * RemoveSanMeterData and RestoreSanMeterData drop or reset entries matched by equality, and
 * GetData packages every entry's Data.
 */
using System;
using System.Collections.Generic;

using Sage.Zenvato.CollectData.Common;
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.CollectData.DataValidation;

namespace Sage.Zenvato.CollectData
{
    public class SanMeterDataModelList : CollectDataModelList<SanMeterDataModel>
    {
        #region Initialization functions
        public SanMeterDataModelList(Sage50InstanceData inst) : base(inst)
        {
        }

        public SanMeterDataModelList(SanMeterDataList dataList, Sage50InstanceData inst) : 
            base(inst)
        {
            if (dataList == null)
            {
                return;
            }

            foreach (SanMeterData data in dataList.DataList)
            {
                DataModelList.Add(new SanMeterDataModel(data, inst));
            }
        }
        #endregion

        #region User account data related
        public void CombineSanMeterDataModelList(SanMeterDataModelList dataModelList)
        {
            foreach (SanMeterDataModel dataModel in dataModelList.DataModelList)
            {
                CombineSanMeterDataModel(dataModel);
            }
        }

        public void AddActiveUsageMeterCount(Int32 journalType)
        {
            SanMeterDataModel dataModel = new SanMeterDataModel(InstanceData);
            // The int is cast to MeterJournalType without a range check, and the resulting
            // one-count model is then merged like any other.
            dataModel.AddUsageMeterCount((SanMeterDataModel.MeterJournalType)journalType);

            CombineSanMeterDataModel(dataModel);
        }
        #endregion

        #region Overriden functions
        public override CollectData.WebService.Data.CollectData.IWebServiceData GetData()
        {
            SanMeterDataList dataList = new SanMeterDataList();
            foreach (SanMeterDataModel dataModel in DataModelList)
            {
                dataList.AddData(dataModel.Data);
            }

            return dataList;
        }

        public SanMeterDataModelList MarkDataAsReadyToUpload(TimeSpan uploadPeriod)
        {
            SanMeterDataModelList readyDataModelList = new SanMeterDataModelList(InstanceData);

            foreach (SanMeterDataModel dataModel in DataModelList)
            {
                // Example: with a one-day period, an entry created 30 hours ago is flagged, while
                // one created 2 hours ago is not.
                if (DateTime.Now.Subtract(dataModel.CreateDate) >= uploadPeriod)
                {
                    // The casts keep the numeric value of DataStatus.READY_TO_UPLOAD while passing
                    // through SanMeterDataModel.DataStatusType.
                    dataModel.DataStatus = (Int32)(SanMeterDataModel.DataStatusType)(Int32)DataStatus.READY_TO_UPLOAD;
                }
                else
                {
                    // The returned list holds only the entries younger than uploadPeriod. Flagged
                    // entries are changed in place and are not added to it.
                    readyDataModelList.AddDataModel(dataModel);
                }
            }

            return readyDataModelList;
        }

        public void RemoveSanMeterData(SanMeterDataModelList dataModelList)
        {
            foreach (SanMeterDataModel dataModel in dataModelList.DataModelList)
            {
                // List.Remove matches by Equals and removes only the first equal entry per model;
                // a model with no match is skipped.
                DataModelList.Remove(dataModel);
            }
        }

        public void RestoreSanMeterData(SanMeterDataModelList dataModelList)
        {
            int index;

            foreach (SanMeterDataModel dataModel in dataModelList.DataModelList)
            {
                // Matching uses SanMeterDataModel equality. IndexOf returns the first equal entry,
                // and its status goes back to UNKNOWN.
                if (DataModelList.Contains(dataModel) == true)
                {
                    index = DataModelList.IndexOf(dataModel);
                    DataModelList[index].DataStatus = (Int32)(SanMeterDataModel.DataStatusType)(Int32)DataStatus.UNKNOWN;
                }
            }
        }

        protected void CombineSanMeterDataModel(SanMeterDataModel dataModel)
        {
            if (dataModel == null)
            {
                return;
            }

            // The loop stops at the first match, so an incoming model's counts are added to at
            // most one entry.
            foreach (SanMeterDataModel existingDataModel in DataModelList)
            {
                // Data that are ready for upload should not be combined.
                if (existingDataModel.IsDataStatusActive &&
                    existingDataModel.CompatibleTo(dataModel))
                {
                    existingDataModel.AddDataModelCount(dataModel);
                    return;
                }
            }

            // By this time, no compatible Data Model to combine.
            DataModelList.Add(dataModel);
        }
        #endregion
    }
}
