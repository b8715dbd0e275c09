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
    /// A budget: an ID and description, with the budgeted amount of each account in each period, over
    /// BudgetDHO/BudgetDLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(BudgetDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(BudgetFactory))]
    public partial class Budget : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        private BudgetDetailList m_details;

        public Budget()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Budget(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Budget(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Budget(BudgetDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Budget(ITracksChanges parent, string parentPropertyName, BudgetDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected BudgetDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as BudgetDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return BudgetDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BudgetDHO();
        }

        public string Description
        {
            [DebuggerStepThrough]
            get { return MyDHO.Description; }
            set
            {
                if (Description != value)
                {
                    PrePropertySet("Description", Description, value);
                    try
                    {
                        MyDHO.Description = value;
                    }
                    finally
                    {
                        PostPropertySet("Description", value);
                    }
                }
            }
        }

        public Guid Guid
        {
            [DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                if (Guid != value)
                {
                    PrePropertySet("Guid", Guid, value);
                    try
                    {
                        MyDHO.Guid = value;
                    }
                    finally
                    {
                        PostPropertySet("Guid", value);
                    }
                }
            }
        }

        public string ID
        {
            [DebuggerStepThrough]
            get { return MyDHO.ID; }
            set
            {
                if (ID != value)
                {
                    PrePropertySet("ID", ID, value);
                    try
                    {
                        MyDHO.ID = value;
                    }
                    finally
                    {
                        PostPropertySet("ID", value);
                    }
                }
            }
        }

        public string Note
        {
            [DebuggerStepThrough]
            get { return MyDHO.Note; }
            set
            {
                if (Note != value)
                {
                    PrePropertySet("Note", Note, value);
                    try
                    {
                        MyDHO.Note = value;
                    }
                    finally
                    {
                        PostPropertySet("Note", value);
                    }
                }
            }
        }

        /// <summary>
        /// The budgeted amounts, one row per account.
        /// </summary>
        public BudgetDetailList Details
        {
            get
            {
                if (m_details == null)
                {
                    m_details = new BudgetDetailList(MyDHO.Details);
                    m_details.SetParentInfo(this, "Details");
                    if (!IsAdded && !MyDHO.Details.HasAnyDataBeenLoaded)
                    {
                        m_details.LoadAll();
                    }
                    PropertyInitialized("Details");
                }
                return m_details;
            }
        }

        /// <summary>
        /// The amount budgeted for the account in the period (1-based period number); zero where the
        /// budget has no row for the account.
        /// </summary>
        public Currency GetDetailAmount(Guid accountGuid, uint periodNumber)
        {
            for (int index = 0; index < Details.Count; index++)
            {
                BudgetDetail detail = Details[index];
                if (detail.AccountGuid == accountGuid)
                {
                    return detail.Amounts[(int)periodNumber - 1];
                }
            }
            return new Currency();
        }

        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (MyDHO.HasDetailsBeenLoaded)
            {
                Details.Save();
            }
        }

        public override void MarkAsDeleted()
        {
            if (MyDHO.HasDetailsBeenLoaded)
            {
                Details.MarkAsDeleted();
            }
            base.MarkAsDeleted();
        }

        protected override void AttachToDataSource(EntityDHO dho)
        {
            m_details = null;
            base.AttachToDataSource(dho);
        }

        protected override void DetachFromDataSource()
        {
            m_details = null;
            base.DetachFromDataSource();
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.Guid = Guid.Empty;
            MyDHO.ID = string.Empty;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Budget(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<String>(ID));
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Description": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetProperty.Description;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetProperty.Guid;
                case "ID": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetProperty.ID;
                case "Note": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetProperty.Note;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetProperty.Revision;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public void Load(String id)
        {
            base.Load(new KeyInfo<String>(id));
            PostPropertySet(String.Empty, null);
        }

        public void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static void DeleteBudget(String id)
        {
            BudgetDLO.Instance.Delete(new KeyInfo<String>(id));
        }

        public static bool DoesBudgetExist(String id)
        {
            return DoesEntityExist(new KeyInfo<String>(id), BudgetDLO.Instance);
        }

        public static void DeleteBudget(Guid guid)
        {
            BudgetDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public static bool DoesBudgetExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), BudgetDLO.Instance);
        }

        public static bool DoesAnyExist()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return BudgetDLO.Instance.DoesAnyExist(dbOperation);
            }
        }


        #region events for when the db is updated
        private static bool s_registeredForLegacyEvents = false;

        private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(Budget), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Budget), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Budget), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Budget), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Budget), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a Budget.
        /// </summary>
        public static event SavedEventHandler BudgetSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Budget));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Budget));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Budget));
                if (!HasStaticSavedEventHandler(typeof(Budget)) && !HasStaticDeletedEventHandler(typeof(Budget)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Budget));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a Budget.
        /// </summary>
        public static event DeletedEventHandler BudgetDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Budget));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Budget));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Budget));
                if (!HasStaticSavedEventHandler(typeof(Budget)) && !HasStaticDeletedEventHandler(typeof(Budget)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Budget));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }

    /// <summary>
    /// The budgeted amounts of one account in a budget, one per period.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(BudgetDetailDLO))]
    public partial class BudgetDetail : ZenvatoBusinessObject
    {
        public BudgetDetail()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BudgetDetail(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BudgetDetail(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public BudgetDetail(BudgetDetailDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public BudgetDetail(ITracksChanges parent, string parentPropertyName, BudgetDetailDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected BudgetDetailDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as BudgetDetailDHO; }
        }

        protected override EntityDLO DLO
        {
            get { return BudgetDetailDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new BudgetDetailDHO();
        }

        public Guid BudgetGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.BudgetGuid; }
            set
            {
                if (BudgetGuid != value)
                {
                    PrePropertySet("BudgetGuid", BudgetGuid, value);
                    try
                    {
                        MyDHO.BudgetGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("BudgetGuid", value);
                    }
                }
            }
        }

        public Guid AccountGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.AccountGuid; }
            set
            {
                if (AccountGuid != value)
                {
                    PrePropertySet("AccountGuid", AccountGuid, value);
                    try
                    {
                        MyDHO.AccountGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("AccountGuid", value);
                    }
                }
            }
        }

        /// <summary>
        /// The amount of each period (index = period number - 1).
        /// </summary>
        public Currency[] Amounts
        {
            get { return MyDHO.Amounts; }
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new BudgetDetail(DHO.Key);
        }

        /// <summary>
        /// Returns the enum for property name.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "BudgetGuid": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetDetailProperty.BudgetGuid;
                case "AccountGuid": return Sage.Zenvato.DataTypes.PropertyEnums.BudgetDetailProperty.AccountGuid;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The budgets of the company.
    /// </summary>
    public class BudgetList : ZenvatoEntityList
    {
        public BudgetList()
            : this(new EntityDHOList(new BudgetDHODataSource()))
        {
        }

        public BudgetList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return Budget.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new Budget(this, "Data", (BudgetDHO)dho);
        }

        public new Budget this[int index]
        {
            get { return (Budget)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    Budget.BudgetSaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                Budget.BudgetSaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    Budget.BudgetDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                Budget.BudgetDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return BudgetDLO.Instance; }
        }
    }

    /// <summary>
    /// The rows of a budget.
    /// </summary>
    public class BudgetDetailList : ZenvatoEntityList
    {
        public BudgetDetailList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return BudgetDetail.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new BudgetDetail(this, "Data", (BudgetDetailDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Budget budget = parent as Budget;
            if (budget == null)
            {
                return;
            }
            for (int index = 0; index < Count; index++)
            {
                this[index].BudgetGuid = budget.Guid;
            }
        }

        public new BudgetDetail this[int index]
        {
            get { return (BudgetDetail)this.ListInterface[index]; }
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
            get { return BudgetDetailDLO.Instance; }
        }
    }
}
