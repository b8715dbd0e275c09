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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesInvoiceDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesInvoiceDetailFactory))]
    public partial class SalesInvoiceDetail : AccountingInvoiceDetail, IKeyedData<KeyInfo<Guid>>
    {
        public SalesInvoiceDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoiceDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoiceDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoiceDetail(SalesInvoiceDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesInvoiceDetail(ITracksChanges parent, string parentPropertyName, SalesInvoiceDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new SalesInvoiceDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesInvoiceDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesInvoiceDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesInvoiceDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesInvoiceDetail(DHO.Key);
        }

        public UInt32 CustomerRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.CustomerRecordNumber; }
            set
            {
                if (CustomerRecordNumber != value)
                {
                    PrePropertySet("CustomerRecordNumber", CustomerRecordNumber, value);
                    try
                    {
                        MyDHO.CustomerRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("CustomerRecordNumber", value);
                    }
                }
            }
        }

        public Decimal QtyReceived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.QtyReceived; }
            set
            {
                if (QtyReceived != value)
                {
                    PrePropertySet("QtyReceived", QtyReceived, value);
                    try
                    {
                        MyDHO.QtyReceived = value;
                    }
                    finally
                    {
                        PostPropertySet("QtyReceived", value);
                    }
                }
            }
        }

        public Decimal RetainagePercent
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RetainagePercent; }
            set
            {
                if (RetainagePercent != value)
                {
                    PrePropertySet("RetainagePercent", RetainagePercent, value);
                    try
                    {
                        MyDHO.RetainagePercent = value;
                    }
                    finally
                    {
                        PostPropertySet("RetainagePercent", value);
                    }
                }
            }
        }

        public UInt32 SalesTaxType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.SalesTaxType; }
            set
            {
                if (SalesTaxType != value)
                {
                    PrePropertySet("SalesTaxType", SalesTaxType, value);
                    try
                    {
                        MyDHO.SalesTaxType = value;
                    }
                    finally
                    {
                        PostPropertySet("SalesTaxType", value);
                    }
                }
            }
        }

        public Decimal StockingQtyReceived
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.StockingQtyReceived; }
            set
            {
                if (StockingQtyReceived != value)
                {
                    PrePropertySet("StockingQtyReceived", StockingQtyReceived, value);
                    try
                    {
                        MyDHO.StockingQtyReceived = value;
                    }
                    finally
                    {
                        PostPropertySet("StockingQtyReceived", value);
                    }
                }
            }
        }

        public String TaxAuthorityCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.TaxAuthorityCode; }
            set
            {
                if (TaxAuthorityCode != value)
                {
                    PrePropertySet("TaxAuthorityCode", TaxAuthorityCode, value);
                    try
                    {
                        MyDHO.TaxAuthorityCode = value;
                    }
                    finally
                    {
                        PostPropertySet("TaxAuthorityCode", value);
                    }
                }
            }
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
                case "Amount": return PropertyEnums.SalesInvoiceDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.SalesInvoiceDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.SalesInvoiceDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.SalesInvoiceDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.SalesInvoiceDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.SalesInvoiceDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.SalesInvoiceDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.SalesInvoiceDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.SalesInvoiceDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.SalesInvoiceDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.SalesInvoiceDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.SalesInvoiceDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.SalesInvoiceDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.SalesInvoiceDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.SalesInvoiceDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.SalesInvoiceDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.SalesInvoiceDetailProperty.LinkJournalRowEx;
                case "HasSerialNumbers": return PropertyEnums.SalesInvoiceDetailProperty.HasSerialNumbers;
                case "IncludeInInvLedger": return PropertyEnums.SalesInvoiceDetailProperty.IncludeInInvLedger;
                case "InvNumForThisTrx": return PropertyEnums.SalesInvoiceDetailProperty.InvNumForThisTrx;
                case "ItemRecordNumber": return PropertyEnums.SalesInvoiceDetailProperty.ItemRecordNumber;
                case "LinkToAnotherTrx": return PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrx;
                case "LinkToAnotherTrxIndex": return PropertyEnums.SalesInvoiceDetailProperty.LinkToAnotherTrxIndex;
                case "POCreated": return PropertyEnums.SalesInvoiceDetailProperty.POCreated;
                case "Quantity": return PropertyEnums.SalesInvoiceDetailProperty.Quantity;
                case "StockingQuantity": return PropertyEnums.SalesInvoiceDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.SalesInvoiceDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.SalesInvoiceDetailProperty.UnitPrice;
                case "UnitMeasureGuID": return PropertyEnums.SalesInvoiceDetailProperty.UnitMeasureGuID;
                case "CustomerRecordNumber": return PropertyEnums.SalesInvoiceDetailProperty.CustomerRecordNumber;
                case "QtyReceived": return PropertyEnums.SalesInvoiceDetailProperty.QtyReceived;
                case "RetainagePercent": return PropertyEnums.SalesInvoiceDetailProperty.RetainagePercent;
                case "SalesTaxType": return PropertyEnums.SalesInvoiceDetailProperty.SalesTaxType;
                case "StockingQtyReceived": return PropertyEnums.SalesInvoiceDetailProperty.StockingQtyReceived;
                case "TaxAuthorityCode": return PropertyEnums.SalesInvoiceDetailProperty.TaxAuthorityCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesInvoiceDetail(Guid gUID)
        {
            SalesInvoiceDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesInvoiceDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), SalesInvoiceDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(SalesInvoiceDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesInvoiceDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesInvoiceDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesInvoiceDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesInvoiceDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesInvoiceDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesInvoiceDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoiceDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesInvoiceDetail));
                if (!HasStaticSavedEventHandler(typeof(SalesInvoiceDetail)) && !HasStaticDeletedEventHandler(typeof(SalesInvoiceDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoiceDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesInvoiceDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesInvoiceDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoiceDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesInvoiceDetail));
                if (!HasStaticSavedEventHandler(typeof(SalesInvoiceDetail)) && !HasStaticDeletedEventHandler(typeof(SalesInvoiceDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesInvoiceDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

    }
}
