/*
 * Holds a customer's payment terms as an immutable value. It wraps the data-access
 * PaymentTermsData and derives a single PaymentTimeFrame from that data's flags. Terms loaded from
 * stored data get a time frame computed from those flags. Terms built from a time frame get their
 * flags set from it. Equality and hashing cover every stored field plus the standard-terms flag,
 * and Clone makes a member-wise copy.
 */
using System;
using System.Diagnostics;

using Sage.Zenvato.Domain.Exceptions;
using pta = Sage.Zenvato.Common;

namespace Sage.Zenvato.Domain.DataTypes
{
    public sealed class PaymentTerms : ICloneable
    {
        #region private members...
        private CompanyContext m_companyContext;
        /// <summary>
        /// Set to false only by the second constructor; the first leaves it at its default of
        /// false, so IsStandardTerms is always false here.
        /// </summary>
        private bool           m_isStandardTerms;
        private Sage.Zenvato.DataAccess.PaymentTermsData m_terms;
        private PaymentTimeFrame m_paymentTimeFrame;
        #endregion


        #region constructors...
        /// <summary>
        /// The order of the checks sets priority when several flags are set: COD wins over
        /// month-end, then prepay, then due days. For example, IsCOD false, IsDueMonthEnd false,
        /// IsPrepay false, DueDays 30 and DayIsActual false gives DueInNumberOfDays. When DueDays
        /// is 0 and no flag is set, no branch matches and PaymentTimeFrame keeps the enum's default
        /// value.
        /// </summary>
        internal PaymentTerms(CompanyContext owningContext, Sage.Zenvato.DataAccess.PaymentTermsData terms)
        {
            m_companyContext = owningContext;
            m_terms = terms;

            if (m_terms.IsCOD)
                PaymentTimeFrame = DataTypes.PaymentTimeFrame.COD;
            else if (m_terms.IsDueMonthEnd)
                PaymentTimeFrame = DataTypes.PaymentTimeFrame.DueAtEndOfNextMonth;
            else if (m_terms.IsPrepay)
                PaymentTimeFrame = DataTypes.PaymentTimeFrame.Prepaid;
            else if (m_terms.DueDays > 0 && m_terms.DayIsActual)
                PaymentTimeFrame = DataTypes.PaymentTimeFrame.DueOnDayOfNextMonth;
            else if (m_terms.DueDays > 0 && !m_terms.DayIsActual)
                PaymentTimeFrame = DataTypes.PaymentTimeFrame.DueInNumberOfDays;
        }

        /// <summary>
        /// PaymentTimeFrame is assigned before the data object is built, and the flags passed to it
        /// are compared against timeFrame itself.
        /// </summary>
        internal PaymentTerms(CompanyContext owningContext, PaymentTimeFrame timeFrame, ushort dueDays, bool useDiscounts,
                              ushort discDays, decimal discPercent, decimal creditLimit, bool chargeInterest)
        {
            m_companyContext = owningContext;

            PaymentTimeFrame = timeFrame;
            // Each of the four flags is a comparison against the single timeFrame, so at most one
            // of them is true. For DueInNumberOfDays all four are false, and the first constructor
            // would read such data back as DueInNumberOfDays only when dueDays is above 0.
            m_terms = new Sage.Zenvato.DataAccess.PaymentTermsData(dueDays, discDays, discPercent, creditLimit, chargeInterest,
                                                                    (timeFrame == DataTypes.PaymentTimeFrame.COD),
                                                                    (timeFrame == DataTypes.PaymentTimeFrame.Prepaid),
                                                                    (timeFrame == DataTypes.PaymentTimeFrame.DueOnDayOfNextMonth),
                                                                    (timeFrame == DataTypes.PaymentTimeFrame.DueAtEndOfNextMonth)
                                                               );

            // Terms built from parts are never standard terms.
            m_isStandardTerms = false;
        }
        #endregion

        internal Sage.Zenvato.DataAccess.PaymentTermsData MyEntity
        {
            get { return m_terms; }
        }

        #region working membership...
        public ushort DueDays
        { 
            [DebuggerStepThrough]
            get { return m_terms.DueDays; }
        }

        public ushort DiscountDays
        { 
            [DebuggerStepThrough]
            get { return m_terms.DiscountDays; }
        }

        public decimal DiscountPercent
        {
            [DebuggerStepThrough]
            get { return m_terms.DiscountPercent; }
        }

        public decimal CreditLimit
        { 
            [DebuggerStepThrough]
            get { return m_terms.CreditLimit; }
        }

        public bool ChargeInterest
        {
            [DebuggerStepThrough]
            get { return m_terms.ChargeInterest; }
        }

        public bool IsStandardTerms
        { 
            [DebuggerStepThrough]
            get { return m_isStandardTerms; }
        }

        public PaymentTimeFrame PaymentTimeFrame
        { 
            [DebuggerStepThrough]
            get { return m_paymentTimeFrame; }
            private set { m_paymentTimeFrame = value; }
        }
        #endregion

        /// <summary>
        /// A non-PaymentTerms argument or null gives false. The four timing flags are compared
        /// through the other's stored data, so two instances match only if their stored flags
        /// match, not merely their derived PaymentTimeFrame.
        /// </summary>
        public override bool Equals(object obj)
        {
            PaymentTerms other = obj as PaymentTerms;
            if (other == null)
                return false;

            // Compares this instance's stored flags with the other's stored flags, matching the
            // parts used by GetHashCode.
            return (m_terms.DueDays == other.DueDays) &&
                   (m_terms.DiscountDays == other.DiscountDays) &&
                   (m_terms.DiscountPercent == other.DiscountPercent) &&
                   (m_terms.CreditLimit == other.CreditLimit) &&
                   (m_terms.ChargeInterest == other.ChargeInterest) &&
                   (m_terms.IsCOD == other.m_terms.IsCOD) &&
                   (m_terms.IsPrepay == other.m_terms.IsPrepay) &&
                   (m_terms.DayIsActual == other.m_terms.DayIsActual) &&
                   (m_terms.IsDueMonthEnd == other.m_terms.IsDueMonthEnd) &&
                   (m_isStandardTerms == other.IsStandardTerms);
        }

        /// <summary>
        /// Combines the same fields that Equals compares, so equal instances hash alike. For
        /// example, DueDays 30 and DiscountDays 10 add 40, the two decimal hashes are added, and
        /// each true flag adds 1.
        /// </summary>
        public override int GetHashCode()
        {
            return m_terms.DueDays +
                   m_terms.DiscountDays +
                   m_terms.DiscountPercent.GetHashCode() +
                   m_terms.CreditLimit.GetHashCode() +
                   (m_terms.ChargeInterest ? 1 : 0) +
                   (m_terms.IsCOD ? 1 : 0) +
                   (m_terms.IsPrepay ? 1 : 0) +
                   (m_terms.DayIsActual ? 1 : 0) +
                   (m_terms.IsDueMonthEnd ? 1 : 0) +
                   (m_isStandardTerms ? 1 : 0);
        }

        public override string ToString()
        {
            return m_terms.ToZenvatoString();
        }

        /// <summary>
        /// A shallow copy: every field value is copied as it stands, and no nested object is
        /// cloned.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
