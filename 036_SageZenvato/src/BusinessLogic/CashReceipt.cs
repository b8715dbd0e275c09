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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CashReceiptDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CashReceiptFactory))]
    public partial class CashReceipt : Check, IKeyedData<KeyInfo<Guid>>
    {
        public CashReceipt()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceipt(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The part of the receipt not applied to invoices: its non-invoice distribution rows, whose
        /// amounts carry the opposite sign of the receipt's.
        /// </summary>
        public decimal NonInvoiceAmount
        {
            get
            {
                decimal amount = 0;
                foreach (CashReceiptDetail detail in CashReceiptDetails)
                {
                    if (detail.RowType == JrnlRowType.ar_noninvdist)
                    {
                        amount -= detail.Amount;
                    }
                }
                return amount;
            }
        }

        public CashReceipt(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceipt(CashReceiptDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceipt(ITracksChanges parent, string parentPropertyName, CashReceiptDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new CashReceiptDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as CashReceiptDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CashReceiptDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CashReceiptDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new CashReceipt(DHO.Key);
        }

        public DateTime? DepositDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DepositDate; }
            set
            {
                if (DepositDate != value)
                {
                    PrePropertySet("DepositDate", DepositDate, value);
                    try
                    {
                        MyDHO.DepositDate = value;
                    }
                    finally
                    {
                        PostPropertySet("DepositDate", value);
                    }
                }
            }
        }

        public string DepositTicketId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DepositTicketId; }
            set
            {
                if (DepositTicketId != value)
                {
                    PrePropertySet("DepositTicketId", DepositTicketId, value);
                    try
                    {
                        MyDHO.DepositTicketId = value;
                    }
                    finally
                    {
                        PostPropertySet("DepositTicketId", value);
                    }
                }
            }
        }

        public string PaymentMethod
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PaymentMethod; }
            set
            {
                if (PaymentMethod != value)
                {
                    PrePropertySet("PaymentMethod", PaymentMethod, value);
                    try
                    {
                        MyDHO.PaymentMethod = value;
                    }
                    finally
                    {
                        PostPropertySet("PaymentMethod", value);
                    }
                }
            }
        }

        /// <summary>True when the customer paid online (an electronic payment).</summary>
        public bool PaidOnline
        {
            get { return EBP_Data.IsElectronicPayment; }
            set
            {
                if (PaidOnline != value)
                {
                    PrePropertySet("PaidOnline", PaidOnline, value);
                    try
                    {
                        EBP_Data.IsElectronicPayment = value;
                    }
                    finally
                    {
                        PostPropertySet("PaidOnline", value);
                    }
                }
            }
        }

        public string ReceiptNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ReceiptNum; }
            set
            {
                if (ReceiptNum != value)
                {
                    PrePropertySet("ReceiptNum", ReceiptNum, value);
                    try
                    {
                        MyDHO.ReceiptNum = value;
                    }
                    finally
                    {
                        PostPropertySet("ReceiptNum", value);
                    }
                }
            }
        }

        public string CustomerSONo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerSONo; }
            set
            {
                if (CustomerSONo != value)
                {
                    PrePropertySet("CustomerSONo", CustomerSONo, value);
                    try
                    {
                        MyDHO.CustomerSONo = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerSONo", value);
                    }
                }
            }
        }

        public string Comment2
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Comment2; }
            set
            {
                if (Comment2 != value)
                {
                    PrePropertySet("Comment2", Comment2, value);
                    try
                    {
                        MyDHO.Comment2 = value;
                    }
                    finally
                    {
                        PostPropertySet("Comment2", value);
                    }
                }
            }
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

        public int EmpRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.EmpRecordNumber; }
            set
            {
                if (EmpRecordNumber != value)
                {
                    PrePropertySet("EmpRecordNumber", EmpRecordNumber, value);
                    try
                    {
                        MyDHO.EmpRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("EmpRecordNumber", value);
                    }
                }
            }
        }

        public string CreditCardAuthorizationCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardAuthorizationCode; }
            set
            {
                if (CreditCardAuthorizationCode != value)
                {
                    PrePropertySet("CreditCardAuthorizationCode", CreditCardAuthorizationCode, value);
                    try
                    {
                        MyDHO.CreditCardAuthorizationCode = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardAuthorizationCode", value);
                    }
                }
            }
        }

        public CreditCardAuthStatus CreditCardAuthorizationStatus
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardAuthorizationStatus; }
            set
            {
                if (CreditCardAuthorizationStatus != value)
                {
                    PrePropertySet("CreditCardAuthorizationStatus", CreditCardAuthorizationStatus, value);
                    try
                    {
                        MyDHO.CreditCardAuthorizationStatus = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardAuthorizationStatus", value);
                    }
                }
            }
        }

        public DateTime? CreditCardDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardDate; }
            set
            {
                if (CreditCardDate != value)
                {
                    PrePropertySet("CreditCardDate", CreditCardDate, value);
                    try
                    {
                        MyDHO.CreditCardDate = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardDate", value);
                    }
                }
            }
        }

        public string CreditCardMaskedNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardMaskedNumber; }
            set
            {
                if (CreditCardMaskedNumber != value)
                {
                    PrePropertySet("CreditCardMaskedNumber", CreditCardMaskedNumber, value);
                    try
                    {
                        MyDHO.CreditCardMaskedNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardMaskedNumber", value);
                    }
                }
            }
        }

        public string CreditCardNote
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardNote; }
            set
            {
                if (CreditCardNote != value)
                {
                    PrePropertySet("CreditCardNote", CreditCardNote, value);
                    try
                    {
                        MyDHO.CreditCardNote = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardNote", value);
                    }
                }
            }
        }

        public decimal CreditCardAmountAuthorized
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CreditCardAmountAuthorized; }
            set
            {
                if (CreditCardAmountAuthorized != value)
                {
                    PrePropertySet("CreditCardAmountAuthorized", CreditCardAmountAuthorized, value);
                    try
                    {
                        MyDHO.CreditCardAmountAuthorized = value;
                    }
                    finally
                    {
                        PostPropertySet("CreditCardAmountAuthorized", value);
                    }
                }
            }
        }

        private NameAndAddress m_creditCardAddress;
        public NameAndAddress CreditCardAddress
        {
            get
            {
                if (m_creditCardAddress == null || m_creditCardAddress.Data != MyDHO.CreditCardAddress)
                    m_creditCardAddress = new NameAndAddress(this, "CreditCardAddress", MyDHO.CreditCardAddress);
                return m_creditCardAddress;
            }
            set
            {
                if (m_creditCardAddress != value)
                {
                    PrePropertySet("CreditCardAddress", CreditCardAddress, value);
                    try
                    {
                        m_creditCardAddress = value;
                        if (m_creditCardAddress != null)
                        {
                            m_creditCardAddress.SetParentInfo(this, "CreditCardAddress");
                            MyDHO.CreditCardAddress = m_creditCardAddress.Data;
                        }
                        else
                        {
                            MyDHO.CreditCardAddress = null;
                        }
                    }
                    finally
                    {
                        PostPropertySet("CreditCardAddress", value);
                    }
                }
            }
        }

        private CashReceiptDetailList m_cashReceiptDetails;
        public CashReceiptDetailList CashReceiptDetails
        {
            get
            {
                if (m_cashReceiptDetails == null)
                {
                    m_cashReceiptDetails = new CashReceiptDetailList(MyDHO.CashReceiptDetails);
                    m_cashReceiptDetails.SetParentInfo(this, "CashReceiptDetails");
                    if (!IsAdded && !MyDHO.CashReceiptDetails.HasAnyDataBeenLoaded)
                        m_cashReceiptDetails.LoadAll();
                    PropertyInitialized("CashReceiptDetails");
                }
                return m_cashReceiptDetails;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasCashReceiptDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; their row numbers stay (row 0 is the main row, see UsesMainRow).
                foreach (CashReceiptDetail line in CashReceiptDetails)
                {
                    line.PostOrder = PostOrder;
                }
                CashReceiptDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasCashReceiptDetailsBeenLoaded)
                    CashReceiptDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasCashReceiptDetailsBeenLoaded)
                CashReceiptDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasCashReceiptDetailsBeenLoaded)
                CashReceiptDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasCashReceiptDetailsBeenLoaded)
                retVal = CashReceiptDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_cashReceiptDetails = null;
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            DetachFromWrappers();
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            DetachFromWrappers();
            base.DetachFromDataSource();
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "GLAcntNumber": return PropertyEnums.CashReceiptProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.CashReceiptProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.CashReceiptProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.CashReceiptProperty.MainAmount;
                case "PostOrder": return PropertyEnums.CashReceiptProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.CashReceiptProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.CashReceiptProperty.Recurr2;
                case "Reference": return PropertyEnums.CashReceiptProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.CashReceiptProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.CashReceiptProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.CashReceiptProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.CashReceiptProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.CashReceiptProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.CashReceiptProperty.JournalEx;
                case "Description": return PropertyEnums.CashReceiptProperty.Description;
                case "CustVendRecNumber": return PropertyEnums.CashReceiptProperty.CustVendRecNumber;
                case "Memo": return PropertyEnums.CashReceiptProperty.Memo;
                case "PayCustOrRecVend": return PropertyEnums.CashReceiptProperty.PayCustOrRecVend;
                case "TotalInvoicePaid": return PropertyEnums.CashReceiptProperty.TotalInvoicePaid;
                case "IsPrepayment": return PropertyEnums.CashReceiptProperty.IsPrepayment;
                case "TrxIsReadOnly": return PropertyEnums.CashReceiptProperty.TrxIsReadOnly;
                case "DepositDate": return PropertyEnums.CashReceiptProperty.DepositDate;
                case "DepositTicketId": return PropertyEnums.CashReceiptProperty.DepositTicketId;
                case "PaymentMethod": return PropertyEnums.CashReceiptProperty.PaymentMethod;
                case "ReceiptNum": return PropertyEnums.CashReceiptProperty.ReceiptNum;
                case "CustomerSONo": return PropertyEnums.CashReceiptProperty.CustomerSONo;
                case "Comment2": return PropertyEnums.CashReceiptProperty.Comment2;
                case "DateDue": return PropertyEnums.CashReceiptProperty.DateDue;
                case "EmpRecordNumber": return PropertyEnums.CashReceiptProperty.EmpRecordNumber;
                case "CreditCardAuthorizationCode": return PropertyEnums.CashReceiptProperty.CreditCardAuthorizationCode;
                case "CreditCardAuthorizationStatus": return PropertyEnums.CashReceiptProperty.CreditCardAuthorizationStatus;
                case "CreditCardDate": return PropertyEnums.CashReceiptProperty.CreditCardDate;
                case "CreditCardMaskedNumber": return PropertyEnums.CashReceiptProperty.CreditCardMaskedNumber;
                case "CreditCardNote": return PropertyEnums.CashReceiptProperty.CreditCardNote;
                case "CreditCardStoredAcctRef": return PropertyEnums.CashReceiptProperty.CreditCardStoredAcctRef;
                case "CreditCardAmountAuthorized": return PropertyEnums.CashReceiptProperty.CreditCardAmountAuthorized;
                case "CCRelatedTrx": return PropertyEnums.CashReceiptProperty.CCRelatedTrx;
                case "CC_VANReference": return PropertyEnums.CashReceiptProperty.CC_VANReference;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteCashReceipt(Int32 postOrder)
        {
            CashReceiptDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCashReceiptExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), CashReceiptDLO.Instance);
        }

        public static void DeleteCashReceipt(Guid journalGUID)
        {
            CashReceiptDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCashReceiptExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), CashReceiptDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a CashReceipt to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new CashReceipt(fromKey).GetKeys())
            {
                if (key is T)
                    return (T)key;
            }
            return null;
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(CashReceipt), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(CashReceipt), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(CashReceipt), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(CashReceipt), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(CashReceipt), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler CashReceiptSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(CashReceipt));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceipt));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(CashReceipt));
                if (!HasStaticSavedEventHandler(typeof(CashReceipt)) && !HasStaticDeletedEventHandler(typeof(CashReceipt)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceipt));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler CashReceiptDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(CashReceipt));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceipt));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(CashReceipt));
                if (!HasStaticSavedEventHandler(typeof(CashReceipt)) && !HasStaticDeletedEventHandler(typeof(CashReceipt)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceipt));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>
        /// The receipts' monthly volume over a period.
        /// </summary>
        public static decimal CalcMonthlySalesVolumeReceipts(DateTime fromDate, DateTime toDate)
        {
            return CashReceiptDLO.Instance.CalcMonthlySalesVolumeReceipts(fromDate, toDate);
        }

        /// <summary>
        /// The largest receipt of a period.
        /// </summary>
        public static decimal LookupMaxReceipt(DateTime fromDate, DateTime toDate)
        {
            return CashReceiptDLO.Instance.LookupMaxReceipt(fromDate, toDate);
        }

        /// <summary>
        /// The average receipt of a period.
        /// </summary>
        public static decimal LookupAverageReceipt(DateTime fromDate, DateTime toDate)
        {
            return CashReceiptDLO.Instance.LookupAverageReceipt(fromDate, toDate);
        }

        /// <summary>
        /// The detail lines of the transaction.
        /// </summary>
        public override ZenvatoEntityList TransactionDetails
        {
            get { return CashReceiptDetails; }
        }

    }
}
