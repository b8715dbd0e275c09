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
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// A job (project) customers are billed for and costs are charged to, over JobDHO/JobDLO.
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(JobDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(JobFactory))]
    public partial class Job : MaintenanceBusinessObject, IRecordNumberSupport, IIDCreatable, IKeyedData<KeyInfo<Guid>>
    {
        private PrimitiveOwnedArray<string> m_customFields;
        private NullableFromToDate m_activeDates;

        public Job()
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Job(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Job(ITracksChanges parent, string parentPropertyName)
            : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Normal;
        }

        public Job(JobDHO dho)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        public Job(ITracksChanges parent, string parentPropertyName, JobDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Normal;
        }

        /// <summary>
        /// The data holding object contained by the business object.
        /// </summary>
        protected JobDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return DHO as JobDHO; }
        }

        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return MyDHO.Key as KeyInfo<Guid>; }
        }

        protected override EntityDLO DLO
        {
            get { return JobDLO.Instance; }
        }

        protected override EntityDHO CreateDHO()
        {
            return new JobDHO();
        }

        #region Properties

        public int BillingMethod
        {
            [DebuggerStepThrough]
            get { return MyDHO.BillingMethod; }
            set
            {
                if (BillingMethod != value)
                {
                    PrePropertySet("BillingMethod", BillingMethod, value);
                    try
                    {
                        MyDHO.BillingMethod = value;
                    }
                    finally
                    {
                        PostPropertySet("BillingMethod", value);
                    }
                }
            }
        }

        public bool ChangeOrdersApplied
        {
            [DebuggerStepThrough]
            get { return MyDHO.ChangeOrdersApplied; }
            set
            {
                if (ChangeOrdersApplied != value)
                {
                    PrePropertySet("ChangeOrdersApplied", ChangeOrdersApplied, value);
                    try
                    {
                        MyDHO.ChangeOrdersApplied = value;
                    }
                    finally
                    {
                        PostPropertySet("ChangeOrdersApplied", value);
                    }
                }
            }
        }

        public int CustomerRecordNumber
        {
            [DebuggerStepThrough]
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

        public bool HasPhases
        {
            [DebuggerStepThrough]
            get { return MyDHO.HasPhases; }
            set
            {
                if (HasPhases != value)
                {
                    PrePropertySet("HasPhases", HasPhases, value);
                    try
                    {
                        MyDHO.HasPhases = value;
                    }
                    finally
                    {
                        PostPropertySet("HasPhases", value);
                    }
                }
            }
        }

        public bool IsInactive
        {
            [DebuggerStepThrough]
            get { return MyDHO.IsInactive; }
            set
            {
                if (IsInactive != value)
                {
                    PrePropertySet("IsInactive", IsInactive, value);
                    try
                    {
                        MyDHO.IsInactive = value;
                    }
                    finally
                    {
                        PostPropertySet("IsInactive", value);
                    }
                }
            }
        }

        public decimal LaborBurdenPercent
        {
            [DebuggerStepThrough]
            get { return MyDHO.LaborBurdenPercent; }
            set
            {
                if (LaborBurdenPercent != value)
                {
                    PrePropertySet("LaborBurdenPercent", LaborBurdenPercent, value);
                    try
                    {
                        MyDHO.LaborBurdenPercent = value;
                    }
                    finally
                    {
                        PostPropertySet("LaborBurdenPercent", value);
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

        public decimal OriginalExpense
        {
            [DebuggerStepThrough]
            get { return MyDHO.OriginalExpense; }
            set
            {
                if (OriginalExpense != value)
                {
                    PrePropertySet("OriginalExpense", OriginalExpense, value);
                    try
                    {
                        MyDHO.OriginalExpense = value;
                    }
                    finally
                    {
                        PostPropertySet("OriginalExpense", value);
                    }
                }
            }
        }

        public decimal OriginalRevenue
        {
            [DebuggerStepThrough]
            get { return MyDHO.OriginalRevenue; }
            set
            {
                if (OriginalRevenue != value)
                {
                    PrePropertySet("OriginalRevenue", OriginalRevenue, value);
                    try
                    {
                        MyDHO.OriginalRevenue = value;
                    }
                    finally
                    {
                        PostPropertySet("OriginalRevenue", value);
                    }
                }
            }
        }

        public decimal PercentComplete
        {
            [DebuggerStepThrough]
            get { return MyDHO.PercentComplete; }
            set
            {
                if (PercentComplete != value)
                {
                    PrePropertySet("PercentComplete", PercentComplete, value);
                    try
                    {
                        MyDHO.PercentComplete = value;
                    }
                    finally
                    {
                        PostPropertySet("PercentComplete", value);
                    }
                }
            }
        }

        public string PONumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.PONumber; }
            set
            {
                if (PONumber != value)
                {
                    PrePropertySet("PONumber", PONumber, value);
                    try
                    {
                        MyDHO.PONumber = value;
                    }
                    finally
                    {
                        PostPropertySet("PONumber", value);
                    }
                }
            }
        }

        public DateTime? ProjectedEndDate
        {
            [DebuggerStepThrough]
            get { return MyDHO.ProjectedEndDate; }
            set
            {
                if (ProjectedEndDate != value)
                {
                    PrePropertySet("ProjectedEndDate", ProjectedEndDate, value);
                    try
                    {
                        MyDHO.ProjectedEndDate = value;
                    }
                    finally
                    {
                        PostPropertySet("ProjectedEndDate", value);
                    }
                }
            }
        }

        public int RecordNumber
        {
            [DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
            set
            {
                if (RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", RecordNumber, value);
                    try
                    {
                        MyDHO.RecordNumber = value;
                    }
                    finally
                    {
                        PostPropertySet("RecordNumber", value);
                    }
                }
            }
        }

        public decimal RetainagePercent
        {
            [DebuggerStepThrough]
            get { return MyDHO.RetainagePercent; }
            set
            {
                if (RetainagePercent != value)
                {
                    PrePropertySet("RetainagePercent", RetainagePercent, value);
                    try
                    {
                        MyDHO.RetainagePercent = value;
                    }
                    finally
                    {
                        PostPropertySet("RetainagePercent", value);
                    }
                }
            }
        }

        public Guid StatusGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.StatusGuid; }
            set
            {
                if (StatusGuid != value)
                {
                    PrePropertySet("StatusGuid", StatusGuid, value);
                    try
                    {
                        MyDHO.StatusGuid = value;
                    }
                    finally
                    {
                        PostPropertySet("StatusGuid", value);
                    }
                }
            }
        }

        public string Supervisor
        {
            [DebuggerStepThrough]
            get { return MyDHO.Supervisor; }
            set
            {
                if (Supervisor != value)
                {
                    PrePropertySet("Supervisor", Supervisor, value);
                    try
                    {
                        MyDHO.Supervisor = value;
                    }
                    finally
                    {
                        PostPropertySet("Supervisor", value);
                    }
                }
            }
        }

        public string Type
        {
            [DebuggerStepThrough]
            get { return MyDHO.Type; }
            set
            {
                if (Type != value)
                {
                    PrePropertySet("Type", Type, value);
                    try
                    {
                        MyDHO.Type = value;
                    }
                    finally
                    {
                        PostPropertySet("Type", value);
                    }
                }
            }
        }

        /// <summary>
        /// The job's custom field values.
        /// </summary>
        public PrimitiveOwnedArray<string> CustomFields
        {
            get
            {
                if (m_customFields == null)
                {
                    m_customFields = new PrimitiveOwnedArray<string>(this, "CustomFields", MyDHO.CustomFields);
                    PropertyInitialized("CustomFields");
                }
                return m_customFields;
            }
        }

        /// <summary>
        /// The dates the job is active between (start and end, each optional).
        /// </summary>
        public NullableFromToDate ActiveDates
        {
            get
            {
                if (m_activeDates == null)
                {
                    m_activeDates = new NullableFromToDate(this, "ActiveDates", MyDHO.ActiveDates);
                    PropertyInitialized("ActiveDates");
                }
                return m_activeDates;
            }
        }

        #endregion

        #region IIDCreatable

        public int MaxIDLength
        {
            // Job IDs are limited to 20 characters (the length the data layer checks keys against).
            get { return 20; }
        }

        /// <summary>
        /// Check for a valid ID field: not empty, and without the characters IDs may not hold.
        /// </summary>
        public virtual bool ValidateID(ValidationProblemList problemList)
        {
            Helpers.CheckForNullReference(problemList, "problemList");

            if (ID == null || ID.Length == 0)
            {
                ValidationProblemInvalidID problem = new ValidationProblemInvalidID(this, "ID");
                problem.Priority = 0;
                problemList.Add(problem);
            }
            else
            {
                Match match = Regex.Match(ID, ID_VALIDATE_PATTERN);
                if (match != Match.Empty)
                {
                    ValidationProblemInvalidID problem = new ValidationProblemInvalidID(match.Value[0], this, "ID");
                    problem.Priority = 0;
                    problemList.Add(problem);
                }
            }

            return problemList.HadNoErrors;
        }

        #endregion

        #region Entity overrides

        /// <summary>
        /// A job needs a valid ID; its percent complete and retainage lie in 0..100, its labor burden in
        /// 0..999.99; the use of phases cannot change once the job has been used on a transaction, and
        /// changing it on a saved job loses its estimates (a caution).
        /// </summary>
        protected override bool ValidateBusinessRules(ValidationProblemList problemList)
        {
            bool valid = base.ValidateBusinessRules(problemList);
            if (!valid)
            {
                return false;
            }

            ValidateID(problemList);

            if (PercentComplete < 0m || PercentComplete > 100m)
            {
                problemList.Add(new ValidationProblemJobPercentComplete(this));
            }

            if (RetainagePercent < 0m || RetainagePercent > 100m)
            {
                problemList.Add(new ValidationProblemJobRetainagePercent(this));
            }

            if (LaborBurdenPercent < 0m || LaborBurdenPercent > 999.99m)
            {
                problemList.Add(new ValidationProblemJobLaborBurdenPercent(this));
            }

            if (!IsAdded && ChangeList.ContainsKey("HasPhases"))
            {
                bool usedOnTransaction;
                using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
                {
                    usedOnTransaction = JobDLO.Instance.IsUsedWithPhase(dbOperation, RecordNumber);
                }
                problemList.Add(new ValidationProblemJobUsePhases(this, usedOnTransaction
                    ? MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases_And_AppliedToTransaction
                    : MaintenanceValidationProblemTag.ProblemTypes.Job_UsesPhases));
            }

            return problemList.HadNoErrors;
        }

        private void DetachFromWrappers()
        {
            m_customFields = null;
            m_activeDates = null;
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

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            MyDHO.Guid = Guid.Empty;
            MyDHO.ID = string.Empty;
            MyDHO.RecordNumber = 0;
        }

        protected override Entity NewBasedOnCurrent()
        {
            return new Job(DHO.Key);
        }

        /// <summary>The job's balance as of the day: the net of the ledger rows charged to it up to then.</summary>
        public decimal GetBalanceAsOf(DateTime asOf)
        {
            return LedgerBalances.Job(RecordNumber, asOf);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> retVal = new List<KeyInfoBase>();
            retVal.Add(new KeyInfo<bool, String>(IsInactive, ID));
            retVal.Add(new KeyInfo<Int32>(RecordNumber));
            retVal.Add(new KeyInfo<String>(ID));
            retVal.Add(new KeyInfo<Guid>(Guid));
            List<KeyInfoBase> keys = base.GetKeys();
            if (keys != null)
            {
                retVal.AddRange(keys);
            }
            return retVal;
        }

        public override void SaveAsCopy(MaintenanceBusinessObject entity)
        {
            Job fromJob = entity as Job;
            if (fromJob != null)
            {
                BillingMethod = fromJob.BillingMethod;
                CustomerRecordNumber = fromJob.CustomerRecordNumber;
                Description = fromJob.Description;
                HasPhases = fromJob.HasPhases;
                IsInactive = fromJob.IsInactive;
                LaborBurdenPercent = fromJob.LaborBurdenPercent;
                Note = fromJob.Note;
                PONumber = fromJob.PONumber;
                RetainagePercent = fromJob.RetainagePercent;
                Supervisor = fromJob.Supervisor;
                Type = fromJob.Type;
                ActiveDates.From = fromJob.ActiveDates.From;
                ActiveDates.To = fromJob.ActiveDates.To;
            }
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
                case "BillingMethod": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.BillingMethod;
                case "ChangeOrdersApplied": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.ChangeOrdersApplied;
                case "CustomerRecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.CustomerRecordNumber;
                case "Description": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Description;
                case "Guid": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Guid;
                case "HasPhases": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.HasPhases;
                case "ID": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.ID;
                case "IsInactive": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.IsInactive;
                case "LaborBurdenPercent": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.LaborBurdenPercent;
                case "Note": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Note;
                case "OriginalExpense": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.OriginalExpense;
                case "OriginalRevenue": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.OriginalRevenue;
                case "PercentComplete": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.PercentComplete;
                case "PONumber": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.PONumber;
                case "ProjectedEndDate": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.ProjectedEndDate;
                case "RecordNumber": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.RecordNumber;
                case "RetainagePercent": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.RetainagePercent;
                case "Revision": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Revision;
                case "StatusGuid": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.StatusGuid;
                case "Supervisor": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Supervisor;
                case "Type": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.Type;
                case "ActiveDates.From": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.ActiveDates_From;
                case "ActiveDates.To": return Sage.Zenvato.DataTypes.PropertyEnums.JobProperty.ActiveDates_To;
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        public override void Load(String id)
        {
            base.Load(new KeyInfo<String>(id));
            PostPropertySet(String.Empty, null);
        }

        public void Load(Int32 recordNumber)
        {
            base.Load(new KeyInfo<Int32>(recordNumber));
            PostPropertySet(String.Empty, null);
        }

        public override void Load(Guid guid)
        {
            base.Load(new KeyInfo<Guid>(guid));
            PostPropertySet(String.Empty, null);
        }

        public static void DeleteJob(String id)
        {
            JobDLO.Instance.Delete(new KeyInfo<String>(id));
        }

        public static bool DoesJobExist(String id)
        {
            return DoesEntityExist(new KeyInfo<String>(id), JobDLO.Instance);
        }

        public static void DeleteJob(Int32 recordNumber)
        {
            JobDLO.Instance.Delete(new KeyInfo<Int32>(recordNumber));
        }

        public static bool DoesJobExist(Int32 recordNumber)
        {
            return DoesEntityExist(new KeyInfo<Int32>(recordNumber), JobDLO.Instance);
        }

        public static void DeleteJob(Guid guid)
        {
            JobDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        public static bool DoesJobExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), JobDLO.Instance);
        }

        public static bool DoesAnyExist()
        {
            using (DbOperationContext dbOperation = DbManager.Instance.GetOperationContext(true))
            {
                return JobDLO.Instance.DoesAnyExist(dbOperation);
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
                    OnStaticSavedEvent(typeof(Job), true, key, e.Data.Status);
                    break;
                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(Job), false, key, e.Data.Status);
                    break;
                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(Job), key, e.Data.Status);
                    break;
            }
        }

        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType type = IsAdded ? AMNotificationType.AMInsert : AMNotificationType.AMUpdate;
            EventDispatcher.Instance.TransmitAMNotification(typeof(Job), type, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(Job), AMNotificationType.AMDelete, new KeyInfo<String>(ID), KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// This event is fired when something creates or updates a Job.
        /// </summary>
        public static event SavedEventHandler JobSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(Job));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Job));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(Job));
                if (!HasStaticSavedEventHandler(typeof(Job)) && !HasStaticDeletedEventHandler(typeof(Job)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Job));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// This event is fired when something deletes a Job.
        /// </summary>
        public static event DeletedEventHandler JobDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(Job));
                if (!s_registeredForLegacyEvents)
                {
                    EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(Job));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(Job));
                if (!HasStaticSavedEventHandler(typeof(Job)) && !HasStaticDeletedEventHandler(typeof(Job)))
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(Job));
                    s_registeredForLegacyEvents = false;
                }
            }
        }
        #endregion

    }
}

namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// A from/to pair of optional dates owned by an entity (a job's active dates), over NullableFromToDateData.
    /// </summary>
    public class NullableFromToDate : ValidatingComponent
    {
        private NullableFromToDateData m_data;

        public NullableFromToDate(ITracksChanges parent, string parentPropertyName, NullableFromToDateData data)
            : base(parent, parentPropertyName)
        {
            m_data = data;
        }

        internal NullableFromToDateData Data
        {
            get { return m_data; }
        }

        public DateTime? From
        {
            [DebuggerStepThrough]
            get { return m_data.From; }
            set
            {
                if (From != value)
                {
                    PrePropertySet("From", From, value);
                    try
                    {
                        m_data.From = value;
                    }
                    finally
                    {
                        PostPropertySet("From", value);
                    }
                }
            }
        }

        public DateTime? To
        {
            [DebuggerStepThrough]
            get { return m_data.To; }
            set
            {
                if (To != value)
                {
                    PrePropertySet("To", To, value);
                    try
                    {
                        m_data.To = value;
                    }
                    finally
                    {
                        PostPropertySet("To", value);
                    }
                }
            }
        }

        public override object Clone()
        {
            return new NullableFromToDate(Parent, ParentPropertyName, (NullableFromToDateData)m_data.Clone());
        }
    }
}
