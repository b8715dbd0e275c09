/*
 * Models payroll records in two layers: the abstract PayrollData carries per-employee, per-company
 * payment fields, and PayrollTransacData adds cheque-level details such as reference, gross amount
 * and revision number. PayrollDataList batches them as PayrollData, so it holds derived instances
 * like PayrollTransacData. Equality runs down the chain: PayrollTransacData.Equals calls
 * PayrollData.Equals, which calls CollectDataBase.Equals, and each level adds its own fields, so
 * every level must agree for two records to match.
 */
using System;

namespace Sage.Zenvato.CollectData.WebService.Data
{
    [Serializable]
    public class PayrollDataList : CollectDataList<PayrollData>
    {
        /// <summary>
        /// GetRange in CollectDataList creates sub-ranges by invoking this public parameterless
        /// constructor through reflection, so ranges stay PayrollDataList instances. Adding another
        /// constructor must not remove this one.
        /// </summary>
        public PayrollDataList()
        {
        }
    }
    
    /// <summary>
    /// Abstract, so only subclasses are ever stored. The exact-type check in Equals keeps instances
    /// of different subclasses from ever matching, even when every shared field agrees.
    /// </summary>
    [Serializable]
    public abstract class PayrollData : CollectDataBase
    {

        private int m_empRecNum = 0;
        private string m_companyGuid;
        private string m_companyName;
        private string m_empName;
        /// <summary>
        /// Kept as text rather than DateTime, so Equals compares it character by character, and the
        /// same day written in two formats does not match.
        /// </summary>
        private string m_chequeDate;
        private decimal m_netAmt;
        private DateTime m_processDate;
        private string m_status;
       
        public int EmployeeRecordNumber
        {
            get { return m_empRecNum; }
            set { m_empRecNum = value; }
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

        public string EmployeeName
        {
            get { return m_empName; }
            set { m_empName = value; }
        }

        public string ChequeDate
        {
            get { return m_chequeDate; }
            set { m_chequeDate = value; }
        }

        public decimal NetAmount
        {
            get { return m_netAmt; }
            set { m_netAmt = value; }
        }

        public DateTime ProcessDate
        {
            get { return m_processDate; }
            set { m_processDate = value; }
        }

        public string Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public bool Recovered
        {
            get;
            set;
        }

        public bool NeedsToken
        {
            get;
            set;
        }

        public override bool Equals(object obj)
        {
            // Covers null, reference and exact-type checks plus the shared account fields. When it
            // returns true, obj is non-null and of this exact type, so the cast below succeeds.
            if (base.Equals(obj) == false)
                return false;

            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            PayrollData payr_obj = obj as PayrollData;
            // NetAmount compares decimals numerically, so 10.5m and 10.50m match even though their
            // scales differ. ProcessDate compares Ticks only and ignores DateTimeKind.
            return (
                 EmployeeRecordNumber == payr_obj.EmployeeRecordNumber &&
                 CompanyGuid == payr_obj.CompanyGuid &&
                 CompanyName == payr_obj.CompanyName &&
                 EmployeeName == payr_obj.EmployeeName &&
                 ChequeDate == payr_obj.ChequeDate &&
                 NetAmount == payr_obj.NetAmount &&
                 ProcessDate == payr_obj.ProcessDate &&
                 Status == payr_obj.Status &&
                 Recovered == payr_obj.Recovered &&
                 NeedsToken == payr_obj.NeedsToken);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Extends PayrollData with cheque-level fields. Its Equals compares these fields only after
    /// PayrollData.Equals has matched every inherited field.
    /// </summary>
    [Serializable]
    public class PayrollTransacData : PayrollData
    {
        private string m_ref;
        private string m_manualCal;
        private decimal m_grossAmt;
        private int m_revisionNum =0;
        private string m_empID;
        private bool m_forDposit = false;

        
        public PayrollTransacData()
        {
        }

        public string Reference
        {
            get { return m_ref; }
            set { m_ref = value; }
        }

        /// <summary>
        /// A string rather than a bool, so Equals matches it exactly as text, case included.
        /// </summary>
        public string IsManualCalc
        {
            get { return m_manualCal; }
            set { m_manualCal = value; }
        }

        /// <summary>
        /// GUIDs held as text compare ordinally in Equals, so the same GUID written in upper case
        /// and in lower case counts as different.
        /// </summary>
        public string CheckGuid
        {
            get;
            set;
        }

        public string VoidedCheckGUID
        {
            get;
            set;
        }

        public decimal GrossAmount
        {
            get { return m_grossAmt; }
            set { m_grossAmt = value; }
        }

        public int RevisionNumber
        {
            get { return m_revisionNum; }
            set { m_revisionNum = value; }
        }

        public string EmployeeID
        {
            get { return m_empID; }
            set { m_empID = value; }
        }

        /// <summary>
        /// Collect data does not yet use this field
        /// </summary>
        public bool DirectDeposit
        {
            get { return m_forDposit; }
            set { m_forDposit = value; }
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Runs PayrollData.Equals, which in turn runs CollectDataBase.Equals, so reaching the
            // lines below means every inherited field has already matched.
            if (base.Equals(obj) == false)
                return false;

            if (obj == null)
                return false;

            if (object.ReferenceEquals(this, obj))
                return true;

            if (GetType() != obj.GetType())
                return false;

            PayrollTransacData payr_obj = obj as PayrollTransacData;
            // DirectDeposit still takes part here, so two records that differ only in that flag
            // are unequal.
            return (
                 Reference == payr_obj.Reference &&
                 IsManualCalc == payr_obj.IsManualCalc &&
                 CheckGuid == payr_obj.CheckGuid &&
                 VoidedCheckGUID == payr_obj.VoidedCheckGUID &&
                 GrossAmount == payr_obj.GrossAmount &&
                 RevisionNumber == payr_obj.RevisionNumber &&
                 EmployeeID == payr_obj.EmployeeID &&
                 DirectDeposit == payr_obj.DirectDeposit &&
                 NeedsToken == payr_obj.NeedsToken);
        }
     }
}
