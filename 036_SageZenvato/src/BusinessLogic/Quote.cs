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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(QuoteDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(QuoteFactory))]
    public partial class Quote : Invoice, IKeyedData<KeyInfo<Guid>>
    {
        public Quote()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Quote(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Quote(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Quote(QuoteDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Quote(ITracksChanges parent, string parentPropertyName, QuoteDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new QuoteDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as QuoteDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return QuoteDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new QuoteDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Quote(DHO.Key);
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

        public System.Nullable<DateTime> GoodThruDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.GoodThruDate; }
            set
            {
                if (!object.Equals(GoodThruDate, value))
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

        private QuoteDetailList m_journalQuoteDetails;
        public QuoteDetailList JournalQuoteDetails
        {
            get
            {
                if (m_journalQuoteDetails == null)
                {
                    m_journalQuoteDetails = new QuoteDetailList(MyDHO.JournalQuoteDetails);
                    m_journalQuoteDetails.SetParentInfo(this, "JournalQuoteDetails");
                    if (!IsAdded && !MyDHO.JournalQuoteDetails.HasAnyDataBeenLoaded)
                        m_journalQuoteDetails.LoadAll();
                    PropertyInitialized("JournalQuoteDetails");
                }
                return m_journalQuoteDetails;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasJournalQuoteDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; lines without a row number take their place in the list.
                uint rowNumber = 0;
                foreach (QuoteDetail line in JournalQuoteDetails)
                {
                    rowNumber++;
                    line.PostOrder = PostOrder;
                    if (line.RowNumber == 0)
                        line.RowNumber = rowNumber;
                }
                JournalQuoteDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasJournalQuoteDetailsBeenLoaded)
                    JournalQuoteDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasJournalQuoteDetailsBeenLoaded)
                JournalQuoteDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasJournalQuoteDetailsBeenLoaded)
                JournalQuoteDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasJournalQuoteDetailsBeenLoaded)
                retVal = JournalQuoteDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_journalQuoteDetails = null;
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
                case "GLAcntNumber": return PropertyEnums.QuoteProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.QuoteProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.QuoteProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.QuoteProperty.MainAmount;
                case "PostOrder": return PropertyEnums.QuoteProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.QuoteProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.QuoteProperty.Recurr2;
                case "Reference": return PropertyEnums.QuoteProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.QuoteProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.QuoteProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.QuoteProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.QuoteProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.QuoteProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.QuoteProperty.JournalEx;
                case "Description": return PropertyEnums.QuoteProperty.Description;
                case "AmountPaid": return PropertyEnums.QuoteProperty.AmountPaid;
                case "AppName": return PropertyEnums.QuoteProperty.AppName;
                case "Comment2": return PropertyEnums.QuoteProperty.Comment2;
                case "CompletedDate": return PropertyEnums.QuoteProperty.CompletedDate;
                case "CustomerInvoiceNo": return PropertyEnums.QuoteProperty.CustomerInvoiceNo;
                case "CustomerSONo": return PropertyEnums.QuoteProperty.CustomerSONo;
                case "DiscountAmount": return PropertyEnums.QuoteProperty.DiscountAmount;
                case "Discountdate": return PropertyEnums.QuoteProperty.Discountdate;
                case "DropShipRecordNumber": return PropertyEnums.QuoteProperty.DropShipRecordNumber;
                case "HasPartner": return PropertyEnums.QuoteProperty.HasPartner;
                case "INV_POSOOrderNumber": return PropertyEnums.QuoteProperty.INV_POSOOrderNumber;
                case "IsDropShip": return PropertyEnums.QuoteProperty.IsDropShip;
                case "LastActivityDate": return PropertyEnums.QuoteProperty.LastActivityDate;
                case "LastUsedDistNumber": return PropertyEnums.QuoteProperty.LastUsedDistNumber;
                case "PrintCommentAtEnd": return PropertyEnums.QuoteProperty.PrintCommentAtEnd;
                case "PurchOrder": return PropertyEnums.QuoteProperty.PurchOrder;
                case "ShipByDate": return PropertyEnums.QuoteProperty.ShipByDate;
                case "ShipDate": return PropertyEnums.QuoteProperty.ShipDate;
                case "ShipVia": return PropertyEnums.QuoteProperty.ShipVia;
                case "TermsDescription": return PropertyEnums.QuoteProperty.TermsDescription;
                case "Comment": return PropertyEnums.QuoteProperty.Comment;
                case "GoodThruDate": return PropertyEnums.QuoteProperty.GoodThruDate;
                case "EmpRecordNumber": return PropertyEnums.QuoteProperty.EmpRecordNumber;
                case "Comment3": return PropertyEnums.QuoteProperty.Comment3;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteQuote(Int32 postOrder)
        {
            QuoteDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesQuoteExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), QuoteDLO.Instance);
        }

        public static void DeleteQuote(Guid journalGUID)
        {
            QuoteDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesQuoteExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), QuoteDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a Quote to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new Quote(fromKey).GetKeys())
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
                    OnStaticSavedEvent(typeof(Quote), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Quote), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Quote), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Quote), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Quote), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler QuoteSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Quote));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Quote));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Quote));
                if (!HasStaticSavedEventHandler(typeof(Quote)) && !HasStaticDeletedEventHandler(typeof(Quote)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Quote));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler QuoteDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Quote));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Quote));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Quote));
                if (!HasStaticSavedEventHandler(typeof(Quote)) && !HasStaticDeletedEventHandler(typeof(Quote)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Quote));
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
            get { return JournalQuoteDetails; }
        }

    }
}
