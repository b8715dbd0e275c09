/*
 * Holds a list of transaction summary models for one company and converts it to and from the
 * web-service list type. Models can be loaded from a stored list, appended from or removed by
 * another list, and sorted by creation date. GetData packs them back into a new
 * TransactionSummaryDataList.
 */
using System.Collections.Generic;
using System.Linq;

using Data = Sage.Zenvato.CollectData.WebService.Data;

namespace Sage.Zenvato.CollectData
{
    public class TransactionSummaryDataModelList : CollectDataModelList<TransactionSummaryDataModel>
    {
        /// <summary>
        /// Can be used to remove the need to reset setup
        /// </summary>
        /// <param name="inst"></param>
        public TransactionSummaryDataModelList(Common.Sage50InstanceData inst)
            : base(inst)
        {

        }

        /// <summary>
        /// A null dataList leaves the list empty; otherwise each stored entry becomes one model
        /// sharing inst.
        /// </summary>
        public TransactionSummaryDataModelList(Data.TransactionSummaryDataList dataList, Common.Sage50InstanceData inst)
            : base(inst)
        {
            if (dataList == null)
            {
                return;
            }

            foreach (Data.TransactionSummaryData data in dataList.DataList)
            {
                DataModelList.Add(new TransactionSummaryDataModel(data, inst));
            }
        }

        /// <summary>
        /// Appends every non-null model of the other list in its order. Duplicates are not
        /// filtered, so calling this twice adds the models twice.
        /// </summary>
        public void BuildTransactionSummaryDataModelList(TransactionSummaryDataModelList dataModelList)
        {
            List<TransactionSummaryDataModel> dataModelsList = dataModelList.DataModelList;

            foreach (TransactionSummaryDataModel tsDataModelToAdd in dataModelsList)
            {
                AddTransactionSummaryDataModelToList(tsDataModelToAdd);
            }
        }

        /// <summary>
        /// Builds a fresh web-service list holding each model's Data in the current list order, so
        /// a sort must come first if order matters.
        /// </summary>
        public override Data.CollectData.IWebServiceData GetData()
        {
            Data.TransactionSummaryDataList dataList = new Data.TransactionSummaryDataList();

            foreach (TransactionSummaryDataModel tsDataModel in DataModelList)
            {
                dataList.AddData(tsDataModel.Data);
            }

            return dataList;
        }

        /// <summary>
        /// Sorts the transaction summary data model list by creation date.
        /// </summary>
        public void SortListByCreateDate()
        {
            // List.Sort is not stable, so models with equal CreateDate may swap places.
            IComparer<TransactionSummaryDataModel> comparer = new TransactionSummaryDataModelComparer<TransactionSummaryDataModel>();
            this.DataModelList.Sort(comparer);
        }


        /// <summary>
        /// For each model in the other list, List.Remove deletes the first element it finds equal
        /// by Equals; models not present are ignored.
        /// </summary>
        public void RemoveTransactionSummaryData(TransactionSummaryDataModelList dataModelList)
        {
            List<TransactionSummaryDataModel> dataModelsList = dataModelList.DataModelList;

            foreach (TransactionSummaryDataModel tsDataModelToAdd in dataModelsList)
            {
                this.DataModelList.Remove(tsDataModelToAdd);
            }
        }

        public void RestoreTransactionSummaryData(TransactionSummaryDataModelList dataModelList)
        {
            List<TransactionSummaryDataModel> dataModelsList = dataModelList.DataModelList;

            foreach (TransactionSummaryDataModel tsDataModelToAdd in dataModelsList)
            {
                DataModelList.Contains(tsDataModelToAdd);
            }
        }

        protected void AddTransactionSummaryDataModelToList(TransactionSummaryDataModel dataModel)
        {
            if (dataModel == null)
            {
                return;
            }

            DataModelList.Add(dataModel);
        }


        /// <summary>
        /// Generic comparer based on Transaction Summary Data Model create datetime.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        internal class TransactionSummaryDataModelComparer<T> : IComparer<T>
        {
            /// <summary>
            /// Orders by CreateDate ascending, so 08:00 comes before 09:30, and ties return 0. If
            /// either argument is not a TransactionSummaryDataModel, 1 is returned, which places x
            /// after y.
            /// </summary>
            int IComparer<T>.Compare(T x, T y)
            {
                TransactionSummaryDataModel tsDataModelX = x as TransactionSummaryDataModel;
                TransactionSummaryDataModel tsDataModelY = y as TransactionSummaryDataModel;

                if (tsDataModelX == null || tsDataModelY == null)
                {
                    return 1;
                }

                int result = tsDataModelX.CreateDate.CompareTo(tsDataModelY.CreateDate);
                if (result != 0)
                {
                    return result;
                }
                return 0;
            }
        }
    }
}
