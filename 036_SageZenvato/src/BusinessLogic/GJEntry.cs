using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text.RegularExpressions;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataAccess.Collections;
using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A general journal entry: a journal header in the general journal and its lines, which must balance.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(GJEntryDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(GJEntryFactory))]
    public partial class GJEntry : Transaction
    {
        private GJEntryDetailList m_gjEntryDetails;

        public GJEntry()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntry(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntry(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntry(GJEntryDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntry(ITracksChanges parent, string parentPropertyName, GJEntryDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The data holding object contained by the business object.
        /// </summary>
        protected new GJEntryDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as GJEntryDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return GJEntryDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new GJEntryDHO();
        }

        #region Properties

        public bool HasPartner
        {
            [DebuggerStepThrough]
            get { return MyDHO.HasPartner; }
            set
            {
                if (HasPartner != value)
                {
                    PrePropertySet("HasPartner", HasPartner, value);
                    try
                    {
                        MyDHO.HasPartner = value;
                    }
                    finally
                    {
                        PostPropertySet("HasPartner", value);
                    }
                }
            }
        }

        public bool IsReversed
        {
            [DebuggerStepThrough]
            get { return MyDHO.IsReversed; }
            set
            {
                if (IsReversed != value)
                {
                    PrePropertySet("IsReversed", IsReversed, value);
                    try
                    {
                        MyDHO.IsReversed = value;
                    }
                    finally
                    {
                        PostPropertySet("IsReversed", value);
                    }
                }
            }
        }

        /// <summary>
        /// True for the partner (reversing) entry of a reversing entry.
        /// </summary>
        public bool IsAPartner
        {
            get { return JournalKey.Partner != 0; }
        }

        /// <summary>
        /// The lines of the entry.
        /// </summary>
        public GJEntryDetailList GJEntryDetails
        {
            get
            {
                if (m_gjEntryDetails == null)
                {
                    m_gjEntryDetails = new GJEntryDetailList(MyDHO.GJEntryDetails);
                    m_gjEntryDetails.SetParentInfo(this, "GJEntryDetails");
                    if (!IsAdded && !MyDHO.GJEntryDetails.HasAnyDataBeenLoaded)
                    {
                        m_gjEntryDetails.LoadAll();
                    }
                    PropertyInitialized("GJEntryDetails");
                }
                return m_gjEntryDetails;
            }
        }

        public override ZenvatoEntityList TransactionDetails
        {
            get { return GJEntryDetails; }
        }

        #endregion

        #region Entity overrides

        /// <summary>
        /// Besides the date rules of every transaction: a line with an amount needs an account, and the
        /// lines must balance (their amounts, debits positive and credits negative, add up to zero).
        /// </summary>
        protected override bool ValidateBusinessRules(ValidationProblemList problemList)
        {
            base.ValidateBusinessRules(problemList);

            decimal total = 0m;
            for (int index = 0; index < GJEntryDetails.Count; index++)
            {
                GJEntryDetail line = GJEntryDetails[index];
                if (line.IsDeleted)
                {
                    continue;
                }
                if (line.Amount != 0m && line.GLAcntNumber == 0)
                {
                    problemList.Add(new ValidationProblem(ValidationResult.Error, line, "GLAcntNumber",
                        string.Format("Line {0} has an amount but no account.", line.RowNumber)));
                }
                total += line.Amount;
            }

            if (total != 0m)
            {
                problemList.Add(new ValidationProblem(ValidationResult.Error, this, "GJEntryDetails",
                    string.Format("The journal entry is out of balance by {0}.", Math.Abs(total).ToString("0.00"))));
            }

            return problemList.HadNoErrors;
        }

        /// <summary>
        /// The lines are saved after the header, under the PostOrder the header was given.
        /// </summary>
        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);

            if (MyDHO.HasGJEntryDetailsBeenLoaded)
            {
                GJEntryDetails.Save();
            }
        }

        public override void RejectChanges()
        {
            base.RejectChanges();
            if (IsAdded && MyDHO.HasGJEntryDetailsBeenLoaded)
            {
                GJEntryDetails.RejectChanges();
            }
        }

        public override void AcceptChanges()
        {
            PrepareToAcceptChanges();
            DHO.PushCurrentState();
            if (MyDHO.HasGJEntryDetailsBeenLoaded)
            {
                GJEntryDetails.AcceptChanges();
            }
            DHO.PopSavedState();
            base.AcceptChanges();
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasGJEntryDetailsBeenLoaded)
            {
                GJEntryDetails.MarkAsDeleted();
            }
            base.MarkAsDeleted();
        }

        protected override void DetachFromWrappers()
        {
            base.DetachFromWrappers();
            m_gjEntryDetails = null;
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            if (DHO != null && MyDHO.HasGJEntryDetailsBeenLoaded)
            {
                GJEntryDetails.ResetAsAdded();
            }
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new GJEntry(DHO.Key);
        }

        #endregion

        #region statics

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "GLAcntNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.GLAcntNumber;
                case "IsBegBal": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.IsBegBal;
                case "JournalGUID": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalGUID;
                case "JournalKey.Journal": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalKey_Journal;
                case "JournalKey.Partner": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalKey_Partner;
                case "JournalKey.Period": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalKey_Period;
                case "JournalKey.Shadow": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalKey_Shadow;
                case "JournalKey.TrxNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalKey_TrxNumber;
                case "LedgerKey.Date": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.LedgerKey_Date;
                case "LedgerKey.Module": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.LedgerKey_Module;
                case "LedgerKey.RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.LedgerKey_RecordNumber;
                case "MainAmount": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.MainAmount;
                case "PostOrder": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.PostOrder;
                case "RecurNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.RecurNumber;
                case "Recurr2": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.Recurr2;
                case "Reference": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.Reference;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.Revision;
                case "SalesTaxCode": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.SalesTaxCode;
                case "TrxIsPosted": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.TrxIsPosted;
                case "TrxVoidedBy": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.TrxVoidedBy;
                case "LastSavedAt": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.LastSavedAt;
                case "ExtendedType": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.ExtendedType;
                case "JournalEx": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.JournalEx;
                case "Description": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.Description;
                case "HasPartner": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.HasPartner;
                case "IsReversed": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryProperty.IsReversed;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public void Load(Int32 postOrder)
        {
            base.Load(new KeyInfo<Int32>(postOrder));
            PostPropertySet(String.Empty, null);
        }

        public void Load(Guid journalGuid)
        {
            base.Load(new KeyInfo<Guid>(journalGuid));
            PostPropertySet(String.Empty, null);
        }

        public static void DeleteGJEntry(Int32 postOrder)
        {
            GJEntryDLO.Instance.Delete(new KeyInfo<Int32>(postOrder));
        }

        public static bool DoesGJEntryExist(Int32 postOrder)
        {
            return DoesEntityExist(new KeyInfo<Int32>(postOrder), GJEntryDLO.Instance);
        }

        public static void DeleteGJEntry(Guid journalGuid)
        {
            GJEntryDLO.Instance.Delete(new KeyInfo<Guid>(journalGuid));
        }

        public static bool DoesGJEntryExist(Guid journalGuid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(journalGuid), GJEntryDLO.Instance);
        }

        public static bool DoesAnyExist()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return GJEntryDLO.Instance.DoesAnyExist(dbOperation);
            }
        }


        #endregion

        #region events for when the db is updated
        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(GJEntry), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(GJEntry), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(GJEntry), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(GJEntry), type, new KeyInfo<Int32>(PostOrder), new KeyInfo<Guid>(JournalGUID));
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(GJEntry), AMNotificationType.AMDelete, new KeyInfo<Int32>(PostOrder), new KeyInfo<Guid>(JournalGUID));
        }

        /// <summary>
        /// This event is fired when something creates or updates a GJEntry.
        /// </summary>
        public static event SavedEventHandler GJEntrySaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(GJEntry));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(GJEntry));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(GJEntry));
                if (!HasStaticSavedEventHandler(typeof(GJEntry)) && !HasStaticDeletedEventHandler(typeof(GJEntry)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(GJEntry));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a GJEntry.
        /// </summary>
        public static event DeletedEventHandler GJEntryDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(GJEntry));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(GJEntry));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(GJEntry));
                if (!HasStaticSavedEventHandler(typeof(GJEntry)) && !HasStaticDeletedEventHandler(typeof(GJEntry)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(GJEntry));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// A line of a general journal entry.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(GJEntryDetailDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(GJEntryDetailFactory))]
    public partial class GJEntryDetail : TransactionDetail
    {
        public GJEntryDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntryDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntryDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntryDetail(GJEntryDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public GJEntryDetail(ITracksChanges parent, string parentPropertyName, GJEntryDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected new GJEntryDetailDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as GJEntryDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return GJEntryDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new GJEntryDetailDHO();
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new GJEntryDetail(DHO.Key);
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Amount": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.Amount;
                case "DateCleared": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.DateCleared;
                case "DistNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.DistNumber;
                case "GLAcntNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.GLAcntNumber;
                case "GUID": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.GUID;
                case "IncludeinGL": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.IncludeinGL;
                case "Journal": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.Journal;
                case "PostOrder": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.PostOrder;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.Revision;
                case "RowDate": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.RowDate;
                case "RowDescription": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.RowDescription;
                case "RowNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.RowNumber;
                case "RowType": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.RowType;
                case "CostRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.CostRecordNumber;
                case "JobRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.JobRecordNumber;
                case "PhaseRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.PhaseRecordNumber;
                case "JournalRowEx": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.JournalRowEx;
                case "LinkJournalRowEx": return Sage.Zenvato.DataTypes.PropertyEnums.GJEntryDetailProperty.LinkJournalRowEx;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The lines of a general journal entry.
    /// </summary>
    public class GJEntryDetailList : ZenvatoEntityList
    {
        public GJEntryDetailList()
            : this(new EntityDHOList(new GJEntryDetailDHODataSource()))
        {
        }

        public GJEntryDetailList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return GJEntryDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new GJEntryDetail(this, "Data", (GJEntryDetailDHO)dho);
        }

        /// <summary>
        /// The lines belong to their entry: they are read by its PostOrder and saved under it, in the
        /// general journal and posted to the general ledger, dated with the entry where they have no
        /// date of their own.
        /// </summary>
        protected override void ResolveMyParentRelationships(Entity parent)
        {
            GJEntry entry = parent as GJEntry;
            if (entry == null)
            {
                return;
            }

            GJEntryDetailDHODataSource dhoDataSource =
                (GJEntryDetailDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
            dhoDataSource.PostOrderGJEntry = entry.PostOrder;

            for (int index = 0; index < Count; index++)
            {
                GJEntryDetail line = this[index];
                line.PostOrder = entry.PostOrder;
                line.Journal = JournalType.General;
                line.IncludeinGL = true;
                if (line.RowDate == DateTime.MinValue)
                {
                    line.RowDate = entry.LedgerKey.Date;
                }
            }
        }

        public int Add(GJEntryDetail detail)
        {
            return this.ListInterface.Add(detail);
        }

        public void Remove(GJEntryDetail detail)
        {
            this.ListInterface.Remove(detail);
        }

        public new GJEntryDetail this[int index]
        {
            get { return (GJEntryDetail)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
        }

        protected override void SignupForEntityDeletedEvent()
        {
        }

        protected override EntityDLO DLO
        {
            get { return GJEntryDetailDLO.Instance; }
        }
    }
}
