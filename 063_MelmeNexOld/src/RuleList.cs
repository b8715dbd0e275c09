using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace MelmeNex.Old
{
    /// <summary>
    /// A thin wrapper over List&lt;Rule&gt;. Only Add validates; Insert, AddRange and the indexer
    /// setter store rules without validating them.
    /// </summary>
    public class RuleList : IList<Rule>
    {
        private List<Rule> m_ruleList;

        public RuleList()
        {
            m_ruleList = new List<Rule>();
        }

        /// <summary>
        /// AddRange for rule validation
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<Rule> collection)
        {
            m_ruleList.AddRange(collection);
        }

        /// <summary>
        /// IndexOf for rule validation
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(Rule item)
        {
            return m_ruleList.IndexOf(item);
        }

        /// <summary>
        /// Insert for rule validation
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void Insert(int index, Rule item)
        {
            m_ruleList.Insert(index, item);
        }

        /// <summary>
        /// RemoveAt for rule validation
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            m_ruleList.RemoveAt(index);
        }

        /// <summary>
        /// Item indexer for rule validation
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Rule this[int index]
        {
            get { return m_ruleList[index]; }
            set { m_ruleList[index] = value; }
        }

        /// <summary>
        /// Add, validates rule when added
        /// </summary>
        /// <param name="item"></param>
        public void Add(Rule item)
        {
            m_ruleList.Add(item);
            item.Validate();
        }

        /// <summary>
        /// Clear for rule validation
        /// </summary>
        public void Clear()
        {
            m_ruleList.Clear();
        }

        /// <summary>
        /// Contains for rule validation
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(Rule item)
        {
            return m_ruleList.Contains(item);
        }

        /// <summary>
        /// CopyTo for rule validation
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(Rule[] array, int arrayIndex)
        {
            m_ruleList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Count for rule validation
        /// </summary>
        public int Count
        {
            get { return m_ruleList.Count; }
        }

        /// <summary>
        /// IsReadOnly for rule validation
        /// </summary>
        public bool IsReadOnly
        {
            get { return ((IList<Rule>)m_ruleList).IsReadOnly; }
        }

        /// <summary>
        /// Remove for rule validation
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(Rule item)
        {
            return m_ruleList.Remove(item);
        }

        /// <summary>
        /// GetEnumerator for rule validation
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Rule> GetEnumerator()
        {
            return m_ruleList.GetEnumerator();
        }

        /// <summary>
        /// GetEnumerator for rule validation
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_ruleList.GetEnumerator();
        }

    }
}
