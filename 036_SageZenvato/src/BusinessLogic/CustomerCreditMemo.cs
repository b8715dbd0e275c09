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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(CustomerCreditMemoDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(CustomerCreditMemoFactory))]
    public partial class CustomerCreditMemo : SalesInvoice
    {
        public CustomerCreditMemo()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemo(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemo(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemo(CustomerCreditMemoDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public CustomerCreditMemo(ITracksChanges parent, string parentPropertyName, CustomerCreditMemoDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new CustomerCreditMemoDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as CustomerCreditMemoDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return CustomerCreditMemoDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new CustomerCreditMemoDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new CustomerCreditMemo(DHO.Key);
        }

        private CustomerCreditMemoDetailList m_creditMemoDetails;
        public CustomerCreditMemoDetailList CreditMemoDetails
        {
            get
            {
                if (m_creditMemoDetails == null)
                {
                    m_creditMemoDetails = new CustomerCreditMemoDetailList(MyDHO.CreditMemoDetails);
                    m_creditMemoDetails.SetParentInfo(this, "CreditMemoDetails");
                    if (!IsAdded && !MyDHO.CreditMemoDetails.HasAnyDataBeenLoaded)
                        m_creditMemoDetails.LoadAll();
                    PropertyInitialized("CreditMemoDetails");
                }
                return m_creditMemoDetails;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasCreditMemoDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; lines without a row number take their place in the list.
                uint rowNumber = 0;
                foreach (CustomerCreditMemoDetail line in CreditMemoDetails)
                {
                    rowNumber++;
                    line.PostOrder = PostOrder;
                    if (line.RowNumber == 0)
                        line.RowNumber = rowNumber;
                }
                CreditMemoDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasCreditMemoDetailsBeenLoaded)
                    CreditMemoDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasCreditMemoDetailsBeenLoaded)
                CreditMemoDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasCreditMemoDetailsBeenLoaded)
                CreditMemoDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasCreditMemoDetailsBeenLoaded)
                retVal = CreditMemoDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_creditMemoDetails = null;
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
                case "GLAcntNumber": return PropertyEnums.CustomerCreditMemoProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.CustomerCreditMemoProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.CustomerCreditMemoProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.CustomerCreditMemoProperty.MainAmount;
                case "PostOrder": return PropertyEnums.CustomerCreditMemoProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.CustomerCreditMemoProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.CustomerCreditMemoProperty.Recurr2;
                case "Reference": return PropertyEnums.CustomerCreditMemoProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.CustomerCreditMemoProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.CustomerCreditMemoProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.CustomerCreditMemoProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.CustomerCreditMemoProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.CustomerCreditMemoProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.CustomerCreditMemoProperty.JournalEx;
                case "Description": return PropertyEnums.CustomerCreditMemoProperty.Description;
                case "AmountPaid": return PropertyEnums.CustomerCreditMemoProperty.AmountPaid;
                case "AppName": return PropertyEnums.CustomerCreditMemoProperty.AppName;
                case "Comment2": return PropertyEnums.CustomerCreditMemoProperty.Comment2;
                case "CompletedDate": return PropertyEnums.CustomerCreditMemoProperty.CompletedDate;
                case "CustomerInvoiceNo": return PropertyEnums.CustomerCreditMemoProperty.CustomerInvoiceNo;
                case "CustomerSONo": return PropertyEnums.CustomerCreditMemoProperty.CustomerSONo;
                case "DiscountAmount": return PropertyEnums.CustomerCreditMemoProperty.DiscountAmount;
                case "Discountdate": return PropertyEnums.CustomerCreditMemoProperty.Discountdate;
                case "DropShipRecordNumber": return PropertyEnums.CustomerCreditMemoProperty.DropShipRecordNumber;
                case "HasPartner": return PropertyEnums.CustomerCreditMemoProperty.HasPartner;
                case "INV_POSOOrderNumber": return PropertyEnums.CustomerCreditMemoProperty.INV_POSOOrderNumber;
                case "IsDropShip": return PropertyEnums.CustomerCreditMemoProperty.IsDropShip;
                case "LastActivityDate": return PropertyEnums.CustomerCreditMemoProperty.LastActivityDate;
                case "LastUsedDistNumber": return PropertyEnums.CustomerCreditMemoProperty.LastUsedDistNumber;
                case "PrintCommentAtEnd": return PropertyEnums.CustomerCreditMemoProperty.PrintCommentAtEnd;
                case "PurchOrder": return PropertyEnums.CustomerCreditMemoProperty.PurchOrder;
                case "ShipByDate": return PropertyEnums.CustomerCreditMemoProperty.ShipByDate;
                case "ShipDate": return PropertyEnums.CustomerCreditMemoProperty.ShipDate;
                case "ShipVia": return PropertyEnums.CustomerCreditMemoProperty.ShipVia;
                case "TermsDescription": return PropertyEnums.CustomerCreditMemoProperty.TermsDescription;
                case "DateDue": return PropertyEnums.CustomerCreditMemoProperty.DateDue;
                case "Comment": return PropertyEnums.CustomerCreditMemoProperty.Comment;
                case "Comment3": return PropertyEnums.CustomerCreditMemoProperty.Comment3;
                case "EmpRecordNumber": return PropertyEnums.CustomerCreditMemoProperty.EmpRecordNumber;
                case "QuoteIDForSales": return PropertyEnums.CustomerCreditMemoProperty.QuoteIDForSales;
                case "ReturnAuthorization": return PropertyEnums.CustomerCreditMemoProperty.ReturnAuthorization;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteCustomerCreditMemo(Int32 postOrder)
        {
            CustomerCreditMemoDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerCreditMemoExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), CustomerCreditMemoDLO.Instance);
        }

        public static void DeleteCustomerCreditMemo(Guid journalGUID)
        {
            CustomerCreditMemoDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesCustomerCreditMemoExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), CustomerCreditMemoDLO.Instance);
        }

        /// <summary>
        /// Translates a key of a CustomerCreditMemo to its key of another kind, through the record it names.
        /// </summary>
        public static T TranslateKeyTo<T>(KeyInfoBase fromKey) where T : KeyInfoBase, new()
        {
            foreach (KeyInfoBase key in new CustomerCreditMemo(fromKey).GetKeys())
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
                    OnStaticSavedEvent(typeof(CustomerCreditMemo), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(CustomerCreditMemo), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(CustomerCreditMemo), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(CustomerCreditMemo), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(CustomerCreditMemo), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler CustomerCreditMemoSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(CustomerCreditMemo));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemo));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(CustomerCreditMemo));
                if (!HasStaticSavedEventHandler(typeof(CustomerCreditMemo)) && !HasStaticDeletedEventHandler(typeof(CustomerCreditMemo)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemo));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler CustomerCreditMemoDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(CustomerCreditMemo));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemo));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(CustomerCreditMemo));
                if (!HasStaticSavedEventHandler(typeof(CustomerCreditMemo)) && !HasStaticDeletedEventHandler(typeof(CustomerCreditMemo)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(CustomerCreditMemo));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public new KeyInfo<Guid> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>
        /// The detail lines of the transaction.
        /// </summary>
        public override ZenvatoEntityList TransactionDetails
        {
            get { return CreditMemoDetails; }
        }

    }
}
