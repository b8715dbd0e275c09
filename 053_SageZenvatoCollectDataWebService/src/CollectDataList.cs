using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.CollectData.WebService.Data.CollectData;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    /// <summary>
    /// This is a proxy for the List[]
    /// </summary>
    [Serializable]
    public class CollectDataList<T> : IWebServiceData
    {
        /// <summary>
        /// Needed so that GetRange can rebuild the runtime type through reflection. Subclasses must
        /// also keep a public parameterless constructor.
        /// </summary>
        public CollectDataList()
        {
        }

        private List<T> m_dataList;

        /// <summary>
        /// This List[] reference must be present
        /// </summary>
        public List<T> DataList
        {
            // The list is created lazily, so this getter never returns null, even after the setter
            // was given null.
            get 
            {
                if (m_dataList == null)
                {
                    m_dataList = new List<T>();
                }

                return m_dataList; 
            }
            set 
            { 
                m_dataList = value; 
            }
        }

        /// <summary>
        /// Proxy method
        /// </summary>
        /// <param name="data">A single item</param>
        public void AddData(T data)
        {
            // Null items are skipped, so the list never gains null entries through this overload.
            if (data == null)
            {
                return;
            }

            this.DataList.Add(data);
        }

        /// <summary>
        /// Proxy method
        /// </summary>
        /// <param name="data">List to add</param>
        public void AddData(List<T> data)
        {
            // A null list is ignored. Null items inside a non-null list are still added.
            if (data == null)
            {
                return;
            }
            this.DataList.AddRange(data);
        }

        /// <summary>
        /// Proxy method
        /// </summary>
        /// <param name="data">List of items to remove</param>
        public void RemoveData(List<T> data)
        {
            if (data == null)
            {
                return;
            }

            // Each item removes only its first match found by Equals, so duplicates in the batch
            // need one entry per copy to remove.
            foreach (T item in data)
            {
                this.DataList.Remove(item);
            }
        }

        /// <summary>
        /// Proxy method
        /// </summary>
        public void ClearData()
        {
            this.DataList.Clear();
        }

        /// <summary>
        /// The numbers of lists in collection
        /// </summary>
        public int Count
        {
            get
            {
                return this.DataList.Count;
            }
        }

        /// <summary>
        /// Returns a new list of the same runtime type holding count items from beginIndex. For
        /// example, 10 items with GetRange(4, 3) gives items 4, 5 and 6.
        /// </summary>
        public IWebServiceData GetRange(int beginIndex, int count)
        {
              // When fewer items exist than were requested, the same instance is returned rather
              // than a copy, whatever beginIndex is.
              if (this.DataList.Count < count)
                return this;

              // Reflection on the runtime type lets an ErrorDataList come back as an ErrorDataList
              // rather than the generic base.
              System.Reflection.ConstructorInfo con = this.GetType().GetConstructor(Type.EmptyTypes);

              CollectDataList<T> range = con.Invoke(new object[] { }) as CollectDataList<T>;

              // List.GetRange throws when beginIndex plus count runs past the end of the list.
              range.AddData(this.DataList.GetRange(beginIndex, count));

              return range;
        }

    }
}
