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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CustomerCreditMemoDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CustomerCreditMemoDetailFactory))]
    public partial class CustomerCreditMemoDetail : SalesInvoiceDetail
    {
        public CustomerCreditMemoDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemoDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemoDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemoDetail(CustomerCreditMemoDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemoDetail(ITracksChanges parent, string parentPropertyName, CustomerCreditMemoDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new CustomerCreditMemoDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as CustomerCreditMemoDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CustomerCreditMemoDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CustomerCreditMemoDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new CustomerCreditMemoDetail(DHO.Key);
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
                case "Amount": return PropertyEnums.CustomerCreditMemoDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.CustomerCreditMemoDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.CustomerCreditMemoDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.CustomerCreditMemoDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.CustomerCreditMemoDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.CustomerCreditMemoDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.CustomerCreditMemoDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.CustomerCreditMemoDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.CustomerCreditMemoDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.CustomerCreditMemoDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.CustomerCreditMemoDetailProperty.LinkJournalRowEx;
                case "HasSerialNumbers": return PropertyEnums.CustomerCreditMemoDetailProperty.HasSerialNumbers;
                case "IncludeInInvLedger": return PropertyEnums.CustomerCreditMemoDetailProperty.IncludeInInvLedger;
                case "InvNumForThisTrx": return PropertyEnums.CustomerCreditMemoDetailProperty.InvNumForThisTrx;
                case "ItemRecordNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.ItemRecordNumber;
                case "LinkToAnotherTrx": return PropertyEnums.CustomerCreditMemoDetailProperty.LinkToAnotherTrx;
                case "LinkToAnotherTrxIndex": return PropertyEnums.CustomerCreditMemoDetailProperty.LinkToAnotherTrxIndex;
                case "POCreated": return PropertyEnums.CustomerCreditMemoDetailProperty.POCreated;
                case "Quantity": return PropertyEnums.CustomerCreditMemoDetailProperty.Quantity;
                case "StockingQuantity": return PropertyEnums.CustomerCreditMemoDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.CustomerCreditMemoDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.CustomerCreditMemoDetailProperty.UnitPrice;
                case "UnitMeasureGuID": return PropertyEnums.CustomerCreditMemoDetailProperty.UnitMeasureGuID;
                case "CustomerRecordNumber": return PropertyEnums.CustomerCreditMemoDetailProperty.CustomerRecordNumber;
                case "QtyReceived": return PropertyEnums.CustomerCreditMemoDetailProperty.QtyReceived;
                case "RetainagePercent": return PropertyEnums.CustomerCreditMemoDetailProperty.RetainagePercent;
                case "SalesTaxType": return PropertyEnums.CustomerCreditMemoDetailProperty.SalesTaxType;
                case "StockingQtyReceived": return PropertyEnums.CustomerCreditMemoDetailProperty.StockingQtyReceived;
                case "TaxAuthorityCode": return PropertyEnums.CustomerCreditMemoDetailProperty.TaxAuthorityCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteCustomerCreditMemoDetail(Guid gUID)
        {
            CustomerCreditMemoDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerCreditMemoDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), CustomerCreditMemoDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(CustomerCreditMemoDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(CustomerCreditMemoDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(CustomerCreditMemoDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(CustomerCreditMemoDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(CustomerCreditMemoDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler CustomerCreditMemoDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(CustomerCreditMemoDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemoDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(CustomerCreditMemoDetail));
                if (!HasStaticSavedEventHandler(typeof(CustomerCreditMemoDetail)) && !HasStaticDeletedEventHandler(typeof(CustomerCreditMemoDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemoDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler CustomerCreditMemoDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(CustomerCreditMemoDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemoDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(CustomerCreditMemoDetail));
                if (!HasStaticSavedEventHandler(typeof(CustomerCreditMemoDetail)) && !HasStaticDeletedEventHandler(typeof(CustomerCreditMemoDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemoDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public new KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

    }
}
