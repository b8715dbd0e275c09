/*
 * Defines a per-company activity record (company identity and address, a business number, process
 * and create dates, and yearly counts per transaction category), plus SanMeterDataList as its
 * batch container. Equality first defers to CollectDataBase for the shared account fields. It then
 * compares the company name, GUID, address and business number, both dates, all ten counters and
 * DataStatus.
 */
using System;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    [Serializable]
    public class SanMeterDataList : CollectDataList<SanMeterData>
    {
        /// <summary>
        /// CollectDataList.GetRange invokes this public parameterless constructor through
        /// reflection to build each sub-range, so ranges come back as SanMeterDataList. Any added
        /// constructor must leave this one in place.
        /// </summary>
        public SanMeterDataList()
        {
        }
    }
    
    [Serializable]
    public class SanMeterData : CollectDataBase
    {
        private string m_companyGuid;
        private string m_origGuid;
        private string m_companyName;
        private string m_street1;
        private string m_street2;
        private string m_city;
        private string m_provState;
        private string m_country;
        private string m_postZip;
        private string m_businessNumber;
        private DateTime m_processDate;
        /// <summary>
        /// The counters start at zero, the same as the int default, and their setters accept any
        /// int, negative values included.
        /// </summary>
        private int m_generalCount = 0;
        private int m_bankRecCount = 0;
        private int m_purchaseCount = 0;
        private int m_paymentCount = 0;
        private int m_salesCount = 0;
        private int m_receiptCount = 0;
        private int m_payrollCount = 0;
        private int m_inventAdjCount = 0;
        /// <summary>
        /// An integer code whose setter has no range check; Equals compares it as a plain number.
        /// </summary>
        private int m_dataStatus = 0;

        public SanMeterData()
        {
        }
        
        public string CompanyGuid
        {
            get { return m_companyGuid; }
            set { m_companyGuid = value; }
        }

        /// <summary>
        /// The Offline company GUID
        /// </summary>
        public string OrigGuid
        {
            get { return m_origGuid; }
            set { m_origGuid = value; }
        }

        public string CompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }

        public string Street1
        {
            get { return m_street1; }
            set { m_street1 = value; }
        }

        public string Street2
        {
            get { return m_street2; }
            set { m_street2 = value; }
        }

        public string City
        {
            get { return m_city; }
            set { m_city = value; }
        }

        public string ProvState
        {
            get { return m_provState; }
            set { m_provState = value; }
        }

        public string Country
        {
            get { return m_country; }
            set { m_country = value; }
        }

        public string PostZip
        {
            get { return m_postZip; }
            set { m_postZip = value; }
        }

        /// <summary>
        /// The GSY company ID
        /// </summary>
        public string BusinessNumber
        {
            get { return m_businessNumber; }
            set { m_businessNumber = value; }
        }

        public DateTime ProcessDate
        {
            get { return m_processDate; }
            set { m_processDate = value; }
        }

        /// <summary>
        /// Database attribute create date
        /// </summary>
        public DateTime CreateDate
        {
            // Nothing here sets it on construction, unlike TransactionSummaryData, so it stays
            // DateTime.MinValue until assigned, and that value still takes part in Equals.
            get;
            set;
        }


        /// <summary>
        /// Yearly totals of transactions
        /// </summary>
        public int GeneralCount
        {
            get { return m_generalCount; }
            set { m_generalCount = value; }
        }

        public int BankRecCount
        {
            get { return m_bankRecCount; }
            set { m_bankRecCount = value; }
        }

        public int SalesCount
        {
            get { return m_salesCount; }
            set { m_salesCount = value; }
        }

        /// <summary>
        /// An auto-property with no explicit backing field. It starts at 0 like the field-backed
        /// counters and is compared in Equals in the same way.
        /// </summary>
        public int CreditMemoCount
        {
            get;
            set;
        }

        public int ReceiptCount
        {
            get { return m_receiptCount; }
            set { m_receiptCount = value; }
        }

        public int PurchaseCount
        {
            get { return m_purchaseCount; }
            set { m_purchaseCount = value; }
        }

        public int PaymentsCount
        {
            get { return m_paymentCount; }
            set { m_paymentCount = value; }
        }

        public int PayrollCount
        {
            get { return m_payrollCount; }
            set { m_payrollCount = value; }
        }

        public int AssembliesCount
        {
            get;
            set;
        }

        public int InventAdjustCount
        {
            get { return m_inventAdjCount; }
            set { m_inventAdjCount = value; }
        }

        public int DataStatus
        {
            get { return m_dataStatus; }
            set { m_dataStatus = value; }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Handles null, reference and exact-type checks and the shared account fields. After
            // it returns true, obj is a non-null SanMeterData, so the checks below pass and the
            // cast succeeds.
            if (base.Equals(obj) == false)
                return false;

            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            SanMeterData san_obj = obj as SanMeterData;
            // Strings compare ordinally and case-sensitively, so a Street1 of "main st" against
            // "Main St" makes two records unequal. ProcessDate and CreateDate compare by Ticks
            // only, so a differing DateTimeKind alone does not separate them.
            return (
                 CompanyGuid == san_obj.CompanyGuid &&
                 CompanyName == san_obj.CompanyName &&
                 Street1 == san_obj.Street1 &&
                 Street2 == san_obj.Street2 &&
                 City == san_obj.City &&
                 ProvState == san_obj.ProvState &&
                 Country == san_obj.Country &&
                 PostZip == san_obj.PostZip &&
                 BusinessNumber == san_obj.BusinessNumber &&
                 ProcessDate == san_obj.ProcessDate &&
                 GeneralCount == san_obj.GeneralCount &&
                 BankRecCount == san_obj.BankRecCount &&
                 CreditMemoCount == san_obj.CreditMemoCount &&
                 PurchaseCount == san_obj.PurchaseCount &&
                 PaymentsCount == san_obj.PaymentsCount &&
                 SalesCount == san_obj.SalesCount &&
                 ReceiptCount == san_obj.ReceiptCount &&
                 PayrollCount == san_obj.PayrollCount &&
                 AssembliesCount == san_obj.AssembliesCount &&
                 InventAdjustCount == san_obj.InventAdjustCount &&
                 CreateDate == san_obj.CreateDate &&
                 DataStatus == san_obj.DataStatus);
        }
    }
}
