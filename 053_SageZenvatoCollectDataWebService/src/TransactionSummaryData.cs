/*
 * Defines a monthly transaction total for one company and transaction type, plus
 * TransactionSummaryDataList as its batch container. The constructor stamps CreateDate with the
 * local time, and Equals compares that stamp along with the shared account fields and every
 * summary field. As a result, separately built copies of the same totals usually differ unless
 * CreateDate is assigned.
 */
using System;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    [Serializable]
    public class TransactionSummaryDataList : CollectDataList<TransactionSummaryData>
    {
        /// <summary>
        /// GetRange uses this public parameterless constructor only for the list. The items it
        /// copies into the range are the same references, so their CreateDate values are unchanged.
        /// </summary>
        public TransactionSummaryDataList()
        {
        }
    }

    [Serializable]
    public class TransactionSummaryData : CollectDataBase
    {
        private int m_transMonth;
        private int m_transYear;
        private string m_transType;
        private decimal m_transTotalAmt;
        private int m_transTotalCount;
        private string m_companyGuid;
        private string m_companyName;

        public TransactionSummaryData()
        {
            // DateTime.Now is local time, and a caller that assigns CreateDate afterwards replaces
            // this stamp.
            this.CreateDate = DateTime.Now;
        }
        
        /// <summary>
        /// The month of yearly totals (0 - 11)
        /// </summary>
        public int TransactionMonth
        {
            // The setter does not enforce the stated 0 to 11 range, so any int is stored and
            // compared.
            get { return m_transMonth; }
            set { m_transMonth = value; }
        }

        /// <summary>
        /// The year of transactions
        /// </summary>
        public int TransactionYear
        {
            get { return m_transYear; }
            set { m_transYear = value; }
        }

        public string TransactionType
        {
            get { return m_transType; }
            set { m_transType = value; }
        }

        /// <summary>
        /// Decimal equality is numeric, so 100m and 100.00m match in Equals.
        /// </summary>
        public decimal TransactionTotalAmount
        {
            get { return m_transTotalAmt; }
            set { m_transTotalAmt = value; }
        }

        public int TransactionTotalCount
        {
            get { return m_transTotalCount; }
            set { m_transTotalCount = value; }
        }

        public string CompanyGuid
        {
            get { return m_companyGuid; }
            set { m_companyGuid = value; }
        }

        public string CompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }

        /// <summary>
        /// When the data was written
        /// </summary>
        public DateTime CreateDate
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            // base.Equals rejects null, other runtime types and differing shared fields, so after
            // it passes the cast below cannot yield null.
            if (base.Equals(obj) == false)
                return false;

            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            TransactionSummaryData sum_obj = obj as TransactionSummaryData;
            return (
                 CompanyGuid == sum_obj.CompanyGuid &&
                 CompanyName == sum_obj.CompanyName &&
                 TransactionMonth == sum_obj.TransactionMonth &&
                 TransactionYear == sum_obj.TransactionYear &&
                 TransactionType == sum_obj.TransactionType &&
                 TransactionTotalAmount == sum_obj.TransactionTotalAmount &&
                 TransactionTotalCount == sum_obj.TransactionTotalCount &&
                 CreateDate == sum_obj.CreateDate);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
