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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(ProposalDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ProposalDetailFactory))]
    public partial class ProposalDetail : OrderDetail, IKeyedData<KeyInfo<Guid>>
    {
        public ProposalDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ProposalDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ProposalDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public ProposalDetail(ProposalDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public ProposalDetail(ITracksChanges parent, string parentPropertyName, ProposalDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new ProposalDetailDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as ProposalDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return ProposalDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new ProposalDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new ProposalDetail(DHO.Key);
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
                case "Amount": return PropertyEnums.ProposalDetailProperty.Amount;
                case "DateCleared": return PropertyEnums.ProposalDetailProperty.DateCleared;
                case "DistNumber": return PropertyEnums.ProposalDetailProperty.DistNumber;
                case "GLAcntNumber": return PropertyEnums.ProposalDetailProperty.GLAcntNumber;
                case "GUID": return PropertyEnums.ProposalDetailProperty.GUID;
                case "IncludeinGL": return PropertyEnums.ProposalDetailProperty.IncludeinGL;
                case "Journal": return PropertyEnums.ProposalDetailProperty.Journal;
                case "PostOrder": return PropertyEnums.ProposalDetailProperty.PostOrder;
                case "RowDate": return PropertyEnums.ProposalDetailProperty.RowDate;
                case "RowDescription": return PropertyEnums.ProposalDetailProperty.RowDescription;
                case "RowNumber": return PropertyEnums.ProposalDetailProperty.RowNumber;
                case "RowType": return PropertyEnums.ProposalDetailProperty.RowType;
                case "CostRecordNumber": return PropertyEnums.ProposalDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return PropertyEnums.ProposalDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return PropertyEnums.ProposalDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return PropertyEnums.ProposalDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return PropertyEnums.ProposalDetailProperty.LinkJournalRowEx;
                case "AmountReceived": return PropertyEnums.ProposalDetailProperty.AmountReceived;
                case "ItemRecordNumber": return PropertyEnums.ProposalDetailProperty.ItemRecordNumber;
                case "POCreated": return PropertyEnums.ProposalDetailProperty.POCreated;
                case "QtyReceived": return PropertyEnums.ProposalDetailProperty.QtyReceived;
                case "Quantity": return PropertyEnums.ProposalDetailProperty.Quantity;
                case "StockingQtyReceived": return PropertyEnums.ProposalDetailProperty.StockingQtyReceived;
                case "StockingQuantity": return PropertyEnums.ProposalDetailProperty.StockingQuantity;
                case "StockingUnitPrice": return PropertyEnums.ProposalDetailProperty.StockingUnitPrice;
                case "UnitPrice": return PropertyEnums.ProposalDetailProperty.UnitPrice;
                case "UnitMeasureGuid": return PropertyEnums.ProposalDetailProperty.UnitMeasureGuid;
                case "CustomerRecordNumber": return PropertyEnums.ProposalDetailProperty.CustomerRecordNumber;
                case "SalesTaxType": return PropertyEnums.ProposalDetailProperty.SalesTaxType;
                case "TaxAuthorityCode": return PropertyEnums.ProposalDetailProperty.TaxAuthorityCode;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteProposalDetail(Guid gUID)
        {
            ProposalDetailDLO.Instance.Delete(new KeyInfo<Guid>(gUID));
        }

        public void Load(Guid gUID)
        {
            base.Load(new KeyInfo<Guid>(gUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesProposalDetailExist(Guid gUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(gUID), ProposalDetailDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(ProposalDetail), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(ProposalDetail), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(ProposalDetail), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(ProposalDetail), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(ProposalDetail), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler ProposalDetailSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(ProposalDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(ProposalDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(ProposalDetail));
                if (!HasStaticSavedEventHandler(typeof(ProposalDetail)) && !HasStaticDeletedEventHandler(typeof(ProposalDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(ProposalDetail));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler ProposalDetailDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(ProposalDetail));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(ProposalDetail));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(ProposalDetail));
                if (!HasStaticSavedEventHandler(typeof(ProposalDetail)) && !HasStaticDeletedEventHandler(typeof(ProposalDetail)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(ProposalDetail));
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
