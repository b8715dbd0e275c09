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
    /// A performance review of an employee (date, rating, reviewer, notes), over EmployeeReviewDHO/DLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(EmployeeReviewDLO))]
    public partial class EmployeeReview : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        public EmployeeReview()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeeReview(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeeReview(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeeReview(EmployeeReviewDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public EmployeeReview(ITracksChanges parent, string parentPropertyName, EmployeeReviewDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        protected EmployeeReviewDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as EmployeeReviewDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeeReviewDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new EmployeeReviewDHO();
        }

        public Guid EmployeeGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.EmployeeGuid; }
            set
            {
                if (EmployeeGuid != value)
                {
                    PrePropertySet("EmployeeGuid", EmployeeGuid, value);
                    try
                    {
                        MyDHO.EmployeeGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("EmployeeGuid", value);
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

        public string Notes
        {
            [DebuggerStepThrough]
            get { return MyDHO.Notes; }
            set
            {
                if (Notes != value)
                {
                    PrePropertySet("Notes", Notes, value);
                    try
                    {
                        MyDHO.Notes = value;
                    }
                    finally
                    {
                        PostPropertySet("Notes", value);
                    }
                }
            }
        }

        public int Rating
        {
            [DebuggerStepThrough]
            get { return MyDHO.Rating; }
            set
            {
                if (Rating != value)
                {
                    PrePropertySet("Rating", Rating, value);
                    try
                    {
                        MyDHO.Rating = value;
                    }
                    finally
                    {
                        PostPropertySet("Rating", value);
                    }
                }
            }
        }

        public DateTime? ReviewDate
        {
            [DebuggerStepThrough]
            get { return MyDHO.ReviewDate; }
            set
            {
                if (ReviewDate != value)
                {
                    PrePropertySet("ReviewDate", ReviewDate, value);
                    try
                    {
                        MyDHO.ReviewDate = value;
                    }
                    finally
                    {
                        PostPropertySet("ReviewDate", value);
                    }
                }
            }
        }

        public Guid ReviewerGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.ReviewerGuid; }
            set
            {
                if (ReviewerGuid != value)
                {
                    PrePropertySet("ReviewerGuid", ReviewerGuid, value);
                    try
                    {
                        MyDHO.ReviewerGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("ReviewerGuid", value);
                    }
                }
            }
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.Guid = Guid.Empty;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new EmployeeReview(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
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
                case "EmployeeGuid": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.EmployeeGuid;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.Guid;
                case "Notes": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.Notes;
                case "Rating": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.Rating;
                case "ReviewDate": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.ReviewDate;
                case "ReviewerGuid": return Sage.Zenvato.DataTypes.PropertyEnums.EmployeeReviewProperty.ReviewerGuid;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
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
                    OnStaticSavedEvent(typeof(EmployeeReview), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(EmployeeReview), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(EmployeeReview), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeeReview), type, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(EmployeeReview), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a EmployeeReview.
        /// </summary>
        public static event SavedEventHandler EmployeeReviewSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(EmployeeReview));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeeReview));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(EmployeeReview));
                if (!HasStaticSavedEventHandler(typeof(EmployeeReview)) && !HasStaticDeletedEventHandler(typeof(EmployeeReview)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeeReview));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a EmployeeReview.
        /// </summary>
        public static event DeletedEventHandler EmployeeReviewDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(EmployeeReview));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeeReview));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(EmployeeReview));
                if (!HasStaticSavedEventHandler(typeof(EmployeeReview)) && !HasStaticDeletedEventHandler(typeof(EmployeeReview)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(EmployeeReview));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }
}

namespace Sage.Zenvato.BusinessLogic.Collections
{
    /// <summary>
    /// The reviews of an employee.
    /// </summary>
    public class EmployeeReviewList : ZenvatoEntityList
    {
        public EmployeeReviewList()
            : this(new EntityDHOList(new EmployeeReviewDHODataSource()))
        {
        }

        public EmployeeReviewList(EntityDHOList dhos)
            : base(dhos)
        {
        }

        protected override Enum EnumFromPropertyName(string propertyName)
        {
            return EmployeeReview.EnumFromPropertyName(propertyName);
        }

        protected override Entity TransformDHO(EntityDHO dho)
        {
            return new EmployeeReview(this, "Data", (EmployeeReviewDHO)dho);
        }

        protected override void ResolveMyParentRelationships(Entity parent)
        {
            Employee employee = parent as Employee;
            if (employee == null)
            {
                return;
            }
            EmployeeReviewDHODataSource dhoDataSource = (EmployeeReviewDHODataSource)((Sage.DALRONO.RALNONO.Framework.Common.Collections.DataList)this.DataSource).DataSource;
            dhoDataSource.EmployeeGuidEmployee = employee.Guid;
            for (int index = 0; index < Count; index++)
            {
                this[index].EmployeeGuid = employee.Guid;
            }
        }

        public int Add(EmployeeReview item)
        {
            return this.ListInterface.Add(item);
        }

        public void Remove(EmployeeReview item)
        {
            this.ListInterface.Remove(item);
        }

        public new EmployeeReview this[int index]
        {
            get { return (EmployeeReview)this.ListInterface[index]; }
            set { this.ListInterface[index] = value; }
        }

        protected override void SignupForEntitySavedEvent()
        {
            if (this.ReloadKeysOnInsertedEvent || this.ReloadKeysOnUpdatedEvent)
            {
                if (!this.RegisteredForEntitySavedEvent)
                {
                    EmployeeReview.EmployeeReviewSaved += this.EntitySavedHandler;
                    this.RegisteredForEntitySavedEvent = true;
                }
            }
            else if (this.RegisteredForEntitySavedEvent)
            {
                EmployeeReview.EmployeeReviewSaved -= this.EntitySavedHandler;
                this.RegisteredForEntitySavedEvent = false;
            }
        }

        protected override void SignupForEntityDeletedEvent()
        {
            if (this.ReloadKeysOnDeletedEvent)
            {
                if (!this.RegisteredForEntityDeletedEvent)
                {
                    EmployeeReview.EmployeeReviewDeleted += this.EntityDeletedHandler;
                    this.RegisteredForEntityDeletedEvent = true;
                }
            }
            else if (this.RegisteredForEntityDeletedEvent)
            {
                EmployeeReview.EmployeeReviewDeleted -= this.EntityDeletedHandler;
                this.RegisteredForEntityDeletedEvent = false;
            }
        }

        protected override EntityDLO DLO
        {
            get { return EmployeeReviewDLO.Instance; }
        }
    }
}
