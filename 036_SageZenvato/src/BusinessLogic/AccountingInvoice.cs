using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    public abstract partial class AccountingInvoice : Invoice
    {
        public AccountingInvoice()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(AccountingInvoiceDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public AccountingInvoice(ITracksChanges parent, string parentPropertyName, AccountingInvoiceDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new AccountingInvoiceDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as AccountingInvoiceDHO; }
        }

        public DateTime? DateDue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DateDue; }
            set
            {
                if (DateDue != value)
                {
                    PrePropertySet("DateDue", DateDue, value);
                    try
                    {
                        MyDHO.DateDue = value;
                    }
                    finally
                    {
                        PostPropertySet("DateDue", value);
                    }
                }
            }
        }

        private PaymentTermsData m_terms;

        /// <summary>
        /// What is still owed on the invoice.
        /// </summary>
        public decimal AmountDue
        {
            get { return MainAmount - AmountPaid; }
        }

        /// <summary>
        /// Takes the payment terms of the invoice's customer (the receivables defaults' terms
        /// when the customer uses the standard terms): the terms text, the discount date and,
        /// when <paramref name="updateDueDate"/> is set, the due date, all counted from the
        /// invoice date.
        /// </summary>
        public void UpdatePaymentTerms(bool updateDueDate)
        {
            m_terms = CustomerTerms();
            if (m_terms == null)
                return;

            DateTime date = LedgerKey.Date;
            TermsDescription = DescribeTerms(m_terms);
            if (updateDueDate)
                DateDue = DueDate(m_terms, date);
            Discountdate = (m_terms.DiscountPercent != 0m && !m_terms.IsCOD && !m_terms.IsPrepay)
                ? (DateTime?)date.AddDays(m_terms.DiscountDays)
                : null;
        }

        /// <summary>
        /// The early-payment discount on <paramref name="amount"/> under the terms last taken
        /// (none without a discount date).
        /// </summary>
        public void UpdateDiscountAmount(decimal amount)
        {
            if (m_terms == null)
                m_terms = CustomerTerms();
            DiscountAmount = (m_terms == null || Discountdate == null)
                ? 0m
                : Math.Round(amount * m_terms.DiscountPercent / 100m, Currency.CurrencyPrecision, MidpointRounding.AwayFromZero);
        }

        private PaymentTermsData CustomerTerms()
        {
            int customerRecordNumber = LedgerKey.RecordNumber;
            if (customerRecordNumber == 0 || !Customer.DoesCustomerExist(customerRecordNumber))
                return null;
            Customer customer = new Customer(new KeyInfo<int>(customerRecordNumber));
            return customer.UseStandardTerms ? ARDefaults.Instance.Terms : customer.PaymentTerms;
        }

        /// <summary>
        /// The due date: the invoice date for C.O.D. and prepaid terms, the given day of the next
        /// month for terms in actual days, the end of the month, or the date plus the due days.
        /// </summary>
        private static DateTime DueDate(PaymentTermsData terms, DateTime date)
        {
            if (terms.IsCOD || terms.IsPrepay)
                return date;
            if (terms.DayIsActual)
            {
                DateTime nextMonth = date.AddMonths(1);
                return new DateTime(nextMonth.Year, nextMonth.Month, Math.Min(Math.Max((int)terms.DueDays, 1), DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month)));
            }
            if (terms.IsDueMonthEnd)
                return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
            return date.AddDays(terms.DueDays);
        }

        /// <summary>
        /// The terms as the lists write them: "C.O.D", "Prepaid", or an optional discount part
        /// ("2% 10, ") before "Net 30 Days", "Net 15th Next Month", "Due at end of Month" or
        /// "Net Due".
        /// </summary>
        private static string DescribeTerms(PaymentTermsData terms)
        {
            if (terms.IsCOD)
                return "C.O.D";
            if (terms.IsPrepay)
                return "Prepaid";

            string text = String.Empty;
            if (terms.DiscountPercent != 0m &&
                (terms.DayIsActual || terms.IsDueMonthEnd || (terms.DiscountDays != 0 && terms.DueDays > terms.DiscountDays)))
            {
                text = Math.Round(terms.DiscountPercent, 2).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "% " + terms.DiscountDays +
                    (terms.DayIsActual ? " Day" + (terms.DiscountDays != 1 ? "s" : String.Empty) : String.Empty) + ", ";
            }

            if (terms.IsDueMonthEnd)
                return text + "Due at end of Month";
            if (terms.DueDays == 0)
                return text + "Net Due";
            if (terms.DayIsActual)
            {
                string suffix;
                switch (terms.DueDays)
                {
                    case 1: case 21: suffix = "st"; break;
                    case 2: case 22: suffix = "nd"; break;
                    case 3: case 23: suffix = "rd"; break;
                    default: suffix = "th"; break;
                }
                return text + "Net " + terms.DueDays + suffix + (terms.DiscountPercent == 0m ? " of" : String.Empty) + " Next Month";
            }
            return text + "Net " + terms.DueDays + " Day" + (terms.DiscountDays != 1 ? "s" : String.Empty);
        }

    }
}
