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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesOrderDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesOrderFactory))]
    public partial class SalesOrder : Order, IKeyedData<KeyInfo<Guid>>
    {
        public SalesOrder()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrder(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrder(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrder(SalesOrderDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrder(ITracksChanges parent, string parentPropertyName, SalesOrderDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new SalesOrderDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesOrderDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesOrderDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesOrderDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesOrder(DHO.Key);
        }

        public DateTime? GoodThruDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.GoodThruDate; }
            set
            {
                if (GoodThruDate != value)
                {
                    PrePropertySet("GoodThruDate", GoodThruDate, value);
                    try
                    {
                        MyDHO.GoodThruDate = value;
                    }
                    finally
                    {
                        PostPropertySet("GoodThruDate", value);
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

        public string CustomerInvoiceNo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerInvoiceNo; }
            set
            {
                if (CustomerInvoiceNo != value)
                {
                    PrePropertySet("CustomerInvoiceNo", CustomerInvoiceNo, value);
                    try
                    {
                        MyDHO.CustomerInvoiceNo = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerInvoiceNo", value);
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

        private SalesOrderDetailList m_salesOrderDetails;
        public SalesOrderDetailList SalesOrderDetails
        {
            get
            {
                if (m_salesOrderDetails == null)
                {
                    m_salesOrderDetails = new SalesOrderDetailList(MyDHO.SalesOrderDetails);
                    m_salesOrderDetails.SetParentInfo(this, "SalesOrderDetails");
                    if (!IsAdded && !MyDHO.SalesOrderDetails.HasAnyDataBeenLoaded)
                        m_salesOrderDetails.LoadAll();
                    PropertyInitialized("SalesOrderDetails");
                }
                return m_salesOrderDetails;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasSalesOrderDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; lines without a row number take their place in the list.
                uint rowNumber = 0;
                foreach (SalesOrderDetail line in SalesOrderDetails)
                {
                    rowNumber++;
                    line.PostOrder = PostOrder;
                    if (line.RowNumber == 0)
                        line.RowNumber = rowNumber;
                }
                SalesOrderDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasSalesOrderDetailsBeenLoaded)
                    SalesOrderDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasSalesOrderDetailsBeenLoaded)
                SalesOrderDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasSalesOrderDetailsBeenLoaded)
                SalesOrderDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasSalesOrderDetailsBeenLoaded)
                retVal = SalesOrderDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_salesOrderDetails = null;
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
            retVal.Add(new KeyInfo<Int32>(PostOrder));
            retVal.Add(new KeyInfo<Guid>(JournalGUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "GLAcntNumber": return PropertyEnums.SalesOrderProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.SalesOrderProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.SalesOrderProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.SalesOrderProperty.MainAmount;
                case "PostOrder": return PropertyEnums.SalesOrderProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.SalesOrderProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.SalesOrderProperty.Recurr2;
                case "Reference": return PropertyEnums.SalesOrderProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.SalesOrderProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.SalesOrderProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.SalesOrderProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.SalesOrderProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.SalesOrderProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.SalesOrderProperty.JournalEx;
                case "Description": return PropertyEnums.SalesOrderProperty.Description;
                case "DiscountAmount": return PropertyEnums.SalesOrderProperty.DiscountAmount;
                case "Discountdate": return PropertyEnums.SalesOrderProperty.Discountdate;
                case "DropShipRecordNumber": return PropertyEnums.SalesOrderProperty.DropShipRecordNumber;
                case "IsDropShip": return PropertyEnums.SalesOrderProperty.IsDropShip;
                case "LastUsedDistNumber": return PropertyEnums.SalesOrderProperty.LastUsedDistNumber;
                case "POSOisClosed": return PropertyEnums.SalesOrderProperty.POSOisClosed;
                case "PrintCommentAtEnd": return PropertyEnums.SalesOrderProperty.PrintCommentAtEnd;
                case "PurchOrder": return PropertyEnums.SalesOrderProperty.PurchOrder;
                case "ShipByDate": return PropertyEnums.SalesOrderProperty.ShipByDate;
                case "ShipDate": return PropertyEnums.SalesOrderProperty.ShipDate;
                case "ShipVia": return PropertyEnums.SalesOrderProperty.ShipVia;
                case "TermsDescription": return PropertyEnums.SalesOrderProperty.TermsDescription;
                case "GoodThruDate": return PropertyEnums.SalesOrderProperty.GoodThruDate;
                case "EmpRecordNumber": return PropertyEnums.SalesOrderProperty.EmpRecordNumber;
                case "Comment": return PropertyEnums.SalesOrderProperty.Comment;
                case "Comment2": return PropertyEnums.SalesOrderProperty.Comment2;
                case "CustomerInvoiceNo": return PropertyEnums.SalesOrderProperty.CustomerInvoiceNo;
                case "Comment3": return PropertyEnums.SalesOrderProperty.Comment3;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesOrder(Int32 postOrder)
        {
            SalesOrderDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesOrderExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), SalesOrderDLO.Instance);
        }

        public static void DeleteSalesOrder(Guid journalGUID)
        {
            SalesOrderDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesOrderExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), SalesOrderDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a SalesOrder to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new SalesOrder(fromKey).GetKeys())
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
                    OnStaticSavedEvent(typeof(SalesOrder), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesOrder), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesOrder), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesOrder), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesOrder), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesOrderSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesOrder));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrder));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesOrder));
                if (!HasStaticSavedEventHandler(typeof(SalesOrder)) && !HasStaticDeletedEventHandler(typeof(SalesOrder)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrder));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesOrderDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesOrder));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrder));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesOrder));
                if (!HasStaticSavedEventHandler(typeof(SalesOrder)) && !HasStaticDeletedEventHandler(typeof(SalesOrder)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrder));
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
            get { return SalesOrderDetails; }
        }

    }
}
