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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CashReceiptDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CashReceiptDetailFactory))]
    public partial class CashReceiptDetail : CheckDetail, IKeyedData<KeyInfo<Guid>>
    {
        public CashReceiptDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceiptDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceiptDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceiptDetail(CashReceiptDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public CashReceiptDetail(ITracksChanges parent, string parentPropertyName, CashReceiptDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new CashReceiptDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as CashReceiptDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CashReceiptDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CashReceiptDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new CashReceiptDetail(DHO.Key);
        }

        public uint CustomerRecordNumber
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

        public uint SalesTaxType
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

        public string TaxAuthorityCode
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

        public uint VendorRecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.VendorRecordNumber; }
            set
            {
                if (VendorRecordNumber != value)
                {
                    PrePropertySet("VendorRecordNumber", VendorRecordNumber, value);
                    try
                    {
                        MyDHO.VendorRecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("VendorRecordNumber", value);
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
                case "Amount": return PropertyEnums.CashReceiptDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.CashReceiptDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.CashReceiptDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.CashReceiptDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.CashReceiptDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.CashReceiptDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.CashReceiptDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.CashReceiptDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.CashReceiptDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.CashReceiptDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.CashReceiptDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.CashReceiptDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.CashReceiptDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.CashReceiptDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.CashReceiptDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.CashReceiptDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.CashReceiptDetailProperty.LinkJournalRowEx;
                case "HasSerialNumbers": return PropertyEnums.CashReceiptDetailProperty.HasSerialNumbers;
                case "IncludeInInvLedger": return PropertyEnums.CashReceiptDetailProperty.IncludeInInvLedger;
                case "InvNumForThisTrx": return PropertyEnums.CashReceiptDetailProperty.InvNumForThisTrx;
                case "ItemRecordNumber": return PropertyEnums.CashReceiptDetailProperty.ItemRecordNumber;
                case "LinkToAnotherTrx": return PropertyEnums.CashReceiptDetailProperty.LinkToAnotherTrx;
                case "LinkToOtherTrxIndex": return PropertyEnums.CashReceiptDetailProperty.LinkToOtherTrxIndex;
                case "Quantity": return PropertyEnums.CashReceiptDetailProperty.Quantity;
                case "StockingQuantity": return PropertyEnums.CashReceiptDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.CashReceiptDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.CashReceiptDetailProperty.UnitPrice;
                case "UnitMeasureGuid": return PropertyEnums.CashReceiptDetailProperty.UnitMeasureGuid;
                case "CustomerRecordNumber": return PropertyEnums.CashReceiptDetailProperty.CustomerRecordNumber;
                case "SalesTaxType": return PropertyEnums.CashReceiptDetailProperty.SalesTaxType;
                case "TaxAuthorityCode": return PropertyEnums.CashReceiptDetailProperty.TaxAuthorityCode;
                case "VendorRecordNumber": return PropertyEnums.CashReceiptDetailProperty.VendorRecordNumber;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        /// <summary>The receipt's discount row for the invoice this row pays, found or made.</summary>
        public CashReceiptDetail FindOrCreateDiscountDetail()
        {
            return (CashReceiptDetail)FindOrCreateDiscountRow(delegate { return new CashReceiptDetail(); });
        }

        public static void DeleteCashReceiptDetail(Guid gUID)
        {
            CashReceiptDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCashReceiptDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), CashReceiptDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(CashReceiptDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(CashReceiptDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(CashReceiptDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(CashReceiptDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(CashReceiptDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler CashReceiptDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(CashReceiptDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceiptDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(CashReceiptDetail));
                if (!HasStaticSavedEventHandler(typeof(CashReceiptDetail)) && !HasStaticDeletedEventHandler(typeof(CashReceiptDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceiptDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler CashReceiptDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(CashReceiptDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceiptDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(CashReceiptDetail));
                if (!HasStaticSavedEventHandler(typeof(CashReceiptDetail)) && !HasStaticDeletedEventHandler(typeof(CashReceiptDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CashReceiptDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        private SalesInvoice m_salesInvoice;

        /// <summary>
        /// The sales invoice this receipt line pays: the one its link names (by PostOrder),
        /// loaded on first use.
        /// </summary>
        public SalesInvoice SalesInvoice
        {
            get
            {
                if (m_salesInvoice == null || m_salesInvoice.PostOrder != LinkToAnotherTrx)
                {
                    if (LinkToAnotherTrx != 0 && SalesInvoice.DoesSalesInvoiceExist(LinkToAnotherTrx))
                        m_salesInvoice = new SalesInvoice(new KeyInfo<int>(LinkToAnotherTrx));
                    else
                        m_salesInvoice = new SalesInvoice(this, "SalesInvoice", MyDHO.SalesInvoice);
                    PropertyInitialized("SalesInvoice");
                }
                return m_salesInvoice;
            }
        }

    }
}
