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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SalesOrderDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SalesOrderDetailFactory))]
    public partial class SalesOrderDetail : OrderDetail, IKeyedData<KeyInfo<Guid>>
    {
        public SalesOrderDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrderDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrderDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrderDetail(SalesOrderDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public SalesOrderDetail(ITracksChanges parent, string parentPropertyName, SalesOrderDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new SalesOrderDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as SalesOrderDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return SalesOrderDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new SalesOrderDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new SalesOrderDetail(DHO.Key);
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

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<Guid>(GUID));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
                retVal.AddRange(keys);
            return retVal;
        }

        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Amount": return PropertyEnums.SalesOrderDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.SalesOrderDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.SalesOrderDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.SalesOrderDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.SalesOrderDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.SalesOrderDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.SalesOrderDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.SalesOrderDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.SalesOrderDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.SalesOrderDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.SalesOrderDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.SalesOrderDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.SalesOrderDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.SalesOrderDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.SalesOrderDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.SalesOrderDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.SalesOrderDetailProperty.LinkJournalRowEx;
                case "AmountReceived": return PropertyEnums.SalesOrderDetailProperty.AmountReceived;
                case "ItemRecordNumber": return PropertyEnums.SalesOrderDetailProperty.ItemRecordNumber;
                case "POCreated": return PropertyEnums.SalesOrderDetailProperty.POCreated;
                case "QtyReceived": return PropertyEnums.SalesOrderDetailProperty.QtyReceived;
                case "Quantity": return PropertyEnums.SalesOrderDetailProperty.Quantity;
                case "StockingQtyReceived": return PropertyEnums.SalesOrderDetailProperty.StockingQtyReceived;
                case "StockingQuantity": return PropertyEnums.SalesOrderDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.SalesOrderDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.SalesOrderDetailProperty.UnitPrice;
                case "UnitMeasureGuid": return PropertyEnums.SalesOrderDetailProperty.UnitMeasureGuid;
                case "CustomerRecordNumber": return PropertyEnums.SalesOrderDetailProperty.CustomerRecordNumber;
                case "SalesTaxType": return PropertyEnums.SalesOrderDetailProperty.SalesTaxType;
                case "TaxAuthorityCode": return PropertyEnums.SalesOrderDetailProperty.TaxAuthorityCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteSalesOrderDetail(Guid gUID)
        {
            SalesOrderDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesSalesOrderDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), SalesOrderDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(SalesOrderDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(SalesOrderDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(SalesOrderDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesOrderDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(SalesOrderDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler SalesOrderDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(SalesOrderDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrderDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(SalesOrderDetail));
                if (!HasStaticSavedEventHandler(typeof(SalesOrderDetail)) && !HasStaticDeletedEventHandler(typeof(SalesOrderDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrderDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler SalesOrderDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(SalesOrderDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrderDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(SalesOrderDetail));
                if (!HasStaticSavedEventHandler(typeof(SalesOrderDetail)) && !HasStaticDeletedEventHandler(typeof(SalesOrderDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SalesOrderDetail));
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
