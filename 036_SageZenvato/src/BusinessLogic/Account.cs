using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A general ledger account (a row of the chart of accounts), over AccountDHO/AccountDLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(AccountDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(AccountFactory))]
    public partial class Account : MaintenanceBusinessObject, IIDCreatable, IKeyedData<KeyInfo<Guid>>
    {
        public Account()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Account(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Account(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Account(AccountDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Account(ITracksChanges parent, string parentPropertyName, AccountDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The data holding object contained by the business object.
        /// </summary>
        protected AccountDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as AccountDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return AccountDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new AccountDHO();
        }

        #region Properties

        public string Description
        {
            [DebuggerStepThrough]
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try
                    {
                        MyDHO.Description = value;
                    }
                    finally
                    {
                        PostPropertySet("Description", value);
                    }
                }
            }
        }

        public ushort GL1099Index
        {
            [DebuggerStepThrough]
            get { return MyDHO.GL1099Index; }
            set
            {
                if (GL1099Index != value)
                {
                    PrePropertySet("GL1099Index", GL1099Index, value);
                    try
                    {
                        MyDHO.GL1099Index = value;
                    }
                    finally
                    {
                        PostPropertySet("GL1099Index", value);
                    }
                }
            }
        }

        public int GLAccountNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.GLAccountNumber; }
            set
            {
                if (GLAccountNumber != value)
                {
                    PrePropertySet("GLAccountNumber", GLAccountNumber, value);
                    try
                    {
                        MyDHO.GLAccountNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("GLAccountNumber", value);
                    }
                }
            }
        }

        public bool IsInactive
        {
            [DebuggerStepThrough]
            get { return MyDHO.IsInactive; }
            set
            {
                if (IsInactive != value)
                {
                    PrePropertySet("IsInactive", IsInactive, value);
                    try
                    {
                        MyDHO.IsInactive = value;
                    }
                    finally
                    {
                        PostPropertySet("IsInactive", value);
                    }
                }
            }
        }

        public string LastDepositTicket
        {
            [DebuggerStepThrough]
            get { return MyDHO.LastDepositTicket; }
            set
            {
                if (LastDepositTicket != value)
                {
                    PrePropertySet("LastDepositTicket", LastDepositTicket, value);
                    try
                    {
                        MyDHO.LastDepositTicket = value;
                    }
                    finally
                    {
                        PostPropertySet("LastDepositTicket", value);
                    }
                }
            }
        }

        public string NextCheckNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.NextCheckNumber; }
            set
            {
                if (NextCheckNumber != value)
                {
                    PrePropertySet("NextCheckNumber", NextCheckNumber, value);
                    try
                    {
                        MyDHO.NextCheckNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("NextCheckNumber", value);
                    }
                }
            }
        }

        public string NextEmailReceipt
        {
            [DebuggerStepThrough]
            get { return MyDHO.NextEmailReceipt; }
            set
            {
                if (NextEmailReceipt != value)
                {
                    PrePropertySet("NextEmailReceipt", NextEmailReceipt, value);
                    try
                    {
                        MyDHO.NextEmailReceipt = value;
                    }
                    finally
                    {
                        PostPropertySet("NextEmailReceipt", value);
                    }
                }
            }
        }

        public string ReceiptNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.ReceiptNumber; }
            set
            {
                if (ReceiptNumber != value)
                {
                    PrePropertySet("ReceiptNumber", ReceiptNumber, value);
                    try
                    {
                        MyDHO.ReceiptNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("ReceiptNumber", value);
                    }
                }
            }
        }

        public string TaxCode
        {
            [DebuggerStepThrough]
            get { return MyDHO.TaxCode; }
            set
            {
                if (TaxCode != value)
                {
                    PrePropertySet("TaxCode", TaxCode, value);
                    try
                    {
                        MyDHO.TaxCode = value;
                    }
                    finally
                    {
                        PostPropertySet("TaxCode", value);
                    }
                }
            }
        }

        public AccountType Type
        {
            [DebuggerStepThrough]
            get { return MyDHO.Type; }
            set
            {
                if (Type != value)
                {
                    PrePropertySet("Type", Type, value);
                    try
                    {
                        MyDHO.Type = value;
                    }
                    finally
                    {
                        PostPropertySet("Type", value);
                    }
                }
            }
        }

        #endregion

        #region IIDCreatable

        public int MaxIDLength
        {
            // Account IDs are limited to 15 characters (the length the data layer checks keys against).
            get { return 15; }
        }

        /// <summary>
        /// Check for a valid ID field: not empty, and without the characters IDs may not hold.
        /// </summary>
        /// <param name="problemList">The validation problem list.</param>
        /// <returns>True if there were NO errors; False if there were errors.</returns>
        public virtual bool ValidateID(ValidationProblemList problemList)
        {
            Helpers.CheckForNullReference(problemList, "problemList");

            if (ID == null || ID.Length == 0)
            {
                ValidationProblemInvalidID problem = new ValidationProblemInvalidID(this, "ID");
                problem.Priority = 0;
                problemList.Add(problem);
            }
            else
            {
                Match match = Regex.Match(ID, ID_VALIDATE_PATTERN);
                if (match != Match.Empty)
                {
                    ValidationProblemInvalidID problem = new ValidationProblemInvalidID(match.Value[0], this, "ID");
                    problem.Priority = 0;
                    problemList.Add(problem);
                }
            }

            return problemList.HadNoErrors;
        }

        #endregion

        #region Entity overrides

        /// <summary>
        /// An account needs a valid ID.
        /// </summary>
        protected override bool ValidateBusinessRules(ValidationProblemList problemList)
        {
            bool valid = base.ValidateBusinessRules(problemList);
            if (valid)
            {
                valid = ValidateID(problemList);
            }
            return valid;
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            // The copy gets no identity until one is assigned; the engine gives it a new record number.
            MyDHO.Guid = Guid.Empty;
            MyDHO.ID = string.Empty;
            MyDHO.GLAccountNumber = 0;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Account(DHO.Key);
        }

        /// <summary>The account's activity of each period (period 1 first).</summary>
        public TransactionAmountData[] Balances
        {
            get { return MyDHO.Balances; }
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<bool, String>(IsInactive, ID));
            retVal.Add(new KeyInfo<Int32>(GLAccountNumber));
            retVal.Add(new KeyInfo<String>(ID));
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }

        public override void SaveAsCopy(MaintenanceBusinessObject entity)
        {
            Account fromAccount = entity as Account;
            if (fromAccount != null)
            {
                Description = fromAccount.Description;
                GL1099Index = fromAccount.GL1099Index;
                IsInactive = fromAccount.IsInactive;
                TaxCode = fromAccount.TaxCode;
                Type = fromAccount.Type;
            }
        }

        #endregion

        #region statics

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Description": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.Description;
                case "GL1099Index": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.GL1099Index;
                case "GLAccountNumber": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.GLAccountNumber;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.Guid;
                case "ID": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.ID;
                case "IsInactive": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.IsInactive;
                case "LastDepositTicket": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.LastDepositTicket;
                case "NextCheckNumber": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.NextCheckNumber;
                case "NextEmailReceipt": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.NextEmailReceipt;
                case "ReceiptNumber": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.ReceiptNumber;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.Revision;
                case "TaxCode": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.TaxCode;
                case "Type": return Sage.Zenvato.DataTypes.PropertyEnums.AccountProperty.Type;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public override void Load(String id)
        {
            base.Load(new KeyInfo<String>(id));
            PostPropertySet(String.Empty, null);
        }

        public void Load(Int32 glAccountNumber)
        {
            base.Load(new KeyInfo<Int32>(glAccountNumber));
            PostPropertySet(String.Empty, null);
        }

        public override void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static void DeleteAccount(String id)
        {
            AccountDLO.Instance.Delete(new KeyInfo<String>(id));
        }

        public static bool DoesAccountExist(String id)
        {
            return DoesEntityExist(new KeyInfo<String>(id), AccountDLO.Instance);
        }

        public static void DeleteAccount(Int32 glAccountNumber)
        {
            AccountDLO.Instance.Delete(new KeyInfo<Int32>(glAccountNumber));
        }

        public static bool DoesAccountExist(Int32 glAccountNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(glAccountNumber), AccountDLO.Instance);
        }

        public static void DeleteAccount(Guid guid)
        {
            AccountDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public static bool DoesAccountExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), AccountDLO.Instance);
        }

        public static bool DoesAnyExist()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return AccountDLO.Instance.DoesAnyExist(dbOperation);
            }
        }


        #endregion

        #region events for when the db is updated
        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Account), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Account), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Account), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Account), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Account), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a Account.
        /// </summary>
        public static event SavedEventHandler AccountSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Account));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Account));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Account));
                if (!HasStaticSavedEventHandler(typeof(Account)) && !HasStaticDeletedEventHandler(typeof(Account)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Account));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a Account.
        /// </summary>
        public static event DeletedEventHandler AccountDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Account));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Account));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Account));
                if (!HasStaticSavedEventHandler(typeof(Account)) && !HasStaticDeletedEventHandler(typeof(Account)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Account));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }
}

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Balances and look-ups by description.
    /// </summary>
    public partial class Account
    {
        /// <summary>
        /// The number, type and ID of an account found by its description.
        /// </summary>
        public class AcntInfoForDescription
        {
            public AcntInfoForDescription(uint acntRecNbr, AccountType acntType, string acntID)
            {
                AcntRecNbr = acntRecNbr;
                AcntType = acntType;
                AcntID = acntID;
            }

            public uint AcntRecNbr { get; private set; }

            public AccountType AcntType { get; private set; }

            public string AcntID { get; private set; }
        }

        /// <summary>
        /// Finds the accounts whose description is exactly <paramref name="description"/>.
        /// </summary>
        /// <param name="description">The account description to look for.</param>
        /// <param name="accounts">The accounts found, in the order the engine returns them (empty if none).</param>
        public static void AccountRecordNbrForDescription(string description, out List<AcntInfoForDescription> accounts)
        {
            accounts = new List<AcntInfoForDescription>();
            DataSet result = new AccountRecordNbrForDescriptionQueryExecutor().Execute(
                new AccountRecordNbrForDescriptionSettings(description), null);
            if (result == null || result.Tables.Count == 0)
            {
                return;
            }

            // Columns: GLAcntNumber, AccountType, AccountID (AccountRecordNbrForDescriptionSettings.QueryString).
            foreach (DataRow row in result.Tables[0].Rows)
            {
                accounts.Add(new AcntInfoForDescription(
                    Convert.ToUInt32(row[0]),
                    (AccountType)Convert.ToInt16(row[1]),
                    Convert.ToString(row[2])));
            }
        }

        /// <summary>
        /// The balance of this account at the end of <paramref name="endDate"/>: the net of every posted
        /// general ledger row of the account dated on or before that day.
        /// </summary>
        public decimal GetEndingBalanceAsOfDate(DateTime endDate)
        {
            return GetNetActivity(DateTime.MinValue, endDate.Date);
        }

        /// <summary>
        /// The balance of this account at the start of <paramref name="beginDate"/>: the net of every posted
        /// general ledger row of the account dated before that day.
        /// </summary>
        public decimal GetBeginningBalanceAsOfDate(DateTime beginDate)
        {
            if (beginDate.Date == DateTime.MinValue.Date)
            {
                return 0m;
            }
            return GetNetActivity(DateTime.MinValue, beginDate.Date.AddDays(-1));
        }

        private decimal GetNetActivity(DateTime beginDate, DateTime endDate)
        {
            Dictionary<int, decimal> activity = AccountDLO.Instance.GetActivityForDateRange(
                new List<int> { GLAccountNumber },
                Currency.CurrencyPrecision,
                Currency.CurrencyPrecision,
                false,
                beginDate,
                endDate);

            decimal amount;
            if (activity != null && activity.TryGetValue(GLAccountNumber, out amount))
            {
                return amount;
            }
            return 0m;
        }
    }
}
