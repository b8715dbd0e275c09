using System;
using System.Data;
using System.Text;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // What 093's employee window (EmployeeMaintenanceModel and its controller) asks of the employee:
    // a new record's holder, whether it is stored, the pay rate and payroll field rows filled from
    // the defaults once loaded and pruned to the employee's own before a save, the resets of those
    // rows to the defaults, the direct deposit accounts' notes, resets and order, and whether a
    // record of a kind names the employee.
    public partial class Employee
    {
        /// <summary>The holder of a new employee record, as the data layer starts one.</summary>
        public static EmployeeDHO DefaultDHO
        {
            get { return new EmployeeDHO(); }
        }

        /// <summary>The employee is stored in the company (not a new record).</summary>
        public bool IsSaved
        {
            get { return !IsAdded; }
        }

        /// <summary>
        /// Once loaded, the employee has a pay rate row for each pay type of its pay status and a
        /// payroll field row for each field, the defaults standing where it has none of its own.
        /// </summary>
        public override void PostLoad(KeyInfoBase keyInfo)
        {
            base.PostLoad(keyInfo);
            InitializePayInfos();
            InitializePayrollFields();
        }

        /// <summary>Rows that only repeat the defaults are not stored.</summary>
        protected override void PreSave()
        {
            TrimPayInfos();
            TrimPayrollFields();
            base.PreSave();
        }

        /// <summary>
        /// The employee paid by the pay method (hourly or salary), every pay rate row back to the
        /// defaults: a row for each pay type of the method, no rate of its own, the pay type's
        /// account.
        /// </summary>
        public void ResetPayInfo(bool isHourly)
        {
            PayStatus = isHourly ? WageTypes.Hourly : WageTypes.Salary;
            for (int index = 0; index < PayInfos.Count; index++)
            {
                PayInfos[index].UseDefault = true;
                PayInfos[index].PayRate = decimal.Zero;
            }
            InitializePayInfos();
            int payTypes = PayTypes.GetPayTypeByWageType(PayStatus).Count;
            for (int rateNumber = 0; rateNumber < PayInfos.Count && rateNumber < payTypes; rateNumber++)
                ResetPayInfoAccount(rateNumber, isHourly);
        }

        /// <summary>The pay rate row's account back to its pay type's account.</summary>
        public void ResetPayInfoAccount(int rateNumber, bool isHourly)
        {
            PayTypesList payTypes = PayTypes.GetPayTypeByWageType(isHourly ? WageTypes.Hourly : WageTypes.Salary);
            PayInfos[rateNumber].AccountRecordNumber = payTypes[rateNumber].AccountRecordNumber;
        }

        /// <summary>The payroll field row back to the company's setting of the field.</summary>
        public void ResetCustomPRFields(int fieldIndex)
        {
            EmployeePayrollField field = PayrollFields[fieldIndex];
            DefaultPayrollField defaults = PRDefaults.Instance.Fields[fieldIndex];
            field.UseCustom = false;
            field.Calculateable = defaults.Calculateable;
            field.CalculationName = defaults.Calculateable ? defaults.CalculationName : string.Empty;
            field.AccountRecordNumber = defaults.AccountRecordNumber;
            field.ContraAccountRecordNumber = defaults.ContraAccountRecordNumber;
            field.DefaultAmount = defaults.DefaultAmount;
        }

        /// <summary>Whether a stored record of the kind names this employee.</summary>
        public bool IsUsedOn(RelatedRecordType type)
        {
            RelatedRecordQuerySettings settings;
            switch (type)
            {
                case RelatedRecordType.EmployeeSupervisor:
                    settings = new RelatedRecordQuerySettings(type, new KeyValuePairList { new KeyValuePair("SupervisorGuid", Guid) }, DbType.Guid);
                    break;
                case RelatedRecordType.EmployeeReviewer:
                    settings = new RelatedRecordQuerySettings(type, new KeyValuePairList { new KeyValuePair("ReviewerGuid", Guid) }, DbType.Guid);
                    break;
                default:
                    // The journal records name the employee by record number.
                    settings = new RelatedRecordQuerySettings(type, new KeyValuePairList { new KeyValuePair("CustVendId", (uint)RecordNumber) });
                    break;
            }
            settings.QueryType = QueryType.Count;
            DataSet result = new RelatedRecordQueryExecutor().Execute(settings, GetDbOperationContext(false));
            return result.Tables.Count > 0 && result.Tables[0].Rows.Count > 0 && Convert.ToInt64(result.Tables[0].Rows[0][0]) > 0;
        }

        #region The employee window's views of stored fields

        /// <summary>The social security number as the window's box shows and takes it.</summary>
        public string SSNText
        {
            get { return SSN; }
            set { SSN = value == null ? string.Empty : value.Trim(); }
        }

        /// <summary>The date of the employee's latest raise (its raise history's newest row); none without raises.</summary>
        public DateTime? LastRaiseDate
        {
            get
            {
                RaiseHistory latest = LatestRaise();
                return latest == null ? null : latest.DateLastRaise;
            }
            set
            {
                RaiseHistory latest = LatestRaise();
                if (latest != null && latest.DateLastRaise != value)
                    latest.DateLastRaise = value;
            }
        }

        private RaiseHistory LatestRaise()
        {
            RaiseHistory latest = null;
            foreach (RaiseHistory raise in RaiseHistoryList)
            {
                if (raise.DateLastRaise.HasValue && (latest == null || raise.DateLastRaise > latest.DateLastRaise))
                    latest = raise;
            }
            return latest;
        }

        // The window's choice lists leave out "not specified" (stored 0): the list position is the
        // stored value less one, and no choice (-1) stores "not specified".

        public int MaritalStatusSelection
        {
            get { return MaritalStatus - 1; }
            set { MaritalStatus = (short)(value + 1); }
        }

        public int GenderSelection
        {
            get { return (int)Gender - 1; }
            set { Gender = (GenderType)(value + 1); }
        }

        public int EthnicOriginSelection
        {
            get { return EthnicOrigin - 1; }
            set { EthnicOrigin = (short)(value + 1); }
        }

        public int I9VerificationStatusSelection
        {
            get { return I9VerificationStatus - 1; }
            set { I9VerificationStatus = (short)(value + 1); }
        }

        /// <summary>The employment status: its position among the company's status names.</summary>
        public int EmploymentStatusSelection
        {
            get { return EmploymentStatus; }
            set { EmploymentStatus = (short)value; }
        }

        #endregion

        #region Direct deposit accounts

        /// <summary>The pre-note status of the account and its date ("Pending 12/01/2026").</summary>
        public string BuildStatusNote(int index)
        {
            EmployeeDirectDepositAccount account = CDirectDepositAccount[index];
            string note = account.PreNoteStatus.ToString();
            if (account.PreNoteStatusDate.HasValue)
                note += " " + account.PreNoteStatusDate.Value.ToShortDateString();
            return note;
        }

        /// <summary>The notes of the accounts whose pre-note was sent, one a line, each after the account number.</summary>
        public string GetPreNoteSentMessage()
        {
            StringBuilder message = new StringBuilder();
            for (int index = 0; index < CDirectDepositAccount.Length; index++)
            {
                if (CDirectDepositAccount[index].PreNoteStatus != EmployeeDirectDepositAccount.PreNoteStatusType.NotSent)
                    message.AppendLine(CDirectDepositAccount[index].AccountNumber + " " + BuildStatusNote(index));
            }
            return message.ToString();
        }

        /// <summary>Empties the account (a new account's values); true when that changed it.</summary>
        public bool ResetDirectDepositAccount(int index)
        {
            EmployeeDirectDepositAccountData empty = new EmployeeDirectDepositAccountData();
            EmployeeDirectDepositAccountData data = MyDHO.CDirectDepositAccount[index];
            if (data.AccountType == empty.AccountType && data.AccountNumber == empty.AccountNumber && data.RoutingNumber == empty.RoutingNumber
                && data.AmountPercentToDistribute == empty.AmountPercentToDistribute && data.AllocationMethod == empty.AllocationMethod)
                return false;
            EmployeeDirectDepositAccountData[] accounts = (EmployeeDirectDepositAccountData[])MyDHO.CDirectDepositAccount.Clone();
            accounts[index] = empty;
            CDirectDepositAccount = new EmployeeDirectDepositAccountArray(null, null, accounts);
            return true;
        }

        /// <summary>Moves the account up (direction -1) or down (+1) in the order; false at either end.</summary>
        public bool MoveDirectDepositAccount(int index, int direction)
        {
            int other = index + direction;
            EmployeeDirectDepositAccountData[] accounts = (EmployeeDirectDepositAccountData[])MyDHO.CDirectDepositAccount.Clone();
            if (other < 0 || other >= accounts.Length || index < 0 || index >= accounts.Length)
                return false;
            EmployeeDirectDepositAccountData moved = accounts[index];
            accounts[index] = accounts[other];
            accounts[other] = moved;
            CDirectDepositAccount = new EmployeeDirectDepositAccountArray(null, null, accounts);
            return true;
        }

        #endregion
    }

    public partial class EmployeeDirectDepositAccountArray
    {
        /// <summary>The account at the position (0 the first of the order).</summary>
        public EmployeeDirectDepositAccount this[int index]
        {
            get { return new EmployeeDirectDepositAccount(this, index); }
        }

        internal EmployeeDirectDepositAccountData DataAt(int index)
        {
            return m_data[index];
        }

        internal void SetItem(int index, Action<EmployeeDirectDepositAccountData> change)
        {
            EmployeeDirectDepositAccountData copy = (EmployeeDirectDepositAccountData)m_data[index].Clone();
            change(copy);
            PreItemSet(index, copy);
            m_data[index] = copy;
            PostItemSet(index, copy);
        }
    }

    /// <summary>
    /// One direct deposit account of an employee (a view of the employee record's slot): the bank
    /// account, its pre-note's status, and how much of the pay goes to it.
    /// </summary>
    public class EmployeeDirectDepositAccount
    {
        public enum AccountTypeType : ushort
        {
            ckAccount = 0,
            saveAccount = 1,
            Checking = ckAccount,
            Savings = saveAccount,
        }

        public enum AllocationMethodType : uint
        {
            Percent = 0,
            Amount = 1,
            Remainder = 2,
        }

        public enum PreNoteStatusType : ushort
        {
            NotSent = 0,
            Pending = 1,
            Approved = 2,
            Rejected = 3,
        }

        private readonly EmployeeDirectDepositAccountArray m_owner;
        private readonly int m_index;

        internal EmployeeDirectDepositAccount(EmployeeDirectDepositAccountArray owner, int index)
        {
            m_owner = owner;
            m_index = index;
        }

        private EmployeeDirectDepositAccountData Data
        {
            get { return m_owner.DataAt(m_index); }
        }

        public AccountTypeType AccountType
        {
            get { return (AccountTypeType)Data.AccountType; }
            set { m_owner.SetItem(m_index, d => d.AccountType = (ushort)value); }
        }

        public string AccountNumber
        {
            get { return Data.AccountNumber; }
            set { m_owner.SetItem(m_index, d => d.AccountNumber = value); }
        }

        public string RoutingNumber
        {
            get { return Data.RoutingNumber; }
            set { m_owner.SetItem(m_index, d => d.RoutingNumber = value); }
        }

        public PreNoteStatusType PreNoteStatus
        {
            get { return (PreNoteStatusType)Data.PreNoteStatus; }
            set { m_owner.SetItem(m_index, d => d.PreNoteStatus = (ushort)value); }
        }

        public DateTime? PreNoteStatusDate
        {
            get { return Data.PreNoteStatusDate; }
            set { m_owner.SetItem(m_index, d => d.PreNoteStatusDate = value); }
        }

        public decimal AmountPercentToDistribute
        {
            get { return Data.AmountPercentToDistribute; }
            set { m_owner.SetItem(m_index, d => d.AmountPercentToDistribute = value); }
        }

        public AllocationMethodType AllocationMethod
        {
            get { return (AllocationMethodType)Data.AllocationMethod; }
            set { m_owner.SetItem(m_index, d => d.AllocationMethod = (uint)value); }
        }
    }
}
