using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// New revisions of bills of materials, gathered to be saved together. Like <see cref="BOMHist"/>
    /// it has no table class to load from; saving stores each revision added.
    /// </summary>
    public class BOMHistList : IEnumerable<BOMHist>
    {
        private readonly List<BOMHist> m_items = new List<BOMHist>();

        public int Add(BOMHist entity)
        {
            m_items.Add(entity);
            return m_items.Count - 1;
        }

        public int Count
        {
            get { return m_items.Count; }
        }

        public void Save()
        {
            foreach (BOMHist item in m_items)
            {
                item.Save();
            }
        }

        public IEnumerator<BOMHist> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
