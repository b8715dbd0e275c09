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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesInvoiceDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesInvoiceFactory))]
    public partial class SalesInvoice : AccountingInvoice, IKeyedData<KeyInfo<Guid>>
    {
        public SalesInvoice()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoice(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>The customer's ID (as the online-ledger download (012) sets it); the ledger key keeps its record number.</summary>
        public string CustomerID
        {
            get { var customer = new MiniCustomer(); if (LedgerKey.RecordNumber != 0) customer.Load(LedgerKey.RecordNumber); return customer.ID; }
            set { var customer = new MiniCustomer(); if (!string.IsNullOrEmpty(value)) customer.Load(value); LedgerKey.RecordNumber = customer.RecordNumber; }
        }

        /// <summary>The transaction's date, kept in the ledger key.</summary>
        public DateTime LedgerKeyDate { get { return LedgerKey.Date; } }

        public SalesInvoice(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoice(SalesInvoiceDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoice(ITracksChanges parent, string parentPropertyName, SalesInvoiceDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new SalesInvoiceDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesInvoiceDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesInvoiceDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesInvoiceDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesInvoice(DHO.Key);
        }

        public string Comment
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Comment; }
            set
            {
                if (Comment != value)
                {
                    PrePropertySet("Comment", Comment, value);
                    try
                    {
                        MyDHO.Comment = value;
                    }
                    finally
                    {
                        PostPropertySet("Comment", value);
                    }
                }
            }
        }

        public string Comment3
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Comment3; }
            set
            {
                if (Comment3 != value)
                {
                    PrePropertySet("Comment3", Comment3, value);
                    try
                    {
                        MyDHO.Comment3 = value;
                    }
                    finally
                    {
                        PostPropertySet("Comment3", value);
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

        public string ReturnAuthorization
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ReturnAuthorization; }
            set
            {
                if (ReturnAuthorization != value)
                {
                    PrePropertySet("ReturnAuthorization", ReturnAuthorization, value);
                    try
                    {
                        MyDHO.ReturnAuthorization = value;
                    }
                    finally
                    {
                        PostPropertySet("ReturnAuthorization", value);
                    }
                }
            }
        }

        private SalesInvoiceDetailList m_salesInvoiceDetails;
        public SalesInvoiceDetailList SalesInvoiceDetails
        {
            get
            {
                if (m_salesInvoiceDetails == null)
                {
                    m_salesInvoiceDetails = new SalesInvoiceDetailList(MyDHO.SalesInvoiceDetails);
                    m_salesInvoiceDetails.SetParentInfo(this, "SalesInvoiceDetails");
                    if (!IsAdded && !MyDHO.SalesInvoiceDetails.HasAnyDataBeenLoaded)
                        m_salesInvoiceDetails.LoadAll();
                    PropertyInitialized("SalesInvoiceDetails");
                }
                return m_salesInvoiceDetails;
            }
        }

        /// <summary>
        /// Problems that keep the invoice from being voided: one never saved, or a shadow of another
        /// transaction.
        /// </summary>
        public void ValidateTransactionVoidable(ValidationProblemList problemList)
        {
            if (IsAdded)
            {
                problemList.Add(new ValidationProblem(ValidationResult.Error, this, "PostOrder", "An invoice must be saved before it can be voided."));
            }
            else if (IsAShadow)
            {
                problemList.Add(new ValidationProblem(ValidationResult.Error, this, "JournalKey", "This invoice stands for another transaction and cannot be voided."));
            }
        }

        /// <summary>
        /// A reference for the voiding invoice that no other sales invoice has: this one's with "V"
        /// (then "V2".."V99") after it; null when all are taken.
        /// </summary>
        public string GetVoidReferenceNumber()
        {
            for (int attempt = 1; attempt < 100; attempt++)
            {
                string candidate = Reference + "V" + (attempt == 1 ? string.Empty : attempt.ToString());
                if (CountRows("SELECT COUNT(*) FROM JrnlHdr WHERE Reference = ? AND JrnlKey_Journal = ?", candidate, (int)JournalKey.Journal) == 0)
                {
                    return candidate;
                }
            }
            return null;
        }

        /// <summary>True when a row of another transaction is linked to this invoice.</summary>
        public bool IsReferencedByOtherTransaction()
        {
            return CountRows("SELECT COUNT(*) FROM JrnlRow WHERE LinkToAnotherTrx = ? AND PostOrder <> ?", PostOrder, PostOrder) > 0;
        }

        private static long CountRows(string sql, params object[] values)
        {
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true))
            {
                System.Data.IDbCommand command = operation.CreateCommand();
                command.CommandText = sql;
                foreach (object value in values)
                {
                    System.Data.IDbDataParameter param = command.CreateParameter();
                    param.Value = value;
                    command.Parameters.Add(param);
                }
                return Convert.ToInt64(command.ExecuteScalar());
            }
        }

        /// <summary>True when a line sells an item that is tracked by serial number.</summary>
        public bool HasSerializedInventoryItems()
        {
            foreach (SalesInvoiceDetail line in SalesInvoiceDetails)
            {
                if (line.ItemRecordNumber != 0 && InventoryItemDLO.Instance.HasSerialNumbers(line.ItemRecordNumber))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasSalesInvoiceDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; their row numbers stay (row 0 is the main row, see UsesMainRow).
                foreach (SalesInvoiceDetail line in SalesInvoiceDetails)
                {
                    line.PostOrder = PostOrder;
                }
                SalesInvoiceDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasSalesInvoiceDetailsBeenLoaded)
                    SalesInvoiceDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasSalesInvoiceDetailsBeenLoaded)
                SalesInvoiceDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasSalesInvoiceDetailsBeenLoaded)
                SalesInvoiceDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasSalesInvoiceDetailsBeenLoaded)
                retVal = SalesInvoiceDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_salesInvoiceDetails = null;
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
                case "GLAcntNumber": return PropertyEnums.SalesInvoiceProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.SalesInvoiceProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.SalesInvoiceProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.SalesInvoiceProperty.MainAmount;
                case "PostOrder": return PropertyEnums.SalesInvoiceProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.SalesInvoiceProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.SalesInvoiceProperty.Recurr2;
                case "Reference": return PropertyEnums.SalesInvoiceProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.SalesInvoiceProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.SalesInvoiceProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.SalesInvoiceProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.SalesInvoiceProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.SalesInvoiceProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.SalesInvoiceProperty.JournalEx;
                case "Description": return PropertyEnums.SalesInvoiceProperty.Description;
                case "AmountPaid": return PropertyEnums.SalesInvoiceProperty.AmountPaid;
                case "AppName": return PropertyEnums.SalesInvoiceProperty.AppName;
                case "Comment2": return PropertyEnums.SalesInvoiceProperty.Comment2;
                case "CompletedDate": return PropertyEnums.SalesInvoiceProperty.CompletedDate;
                case "CustomerInvoiceNo": return PropertyEnums.SalesInvoiceProperty.CustomerInvoiceNo;
                case "CustomerSONo": return PropertyEnums.SalesInvoiceProperty.CustomerSONo;
                case "DiscountAmount": return PropertyEnums.SalesInvoiceProperty.DiscountAmount;
                case "Discountdate": return PropertyEnums.SalesInvoiceProperty.Discountdate;
                case "DropShipRecordNumber": return PropertyEnums.SalesInvoiceProperty.DropShipRecordNumber;
                case "HasPartner": return PropertyEnums.SalesInvoiceProperty.HasPartner;
                case "INV_POSOOrderNumber": return PropertyEnums.SalesInvoiceProperty.INV_POSOOrderNumber;
                case "IsDropShip": return PropertyEnums.SalesInvoiceProperty.IsDropShip;
                case "LastActivityDate": return PropertyEnums.SalesInvoiceProperty.LastActivityDate;
                case "LastUsedDistNumber": return PropertyEnums.SalesInvoiceProperty.LastUsedDistNumber;
                case "PrintCommentAtEnd": return PropertyEnums.SalesInvoiceProperty.PrintCommentAtEnd;
                case "PurchOrder": return PropertyEnums.SalesInvoiceProperty.PurchOrder;
                case "ShipByDate": return PropertyEnums.SalesInvoiceProperty.ShipByDate;
                case "ShipDate": return PropertyEnums.SalesInvoiceProperty.ShipDate;
                case "ShipVia": return PropertyEnums.SalesInvoiceProperty.ShipVia;
                case "TermsDescription": return PropertyEnums.SalesInvoiceProperty.TermsDescription;
                case "DateDue": return PropertyEnums.SalesInvoiceProperty.DateDue;
                case "Comment": return PropertyEnums.SalesInvoiceProperty.Comment;
                case "Comment3": return PropertyEnums.SalesInvoiceProperty.Comment3;
                case "EmpRecordNumber": return PropertyEnums.SalesInvoiceProperty.EmpRecordNumber;
                case "QuoteIDForSales": return PropertyEnums.SalesInvoiceProperty.QuoteIDForSales;
                case "ReturnAuthorization": return PropertyEnums.SalesInvoiceProperty.ReturnAuthorization;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesInvoice(Int32 postOrder)
        {
            SalesInvoiceDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesInvoiceExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), SalesInvoiceDLO.Instance);
        }

        public static void DeleteSalesInvoice(Guid journalGUID)
        {
            SalesInvoiceDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesInvoiceExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), SalesInvoiceDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a SalesInvoice to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new SalesInvoice(fromKey).GetKeys())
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
                    OnStaticSavedEvent(typeof(SalesInvoice), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesInvoice), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesInvoice), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesInvoice), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesInvoice), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesInvoiceSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesInvoice));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoice));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesInvoice));
                if (!HasStaticSavedEventHandler(typeof(SalesInvoice)) && !HasStaticDeletedEventHandler(typeof(SalesInvoice)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoice));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesInvoiceDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesInvoice));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoice));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesInvoice));
                if (!HasStaticSavedEventHandler(typeof(SalesInvoice)) && !HasStaticDeletedEventHandler(typeof(SalesInvoice)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoice));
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
        /// The detail lines of the transaction.
        /// </summary>
        public override ZenvatoEntityList TransactionDetails
        {
            get { return SalesInvoiceDetails; }
        }

        /// <summary>Row 0 is the invoice's main (receivables) row, as 107 and 050's queries take it.</summary>
        public override bool UsesMainRow
        {
            get { return true; }
        }
    }
}
