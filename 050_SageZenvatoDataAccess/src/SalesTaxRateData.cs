/*
 * Holds a sales tax rate setup of two percentage rates, a threshold, a tax basis and a formula
 * flag, and computes tax from it. CalculateTax reads only the rates, the threshold and the flag.
 * Equals, GetHashCode and Clone cover all five fields.
 */
using System;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
    [Serializable]
    public class SalesTaxRateData : ICloneable
    {
        private decimal m_rate1;
        private decimal m_rate2;
        private decimal m_rateChangeAt;
        private SalesTaxBasisType m_taxBasis;
        private bool m_usesFormula;        

        public SalesTaxRateData()
        {
        }

        public SalesTaxRateData(decimal rate1, decimal rate2, decimal rateChangeAt, SalesTaxBasisType salesTaxBasis, bool usesFormula)
        {
            m_rate1 = rate1;
            m_rate2 = rate2;
            m_rateChangeAt = rateChangeAt;
            m_taxBasis = salesTaxBasis;
            m_usesFormula = usesFormula;
        }

        public decimal Rate1
        {
            get
            {
                return m_rate1;
            }
            set
            {
                m_rate1 = value;
            }
        }

        public decimal Rate2
        {
            get
            {
                return m_rate2;
            }
            set
            {
                m_rate2 = value;
            }
        }

        public decimal RateChangeAt
        {
            get
            {
                return m_rateChangeAt;
            }
            set
            {
                m_rateChangeAt = value;
            }
        }

        public SalesTaxBasisType TaxBasis
        {
            get
            {
                return m_taxBasis;
            }
            set
            {
                m_taxBasis = value;
            }
        }

        public bool UsesFormula
        {
            get
            {
                return m_usesFormula;
            }
            set
            {
                m_usesFormula = value;
            }
        }

        /// <summary>
        /// The tax on an amount: Rate1 percent, or, with a formula, Rate1 percent up to RateChangeAt
        /// and Rate2 percent on the rest; rounded to the cent.
        /// </summary>
        public decimal CalculateTax(decimal taxableAmount)
        {
            decimal tax;
            // The split applies only when the formula flag is set, the threshold is positive and
            // the amount exceeds it. With Rate1 5, Rate2 3, RateChangeAt 1000 and an amount of
            // 1500, tax is 50 + 15 = 65.00. Without the flag, or with a zero threshold, the same
            // amount gives 1500 × 5 / 100 = 75.00.
            if (UsesFormula && RateChangeAt > 0m && taxableAmount > RateChangeAt)
            {
                tax = RateChangeAt * Rate1 / 100m + (taxableAmount - RateChangeAt) * Rate2 / 100m;
            }
            else
            {
                // An amount equal to the threshold lands here, which gives the same figure the
                // split formula would.
                tax = taxableAmount * Rate1 / 100m;
            }
            // Midpoints round away from zero, so 0.125 becomes 0.13 and -0.125 becomes -0.13, not
            // the banker's 0.12.
            return Math.Round(tax, 2, MidpointRounding.AwayFromZero);
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            SalesTaxRateData p = obj as SalesTaxRateData;

            if (p == null)
                return false;

            return (m_rate1 == p.m_rate1
                    && m_rate2 == p.m_rate2
                    && m_rateChangeAt == p.m_rateChangeAt
                    && m_taxBasis == p.m_taxBasis
                    && m_usesFormula == p.m_usesFormula);
        }

        public override int GetHashCode()
        {
            // The XOR of field hashes keeps equal instances on equal hashes. Decimal hashes depend
            // on value, so 5m and 5.00m hash alike, matching Equals.
            return m_rate1.GetHashCode()
                 ^ m_rate2.GetHashCode()
                 ^ m_rateChangeAt.GetHashCode()
                 ^ m_taxBasis.GetHashCode()
                 ^ m_usesFormula.GetHashCode();
        }

        #region ICloneable Members

        public object Clone()
        {
            return new SalesTaxRateData(m_rate1, m_rate2, m_rateChangeAt, m_taxBasis, m_usesFormula);
        }

        #endregion
    }
}
