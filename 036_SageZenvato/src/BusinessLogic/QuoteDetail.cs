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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(QuoteDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(QuoteDetailFactory))]
    public partial class QuoteDetail : InvoiceDetail, IKeyedData<KeyInfo<Guid>>
    {
        public QuoteDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public QuoteDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public QuoteDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public QuoteDetail(QuoteDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public QuoteDetail(ITracksChanges parent, string parentPropertyName, QuoteDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new QuoteDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as QuoteDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return QuoteDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new QuoteDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new QuoteDetail(DHO.Key);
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
                case "Amount": return PropertyEnums.QuoteDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.QuoteDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.QuoteDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.QuoteDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.QuoteDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.QuoteDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.QuoteDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.QuoteDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.QuoteDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.QuoteDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.QuoteDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.QuoteDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.QuoteDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.QuoteDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.QuoteDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.QuoteDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.QuoteDetailProperty.LinkJournalRowEx;
                case "HasSerialNumbers": return PropertyEnums.QuoteDetailProperty.HasSerialNumbers;
                case "IncludeInInvLedger": return PropertyEnums.QuoteDetailProperty.IncludeInInvLedger;
                case "InvNumForThisTrx": return PropertyEnums.QuoteDetailProperty.InvNumForThisTrx;
                case "ItemRecordNumber": return PropertyEnums.QuoteDetailProperty.ItemRecordNumber;
                case "LinkToAnotherTrx": return PropertyEnums.QuoteDetailProperty.LinkToAnotherTrx;
                case "LinkToAnotherTrxIndex": return PropertyEnums.QuoteDetailProperty.LinkToAnotherTrxIndex;
                case "POCreated": return PropertyEnums.QuoteDetailProperty.POCreated;
                case "Quantity": return PropertyEnums.QuoteDetailProperty.Quantity;
                case "StockingQuantity": return PropertyEnums.QuoteDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.QuoteDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.QuoteDetailProperty.UnitPrice;
                case "UnitMeasureGuID": return PropertyEnums.QuoteDetailProperty.UnitMeasureGuID;
                case "CustomerRecordNumber": return PropertyEnums.QuoteDetailProperty.CustomerRecordNumber;
                case "SalesTaxType": return PropertyEnums.QuoteDetailProperty.SalesTaxType;
                case "TaxAuthorityCode": return PropertyEnums.QuoteDetailProperty.TaxAuthorityCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteQuoteDetail(Guid gUID)
        {
            QuoteDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesQuoteDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), QuoteDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(QuoteDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(QuoteDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(QuoteDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(QuoteDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(QuoteDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler QuoteDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(QuoteDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(QuoteDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(QuoteDetail));
                if (!HasStaticSavedEventHandler(typeof(QuoteDetail)) && !HasStaticDeletedEventHandler(typeof(QuoteDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(QuoteDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler QuoteDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(QuoteDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(QuoteDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(QuoteDetail));
                if (!HasStaticSavedEventHandler(typeof(QuoteDetail)) && !HasStaticDeletedEventHandler(typeof(QuoteDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(QuoteDetail));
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
