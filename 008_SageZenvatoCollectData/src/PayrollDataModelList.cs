/*
 * Models payroll transaction records and their lists. PayrollDataModelList builds models from a
 * PayrollDataList through the abstract CreateDataModel factory, turns them back into a
 * PayrollDataList in GetData, and can sort them by process date. PayrollDataModel forwards the
 * shared payroll fields to a PayrollData object and validates them against fixed length limits and
 * numeric formats. PayrollTransacDataModel adds transaction fields and checks on top of that, and
 * PayrollTransacDataModelList is the factory that pairs the two. Each ValidateModelData runs its
 * parent's checks first, so a record must pass every level.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sage.Zenvato.CollectData.WebService.Data;
using Sage.Zenvato.CollectData.Common;

namespace Sage.Zenvato.CollectData
{
    public abstract class PayrollDataModelList : CollectDataModelList<PayrollDataModel>
    {
        #region Logic members
        /// <summary>
        /// The Status strings in PayrollDataModel are checked against these values, so only "0"
        /// (Invalid) through "4" (Deleted) are accepted.
        /// </summary>
        public enum TransactionStatus { Invalid = 0, Original, Reversed, Adjusted, Deleted};

        /// <summary>
        /// Orders models by ProcessDate for SortListByProcessDate. Arguments are cast with "as", so
        /// Compare returns 1 whenever either one is not a PayrollDataModel.
        /// </summary>
        internal class PayrollDataModelComparer<T> : IComparer<T>
        {
            int IComparer<T>.Compare(T x, T y)
            {
                PayrollDataModel tranData1 = x as PayrollDataModel;
                PayrollDataModel tranData2 = y as PayrollDataModel;

                if ((tranData1 == null) || (tranData2 == null))
                {
                    return 1;
                }
               

                // Equal process dates return 0. List.Sort is not stable, so records that share a
                // date may come out in any order.
                Int32 result = tranData1.ProcessDate.CompareTo(tranData2.ProcessDate);
                if (result != 0)
                {
                    return result;
                }

                return 0;
            }
        }
        #endregion

        /// <summary>
        /// Factories supplied by the subclass. The constructor below calls the data overload while
        /// the base part is still being constructed, so an override must not depend on fields set
        /// in the subclass constructor body.
        /// </summary>
        protected abstract PayrollDataModel CreateDataModel();
        protected abstract PayrollDataModel CreateDataModel(PayrollData data);

        public PayrollDataModelList(Sage50InstanceData inst) : base(inst)
        {
        }

        public PayrollDataModelList(PayrollDataList dataList, Sage50InstanceData inst) : 
            base(inst)
        {
            // A null source leaves the list empty instead of throwing.
            if (dataList == null)
            {
                return;
            }

            foreach (PayrollData data in dataList.DataList)
            {
                // The factory result is added exactly as returned. PayrollTransacDataModelList's
                // version returns null for records that are not PayrollTransacData.
                DataModelList.Add(CreateDataModel(data));
            }
        }

        public override CollectData.WebService.Data.CollectData.IWebServiceData GetData()
        {
            // Builds a fresh PayrollDataList in current list order, so calling
            // SortListByProcessDate first gives date-ordered output.
            PayrollDataList dataList = new PayrollDataList();
            foreach (PayrollDataModel data in DataModelList)
            {
                dataList.AddData(data.Data);
            }

            return dataList;
        }

        public void SortListByProcessDate()
        {
            // Sorts DataModelList in place, changing the order that GetData later follows.
            IComparer<PayrollDataModel> comparer = new PayrollDataModelComparer<PayrollDataModel>();
            DataModelList.Sort(comparer);
        }
    }

    /// <summary>
    /// Concrete list whose factories produce PayrollTransacDataModel objects, each given the
    /// instance data held by the base list.
    /// </summary>
    public class PayrollTransacDataModelList : PayrollDataModelList
    {
        public PayrollTransacDataModelList(Sage50InstanceData inst) : base(inst)
        {
        }

        public PayrollTransacDataModelList(PayrollDataList data, Sage50InstanceData inst) : base(data, inst)
        {
        }

        protected override PayrollDataModel CreateDataModel()
        {
            return new PayrollTransacDataModel(InstanceData);
        }

        protected override PayrollDataModel CreateDataModel(PayrollData data)
        {
            // Only PayrollTransacData can be wrapped here; any other PayrollData subtype yields
            // null.
            PayrollTransacData ptData = data as PayrollTransacData;
            if (ptData == null)
            {
                return null;
            }

            return new PayrollTransacDataModel(ptData, InstanceData);
        }
    }

    public abstract class PayrollDataModel : CollectDataModel
    {
        public PayrollDataModel(Sage50InstanceData inst) : base(inst)
        {
        }

        /// <summary>
        /// Copies each shared payroll field through the properties into the Data set up by the base
        /// constructor.
        /// </summary>
        public PayrollDataModel(PayrollData data, Sage50InstanceData inst):
            base(data, inst)
        {
            EmployeeRecordNumber = data.EmployeeRecordNumber;
            CompanyGuid = data.CompanyGuid;
            CompanyName = data.CompanyName;
            EmployeeName = data.EmployeeName;
            ChequeDate = data.ChequeDate;
            NetAmount = data.NetAmount;
            ProcessDate = data.ProcessDate;
            Status = data.Status;
            Recovered = data.Recovered;
            NeedsToken = data.NeedsToken;
        }

        #region Constant members
        // "the length of employee's first name plus a space plus last name". 
        public static int EmployeeNameLength { get { return 256; } }
        // The length of tblPayrollCode.psCheckNumber column in Employee Database
        public static int ReferenceLength { get { return 20; } }

        /// <summary>
        /// Upper length bounds used by the validators below. A value exactly at its limit passes,
        /// and one character longer fails.
        /// </summary>
        public static int CompanyGuidLength { get { return 42; } }
        public static int CompanyNameLength { get { return 39; } }
        public static int EmployeeIDLength { get { return 20; } }

        #endregion

        #region properties
        public Int32 EmployeeRecordNumber
        {
            get
            {
                return Data.EmployeeRecordNumber;
            }
            set
            {
                Data.EmployeeRecordNumber = value;
            }
        }

        public String CompanyGuid
        {
            get
            {
                return Data.CompanyGuid;
            }
            set
            {
                Data.CompanyGuid = value;
            }
        }

        public String CompanyName
        {
            get
            {
                return Data.CompanyName;
            }
            set
            {
                Data.CompanyName = value;
            }
        }

        public String EmployeeName
        {
            get
            {
                return Data.EmployeeName;
            }
            set
            {
                Data.EmployeeName = value;
            }
        }

        public String ChequeDate
        {
            get
            {
                return Data.ChequeDate;
            }
            set
            {
                Data.ChequeDate = value;
            }
        }

        public Decimal NetAmount
        {
            get
            {
                return Data.NetAmount;
            }
            set
            {
                Data.NetAmount = value;
            }
        }

        public DateTime ProcessDate
        {
            get
            {
                return Data.ProcessDate;
            }
            set
            {
                Data.ProcessDate = value;
            }
        }

        public String Status
        {
            get
            {
                return Data.Status;
            }
            set
            {
                Data.Status = value;
            }
        }

        public Boolean Recovered
        {
            get
            {
                return Data.Recovered;
            }
            set
            {
                Data.Recovered = value;
            }
        }

        public Boolean NeedsToken
        {
            get
            {
                return Data.NeedsToken;
            }
            set
            {
                Data.NeedsToken = value;
            }
        }

        /// <summary>
        /// Typed view of the base Data. The "as" cast yields null if base.Data is not a
        /// PayrollData, and the property accessors above then throw NullReferenceException.
        /// </summary>
        public new PayrollData Data
        {
            get { return base.Data as PayrollData; }
            set { base.Data = value; }
        }
        #endregion

        #region Function members
        public override bool ValidateModelData()
        {
            // The base checks run first, and && stops at the first failure. For example, a null
            // CompanyGuid returns false before the employee, cheque or status fields are examined.
            return base.ValidateModelData()
                    && ValidateCompanyGuid()
                    && ValidateCompanyName()
                    && ValidateEmployeeRecordNumber()
                    && ValidateEmployeeName()
                    && ValidateChequeDate()
                    && ValidateProcessDate()
                    && ValidateStatus();
        }

        protected override void Initialize(Sage50InstanceData inst)
        {
            base.Initialize(inst);
            // Company identity comes from the instance data. A freshly initialized model therefore
            // passes the company checks whenever those instance values are non-null and within
            // CompanyGuidLength and CompanyNameLength.
            CompanyGuid = inst.CompanyGuid;
            CompanyName = inst.CompanyName;
        }

        #region Internal validation functions
        protected bool ValidateCompanyGuid()
        {
            if (CompanyGuid == null)
            {
                return false;
            }

            if (CompanyGuid.Length > CompanyGuidLength)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateCompanyName()
        {
            if (CompanyName == null)
            {
                return false;
            }

            if (CompanyName.Length > CompanyNameLength)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zero is accepted; only negative record numbers fail.
        /// </summary>
        protected bool ValidateEmployeeRecordNumber()
        {
            return (EmployeeRecordNumber >= 0);
        }

        protected bool ValidateEmployeeName()
        {
            if (EmployeeName == null)
            {
                return false;
            }

            if (EmployeeName.Length > EmployeeNameLength)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateChequeDate()
        {
            if (ChequeDate == null)
            {
                return false;
            }

            // Length is measured before trimming, so surrounding spaces count toward the
            // DateFormat length even though the parse below ignores them.
            if (ChequeDate.Length > DateFormat.Length)
            {
                return false;
            }

            Double chequeDateNumber = new Double();
            // ChequeDate must be numeric text: " 123 " trims to "123" and passes, while "abc"
            // fails. Double.TryParse uses the current culture, so decimal and group separators
            // follow the machine settings.
            if (!Double.TryParse(ChequeDate.Trim(), out chequeDateNumber))
            {
                return false;
            }
            return true;
        }

        protected bool ValidateProcessDate()
        {
            DateTime dt = ProcessDate;
            return true;
        }

        protected bool ValidateStatus()
        {
            if (Status == null)
            {
                return false;
            }

            // Status is a numeric string. "2" parses and matches Reversed, "7" parses but is not a
            // defined value, and "x" fails to parse.
            Int32 statusValue = new Int32();
            if (!Int32.TryParse(Status, out statusValue))
            {
                return false;
            }

            // Enum.IsDefined also accepts 0, so a status of Invalid still passes this check.
            if (!Enum.IsDefined(typeof(PayrollDataModelList.TransactionStatus), statusValue))
            {
                return false;
            }
            return true;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Transaction-level payroll model. Its extra properties forward to a PayrollTransacData
    /// object, and it adds further validation on top of PayrollDataModel.
    /// </summary>
    public class PayrollTransacDataModel : PayrollDataModel
    {
        public PayrollTransacDataModel(Sage50InstanceData inst) : base(inst)
        {
        }

        /// <summary>
        /// The base constructor copies the shared payroll fields first, and this body then copies
        /// the transaction fields.
        /// </summary>
        public PayrollTransacDataModel(PayrollTransacData data, Sage50InstanceData inst):
            base(data, inst)
        {
            IsManualCalc = data.IsManualCalc;
            Reference = data.Reference;
            CheckGuid = data.CheckGuid;
            VoidedCheckGUID = data.VoidedCheckGUID;
            GrossAmount = data.GrossAmount;
            RevisionNumber = data.RevisionNumber;
            EmployeeID = data.EmployeeID;
            DirectDeposit = data.DirectDeposit;
        }

        #region Properties
        public String IsManualCalc
        {
            get
            {
                return Data.IsManualCalc;
            }
            set
            {
                Data.IsManualCalc = value;
            }
        }

        public String Reference
        {
            get
            {
                return Data.Reference;
            }
            set
            {
                Data.Reference = value;
            }
        }

        public String CheckGuid
        {
            get
            {
                return Data.CheckGuid;
            }
            set
            {
                Data.CheckGuid = value;
            }
        }

        public String VoidedCheckGUID
        {
            get
            {
                return Data.VoidedCheckGUID;
            }
            set
            {
                Data.VoidedCheckGUID = value;
            }
        }

        public Decimal GrossAmount
        {
            get
            {
                return Data.GrossAmount;
            }
            set
            {
                Data.GrossAmount = value;
            }
        }

        public Int32 RevisionNumber
        {
            get
            {
                return Data.RevisionNumber;
            }
            set
            {
                Data.RevisionNumber = value;
            }
        }

        public String EmployeeID
        {
            get
            {
                return Data.EmployeeID;
            }
            set
            {
                Data.EmployeeID = value;
            }
        }

        public Boolean DirectDeposit
        {
            get
            {
                return Data.DirectDeposit;
            }
            set
            {
                Data.DirectDeposit = value;
            }
        }

        /// <summary>
        /// Typed view of the base Data. It relies on CreateModel's PayrollTransacData, because the
        /// "as" cast yields null for any other type.
        /// </summary>
        public new PayrollTransacData Data
        {
            get { return base.Data as PayrollTransacData; }
            set { base.Data = value; }
        }
        #endregion

        #region Function members
        public override bool ValidateModelData()
        {
            // All PayrollDataModel checks run first, then the transaction checks in this order,
            // stopping at the first failure.
            return base.ValidateModelData()
                    && ValidateReference()
                    && ValidateIsManaulFlag()
                    && ValidateRevisionNumber()
                    && ValidateEmployeeID()
                    && ValidateCheckPostOrder()
                    && ValidateVoidedCheckGUID();
        }

        #region Object method overrides
        public override Int32 GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            // Base equality must hold first. Then null, identity and exact runtime type are
            // checked, and the wrapped PayrollTransacData objects are compared last.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            PayrollTransacDataModel dataModel = obj as PayrollTransacDataModel;
            return Data.Equals(dataModel.Data);
        }
        #endregion

        #region Inherited methods from base class
        protected override void Initialize(Sage50InstanceData inst)
        {
            base.Initialize(inst);
        }

        protected override void CreateModel()
        {
            // Supplies the PayrollTransacData instance that the typed Data property casts to.
            Data = new PayrollTransacData();
        }

        #endregion

        #region Internal validation functions
        protected bool ValidateReference()
        {
            if (Reference == null)
            {
                return false;
            }

            // The limit is ReferenceLength (20 characters), so a 21-character reference fails,
            // while an empty one passes.
            if (Reference.Length > PayrollDataModel.ReferenceLength)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateIsManaulFlag()
        {
            if (IsManualCalc == null)
            {
                return false;
            }

            Int32 flag = 0;
            // Int32.TryParse with default styles allows surrounding whitespace and a sign, so " 1"
            // passes, while "2" or "yes" fails.
            if (!Int32.TryParse(IsManualCalc, out flag))
            {
                return false;
            }

            if ((flag != 0) && (flag != 1))
            {
                return false;
            }

            return true;
        }

        protected bool ValidateRevisionNumber()
        {
            // Zero counts as a valid revision; only negative values fail.
            return (RevisionNumber >= 0);
        }

        protected bool ValidateEmployeeID()
        {
            if (EmployeeID == null)
            {
                return false;
            }

            // Only null or values longer than EmployeeIDLength fail, so an empty EmployeeID
            // passes.
            if (EmployeeID.Length > PayrollDataModel.EmployeeIDLength)
            {
                return false;
            }

            return true;
        }

        protected bool ValidateCheckPostOrder()
        {
            // Requires a non-empty CheckGuid; both null and "" fail.
            return (!String.IsNullOrEmpty(CheckGuid));
        }

        protected bool ValidateVoidedCheckGUID()
        {
            // VoidedCheckGUID must also be non-empty for the record to validate; both null and ""
            // fail.
            return (!String.IsNullOrEmpty(VoidedCheckGUID));
        }
        #endregion

        #endregion
    } 
}
