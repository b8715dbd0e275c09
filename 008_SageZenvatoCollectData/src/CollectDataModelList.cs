using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.CollectData.Common;

namespace Sage.Zenvato.CollectData
{
    /// <summary>
    /// The collect data model list represents a list of models that will be used by the collect manager to collect data. Each collect manager should have a 
    /// collect data model list.
    /// </summary>
    /// <typeparam name="T">Type of list to store in the list of data models.CollectDataModel list.</typeparam>
    public abstract class CollectDataModelList<T> : ICollectDataModelList where T : CollectDataModel
    {
        #region Fields & Properties
        List<T> m_dataModelList;

        /// <summary>
        /// Instance data object
        /// </summary>
        internal Sage50InstanceData InstanceData { get; set; }

        /// <summary>
        /// Retrieve the data model list...
        /// </summary>
        protected List<T> DataModelList
        {
            get
            {
                if(m_dataModelList==null)
                {
                    m_dataModelList= new List<T>();
                }
                return m_dataModelList;
            }
        }
        #endregion

        /// <summary>
        /// Abstract function to assign the right collect data model list..
        /// </summary>
        /// <returns></returns>
        public abstract WebService.Data.CollectData.IWebServiceData GetData();


        /// <summary>
        /// Constructor
        /// </summary>
        public CollectDataModelList(Sage50InstanceData inst)
        {
            InstanceData = inst;
        }
        public bool HasData {
            get{
            // Lazy creation means a list never holds a null inner list, so HasData and DataCount
            // are never null-checked.
            return DataModelList.Count>0;
            }
        }

        /// <summary>
        /// Retrieve the size of the collect data model list.
        /// </summary>
        public int DataCount
        {
            get
            {
                return DataModelList.Count;
            }
        }
        /// <summary>
        /// Clear the data...
        /// </summary>
        public void ClearData()
        {
            DataModelList.Clear();
        }
        /// <summary>
        /// Verify that each item in the list is valid to be sent to the collection list.
        /// </summary>
        /// <returns></returns>
        public bool ValidateModelData()
        {
            foreach (T item in DataModelList)
            {
                if (item.ValidateModelData() == false)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Add Data Model to the list. 
        /// </summary>
        /// <param name="dataModel"></param>
        public void AddDataModel(T dataModel)
        {
            // Null entries are ignored. Duplicates, judged by the model's Equals, are added only
            // once.
            if (dataModel == null)
            {
                return;
            }

            if (DataModelList.Contains(dataModel) == false)
            {
                DataModelList.Add(dataModel);
            }
        }

        /// <summary>
        /// Add data model list
        /// </summary>
        /// <param name="dataModelList"></param>
        public void AddDataModelList(CollectDataModelList<T> dataModelList)
        {
            if (dataModelList == null)
            {
                return;
            }

            foreach (T data in dataModelList.DataModelList)
            {
                AddDataModel(data);
            }
        }

        /// <summary>
        /// REmove Data Model from the data model list
        /// </summary>
        /// <param name="dataModelList"></param>
        public void RemoveDataModelList(CollectDataModelList<T> dataModelList)
        {
            if (dataModelList == null)
            {
                return;
            }
            foreach (T data in dataModelList.DataModelList)
            {
                // Remove takes out only the first equal entry. That is enough because AddDataModel
                // keeps entries unique.
                DataModelList.Remove(data);
            }
        }

        /// <summary>
        /// Check if the collect data model has the object...
        /// </summary>
        /// <param name="dataModel"></param>
        /// <returns></returns>
        public bool HasDataModel(T dataModel)
        {
            return (DataModelList.Contains(dataModel));
        }

        /// <summary>
        /// Retrieve the Collect Data Model...
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public T GetDataModel(int index)
        {
            // An index past the end returns null instead of throwing. A negative index still
            // throws.
            if (index >= DataModelList.Count)
            {
                return null;
            }
            else
            {
                return (DataModelList[index]);
            }
        }
    }
}
