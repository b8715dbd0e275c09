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
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(ProposalDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(ProposalFactory))]
    public partial class Proposal : Order, IKeyedData<KeyInfo<Guid>>
    {
        public Proposal()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Proposal(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Proposal(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Proposal(ProposalDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Proposal(ITracksChanges parent, string parentPropertyName, ProposalDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new ProposalDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return DHO as ProposalDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return ProposalDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new ProposalDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Proposal(DHO.Key);
        }

        public ushort ProposalAccepted
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.ProposalAccepted; }
            set
            {
                if (ProposalAccepted != value)
                {
                    PrePropertySet("ProposalAccepted", ProposalAccepted, value);
                    try
                    {
                        MyDHO.ProposalAccepted = value;
                    }
                    finally
                    {
                        PostPropertySet("ProposalAccepted", value);
                    }
                }
            }
        }

        public DateTime? DateDue
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.DateDue; }
            set
            {
                if (DateDue != value)
                {
                    PrePropertySet("DateDue", DateDue, value);
                    try
                    {
                        MyDHO.DateDue = value;
                    }
                    finally
                    {
                        PostPropertySet("DateDue", value);
                    }
                }
            }
        }

        public uint EmpRecordNumber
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

        private ProposalDetailList m_proposalDetails;
        public ProposalDetailList ProposalDetails
        {
            get
            {
                if (m_proposalDetails == null)
                {
                    m_proposalDetails = new ProposalDetailList(MyDHO.ProposalDetails);
                    m_proposalDetails.SetParentInfo(this, "ProposalDetails");
                    if (!IsAdded && !MyDHO.ProposalDetails.HasAnyDataBeenLoaded)
                        m_proposalDetails.LoadAll();
                    PropertyInitialized("ProposalDetails");
                }
                return m_proposalDetails;
            }
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasProposalDetailsBeenLoaded)
            {
                // The lines hang off the header's PostOrder, which a new header only has once
                // it is saved; lines without a row number take their place in the list.
                uint rowNumber = 0;
                foreach (ProposalDetail line in ProposalDetails)
                {
                    rowNumber++;
                    line.PostOrder = PostOrder;
                    if (line.RowNumber == 0)
                        line.RowNumber = rowNumber;
                }
                ProposalDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded)
            {
                if (MyDHO.HasProposalDetailsBeenLoaded)
                    ProposalDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasProposalDetailsBeenLoaded)
                ProposalDetails.AcceptChanges();
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasProposalDetailsBeenLoaded)
                ProposalDetails.MarkAsDeleted();
            base.MarkAsDeleted();
        }

        protected override bool ValidateCompositeObjects(ValidationProblemList problemList)
        {
            bool retVal = base.ValidateCompositeObjects(problemList);
            if (retVal && MyDHO.HasProposalDetailsBeenLoaded)
                retVal = ProposalDetails.Validate(problemList);
            return retVal;
        }

        private void DetachFromWrappers()
        {
            m_proposalDetails = null;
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
                case "GLAcntNumber": return PropertyEnums.ProposalProperty.GLAcntNumber;
                case "IsBegBal": return PropertyEnums.ProposalProperty.IsBegBal;
                case "JournalGUID": return PropertyEnums.ProposalProperty.JournalGUID;
                case "MainAmount": return PropertyEnums.ProposalProperty.MainAmount;
                case "PostOrder": return PropertyEnums.ProposalProperty.PostOrder;
                case "RecurNumber": return PropertyEnums.ProposalProperty.RecurNumber;
                case "Recurr2": return PropertyEnums.ProposalProperty.Recurr2;
                case "Reference": return PropertyEnums.ProposalProperty.Reference;
                case "SalesTaxCode": return PropertyEnums.ProposalProperty.SalesTaxCode;
                case "TrxIsPosted": return PropertyEnums.ProposalProperty.TrxIsPosted;
                case "TrxVoidedBy": return PropertyEnums.ProposalProperty.TrxVoidedBy;
                case "LastSavedAt": return PropertyEnums.ProposalProperty.LastSavedAt;
                case "ExtendedType": return PropertyEnums.ProposalProperty.ExtendedType;
                case "JournalEx": return PropertyEnums.ProposalProperty.JournalEx;
                case "Description": return PropertyEnums.ProposalProperty.Description;
                case "DiscountAmount": return PropertyEnums.ProposalProperty.DiscountAmount;
                case "Discountdate": return PropertyEnums.ProposalProperty.Discountdate;
                case "DropShipRecordNumber": return PropertyEnums.ProposalProperty.DropShipRecordNumber;
                case "IsDropShip": return PropertyEnums.ProposalProperty.IsDropShip;
                case "LastUsedDistNumber": return PropertyEnums.ProposalProperty.LastUsedDistNumber;
                case "POSOisClosed": return PropertyEnums.ProposalProperty.POSOisClosed;
                case "PrintCommentAtEnd": return PropertyEnums.ProposalProperty.PrintCommentAtEnd;
                case "PurchOrder": return PropertyEnums.ProposalProperty.PurchOrder;
                case "ShipByDate": return PropertyEnums.ProposalProperty.ShipByDate;
                case "ShipDate": return PropertyEnums.ProposalProperty.ShipDate;
                case "ShipVia": return PropertyEnums.ProposalProperty.ShipVia;
                case "TermsDescription": return PropertyEnums.ProposalProperty.TermsDescription;
                case "ProposalAccepted": return PropertyEnums.ProposalProperty.ProposalAccepted;
                case "DateDue": return PropertyEnums.ProposalProperty.DateDue;
                case "EmpRecordNumber": return PropertyEnums.ProposalProperty.EmpRecordNumber;
                case "Comment": return PropertyEnums.ProposalProperty.Comment;
                case "Comment2": return PropertyEnums.ProposalProperty.Comment2;
                case "GoodThruDate": return PropertyEnums.ProposalProperty.GoodThruDate;
                case "Comment3": return PropertyEnums.ProposalProperty.Comment3;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public static void DeleteProposal(Int32 postOrder)
        {
            ProposalDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesProposalExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), ProposalDLO.Instance);
        }

        public static void DeleteProposal(Guid journalGUID)
        {
            ProposalDLO.Instance.Delete(new KeyInfo<Guid>(journalGUID));
        }

        public void Load(Guid journalGUID)
        {
            base.Load(new KeyInfo<Guid>(journalGUID));
            PostPropertySet(String.Empty, null);
        }

        public static bool DoesProposalExist(Guid journalGUID)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGUID), ProposalDLO.Instance);
        }

        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Proposal), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Proposal), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Proposal), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Proposal), type, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Proposal), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), KeyAsBaseType as KeyInfo<Guid>);
        }

        public static event SavedEventHandler ProposalSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Proposal));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Proposal));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Proposal));
                if (!HasStaticSavedEventHandler(typeof(Proposal)) && !HasStaticDeletedEventHandler(typeof(Proposal)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Proposal));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        public static event DeletedEventHandler ProposalDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Proposal));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Proposal));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Proposal));
                if (!HasStaticSavedEventHandler(typeof(Proposal)) && !HasStaticDeletedEventHandler(typeof(Proposal)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Proposal));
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
            get { return ProposalDetails; }
        }

    }
}
