/*
 * Pairs a sales type name with two tax flags as a serializable value supporting equality and
 * cloning. Equals and GetHashCode use all three fields.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
    /// <summary>
    /// This class holds tax criteria data for a sales type.
    /// </summary>
    [Serializable]
    public class SalesTypeDetailData : ICloneable
    {
        private string m_salesTypeName;
        private bool m_taxable;
        private bool m_taxableIn;

        /// <summary>
        /// Leaves the name null and both flags false.
        /// </summary>
        public SalesTypeDetailData()
        {
        }

        public SalesTypeDetailData(string salesTypeName, bool taxable, bool taxableIn)
        {
            m_salesTypeName = salesTypeName;
            m_taxable = taxable;
            m_taxableIn = taxableIn;
        }

        /// <summary>
        /// The name of the sales type.
        /// </summary>
        public string SalesTypeName
        {
            get { return m_salesTypeName; }
            set { m_salesTypeName = value; }
        }

        public bool Taxable
        {
            get { return m_taxable; }
            set { m_taxable = value; }
        }

        public bool TaxableIn
        {
            get { return m_taxableIn; }
            set { m_taxableIn = value; }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            SalesTypeDetailData p = obj as SalesTypeDetailData;

            if (p == null)
                return false;

            // Names compare ordinally and case-sensitively, and two null names are equal.
            return (m_salesTypeName == p.m_salesTypeName
                    && m_taxable == p.m_taxable
                    && m_taxableIn == p.m_taxableIn);
        }

        public override int GetHashCode()
        {
            // The flags map to separate bits 1 and 2, so the four flag combinations under one name
            // give four different hashes. A null name contributes 0.
            return (m_salesTypeName == null ? 0 : m_salesTypeName.GetHashCode()) ^ (m_taxable ? 1 : 0) ^ (m_taxableIn ? 2 : 0);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new SalesTypeDetailData(m_salesTypeName, m_taxable, m_taxableIn);
        }

        #endregion
    }
}
