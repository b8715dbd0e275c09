using System;
using System.Collections.Generic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataAccess;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.BusinessLogic
{
    #region Attributes

    /// <summary>
    /// Allows the developer to find out which types are directly related to or 
    /// are built upon this one in some way.
    /// </summary>
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.DLOClass,
      typeof(PRSpecialFieldsDLO))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.KeyClass,
      typeof(KeyInfo<int>))]
    [RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass,
      typeof(PRSpecialFieldsFactory))]
    #endregion
    public class PRSpecialFields :
        ZenvatoBusinessObject,
        IKeyedData<KeyInfo<int>>
    {
        /// <summary>
        /// Create a new object.
        /// </summary>
        public PRSpecialFields()
        {
            // Every constructor sets MergeRule to Fail, and it must follow any base construction
            // or SetDHO so that no other rule is left in effect.
            MergeRule = TableMergeRule.Fail;
        }


        /// <summary>
        /// Create a new object, populating it with data obtained from the data object layer.
        /// </summary>
        /// <param name="key">Unique key. Cannot be null.</param>
        public PRSpecialFields(KeyInfoBase key)
            : base(key)
        {
            MergeRule = TableMergeRule.Fail;
        }

        /// <summary>
        /// Create a new object, specifying a parent relationship.
        /// </summary>
        /// <param name="parent">The parent object used to trigger events for dirty data</param>
        /// <param name="parentPropertyName">The name of the property that triggered the event</param>
        public PRSpecialFields(ITracksChanges parent, string parentPropertyName) : base(parent, parentPropertyName)
        {
            MergeRule = TableMergeRule.Fail;
        }

        /// <summary>
        /// Create a new PRSpecialFields object based on a DHO.
        /// </summary>
        /// <param name="dho"> DHO. Cannot be null.</param>
        public PRSpecialFields(PRSpecialFieldsDHO dho)
        {
            // The supplied DHO becomes this object's data. Every property getter casts DHO to
            // PRSpecialFieldsDHO, so it must be of that type.
            SetDHO(dho);
            MergeRule = TableMergeRule.Fail;
        }

        /// <summary>
        /// Create a new PRSpecialFields object based on a DHO.
        /// </summary>
        /// <param name="parent">The parent object used to trigger events for dirty data</param>
        /// <param name="parentPropertyName">The name of the property that triggered the event</param>
        /// <param name="dho"> DHO. Cannot be null.</param>
        public PRSpecialFields(ITracksChanges parent, string parentPropertyName, PRSpecialFieldsDHO dho)
            : base(parent, parentPropertyName)
        {
            SetDHO(dho);
            MergeRule = TableMergeRule.Fail;
        }

        /// <summary>
        /// Get the dho.
        /// </summary>
        protected PRSpecialFieldsDHO MyDHO
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (PRSpecialFieldsDHO)DHO; }
        }

        /// <summary>
        /// Unique identifier for a PRSpecialFields.
        /// </summary>
        public KeyInfo<int> Key
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return (KeyInfo<int>)MyDHO.Key; }
        }

        /// <summary>
        /// Retrieve the DLO associated with the object.
        /// </summary>
        protected override EntityDLO DLO
        {
            get { return PRSpecialFieldsDLO.Instance; }
        }

        #region Properties

        /// <summary>
        /// PRSPECIALFIELDS.RCDNO
        /// </summary>
        public int RecordNumber
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.RecordNumber; }
            set
            {
                // The setter does nothing when the value is unchanged, so setting the same value
                // raises no change notification. PostPropertySet runs in finally even when the DHO
                // assignment throws.
                if (this.RecordNumber != value)
                {
                    PrePropertySet("RecordNumber", this.RecordNumber, value);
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

        /// <summary>
        /// PRSPECIALFIELDS.SPECIALFNUM
        /// </summary>
        public int PRSpecialFieldNum
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.PRSpecialFieldNum; }
            set
            {
                if (this.PRSpecialFieldNum != value)
                {
                    PrePropertySet("PRSpecialFieldNum", this.PRSpecialFieldNum, value);
                    try
                    {
                        MyDHO.PRSpecialFieldNum = value;
                    }
                    finally
                    {
                        PostPropertySet("PRSpecialFieldNum", value);
                    }
                }
            }
        }

        /// <summary>
        /// PRSPECIALFIELDS.ALLOWANCES
        /// </summary>
        public int Allowances
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.Allowances; }
            set
            {
                if (this.Allowances != value)
                {
                    PrePropertySet("Allowances", this.Allowances, value);
                    try
                    {
                        MyDHO.Allowances = value;
                    }
                    finally
                    {
                        PostPropertySet("Allowances", value);
                    }
                }
            }
        }

        /// <summary>
        /// PRSPECIALFIELDS.WITHHOLD
        /// </summary>
        public decimal AddlWithholding
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.AddlWithholding; }
            set
            {
                if (this.AddlWithholding != value)
                {
                    PrePropertySet("AddlWithholding", this.AddlWithholding, value);
                    try
                    {
                        MyDHO.AddlWithholding = value;
                    }
                    finally
                    {
                        PostPropertySet("AddlWithholding", value);
                    }
                }
            }
        }

        /// <summary>
        /// PRSPECIALFIELDS.EMPLID
        /// </summary>
        public Guid EmployeeGUID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.EmployeeGUID; }
            set
            {
                if (this.EmployeeGUID != value)
                {
                    PrePropertySet("EmployeeGUID", this.EmployeeGUID, value);
                    try
                    {
                        MyDHO.EmployeeGUID = value;
                    }
                    finally
                    {
                        PostPropertySet("EmployeeGUID", value);
                    }
                }
            }
        }

        /// <summary>
        /// PRSPECIALFIELDS.LASTUPDCTR
        /// </summary>
        public int LastUpdateCounter
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return MyDHO.LastUpdateCounter; }
            set
            {
                if (this.LastUpdateCounter != value)
                {
                    PrePropertySet("LastUpdateCounter", this.LastUpdateCounter, value);
                    try
                    {
                        MyDHO.LastUpdateCounter = value;
                    }
                    finally
                    {
                        PostPropertySet("LastUpdateCounter", value);
                    }
                }
            }
        }

        #endregion

        #region Implementation

        protected override EntityDHO CreateDHO()
        {
            return new PRSpecialFieldsDHO();
        }

        /// <summary>
        /// Reset the set of changed fields. (Does not mark the entire object as clean.)
        /// </summary>
        /// <remarks>
        /// Almost always, you should use AcceptChanges() rather than this method.
        /// If the object is new, its auto-increment record number is reset to zero.
        /// </remarks>
        public override void RejectChanges()
        {
            base.RejectChanges();

            // If this is a new object, clear the auto-increment record number.
            if (IsAdded)
            {
                MyDHO.RecordNumber = 0;
            }
        }

        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();

            // Resetting to the added state also clears the record number, so the next save inserts
            // a new row instead of reusing the old key.
            MyDHO.RecordNumber = 0;
        }

        /// <summary>
        /// Merges changes into this object from a newly loaded object.
        /// </summary>
        /// <param name="fromDisk">The new object loaded from disk</param>
        /// <param name="throwIfMergeRequired">
        /// Passed on to the base merge and to any special merging.
        /// </param>
        public override void Merge(Object fromDisk, bool throwIfMergeRequired)
        {
            // The base merge runs before the type check, so base-level merging has already been
            // applied when a wrong type is rejected.
            base.Merge(fromDisk, throwIfMergeRequired);

            // Only objects of this exact type can be merged.
            if (fromDisk as PRSpecialFields == null)
            {
                throw new MergePropertyException(
                  "PRSpecialFields", "none", this, null);
            }

            bool originalAvailable;
            object originalValue;

            // Every field uses the same rule: the original value, or the current value when the
            // field has no original, is compared with the value just loaded. If they match,
            // nothing changes.
            originalAvailable = GetOriginalFieldValue(
              "RecordNumber", out originalValue);
            if (!originalAvailable)
            {
                originalValue = RecordNumber;
            }

            // An original value that differs from the loaded value throws, because a local edit
            // would be lost. A field with no original value is simply overwritten by the loaded
            // value.
            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).RecordNumber))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "RecordNumber", RecordNumber, ((PRSpecialFields)fromDisk).RecordNumber);
                }
                RecordNumber = ((PRSpecialFields)fromDisk).RecordNumber;
            }

            originalAvailable = GetOriginalFieldValue(
              "PRSpecialFieldNum", out originalValue);
            if (!originalAvailable)
            {
                originalValue = PRSpecialFieldNum;
            }

            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).PRSpecialFieldNum))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "PRSpecialFieldNum", PRSpecialFieldNum, ((PRSpecialFields)fromDisk).PRSpecialFieldNum);
                }
                PRSpecialFieldNum = ((PRSpecialFields)fromDisk).PRSpecialFieldNum;
            }

            originalAvailable = GetOriginalFieldValue(
              "Allowances", out originalValue);
            if (!originalAvailable)
            {
                originalValue = Allowances;
            }

            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).Allowances))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "Allowances", Allowances, ((PRSpecialFields)fromDisk).Allowances);
                }
                Allowances = ((PRSpecialFields)fromDisk).Allowances;
            }

            originalAvailable = GetOriginalFieldValue(
              "AddlWithholding", out originalValue);
            if (!originalAvailable)
            {
                originalValue = AddlWithholding;
            }

            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).AddlWithholding))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "AddlWithholding", AddlWithholding, ((PRSpecialFields)fromDisk).AddlWithholding);
                }
                AddlWithholding = ((PRSpecialFields)fromDisk).AddlWithholding;
            }

            originalAvailable = GetOriginalFieldValue(
              "EmployeeGUID", out originalValue);
            if (!originalAvailable)
            {
                originalValue = EmployeeGUID;
            }

            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).EmployeeGUID))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "EmployeeGUID", EmployeeGUID, ((PRSpecialFields)fromDisk).EmployeeGUID);
                }
                EmployeeGUID = ((PRSpecialFields)fromDisk).EmployeeGUID;
            }

            originalAvailable = GetOriginalFieldValue(
              "LastUpdateCounter", out originalValue);
            if (!originalAvailable)
            {
                originalValue = LastUpdateCounter;
            }

            // LastUpdateCounter follows the same rule, so a concurrent save that bumped the
            // counter on disk fails the merge when this object holds an original counter value.
            if (!object.Equals(originalValue, ((PRSpecialFields)fromDisk).LastUpdateCounter))
            {
                if (originalAvailable)
                {
                    throw new MergePropertyException(
                      "PRSpecialFields", "LastUpdateCounter", LastUpdateCounter, ((PRSpecialFields)fromDisk).LastUpdateCounter);
                }
                LastUpdateCounter = ((PRSpecialFields)fromDisk).LastUpdateCounter;
            }

            // Handle any special merging the developer wants to do.
            PerformSpecialMerging(fromDisk, throwIfMergeRequired);
        }

        protected override Entity NewBasedOnCurrent()
        {
            // Builds a new instance loaded from the same key, to serve as the freshly loaded copy
            // for comparison.
            return new PRSpecialFields(DHO.Key);
        }

        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> keys = new List<KeyInfoBase>();
            keys.Add(new KeyInfo<int>(this.RecordNumber));
            List<KeyInfoBase> baseKeys = base.GetKeys();
            if (baseKeys != null)
            {
                keys.AddRange(baseKeys);
            }
            return keys;
        }

        /// <summary>
        /// Maps a property name to its enum value. The match is case-sensitive, and an unknown name
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "RecordNumber": return PropertyEnums.PRSpecialFieldsProperty.RecordNumber;
                case "PRSpecialFieldNum": return PropertyEnums.PRSpecialFieldsProperty.PRSpecialFieldNum;
                case "Allowances": return PropertyEnums.PRSpecialFieldsProperty.Allowances;
                case "AddlWithholding": return PropertyEnums.PRSpecialFieldsProperty.AddlWithholding;
                case "EmployeeGUID": return PropertyEnums.PRSpecialFieldsProperty.EmployeeGUID;
                case "LastUpdateCounter": return PropertyEnums.PRSpecialFieldsProperty.LastUpdateCounter;
                // The message text is passed as the paramName argument of
                // ArgumentOutOfRangeException.
                default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
            }
        }

        /// <summary>
        /// Deletes by key straight through the DLO, without loading the object first.
        /// </summary>
        public static void DeletePRSpecialFields(int recordNumber)
        {
            PRSpecialFieldsDLO.Instance.Delete(new KeyInfo<int>(recordNumber));
        }

        public void Load(int recordNumber)
        {
            Load(new KeyInfo<int>(recordNumber));
            // An empty property name with a null value signals a whole-object change after
            // loading, rather than a change to one field.
            PostPropertySet("", null);
        }

        public static bool DoesPRSpecialFieldsExist(int recordNumber)
        {
            // Checks for a record by its int record number through this type's DLO.
            return Entity.DoesEntityExist(new KeyInfo<int>(recordNumber), PRSpecialFieldsDLO.Instance);
        }


        /// <summary>
        /// This method determines whether any the DLO for PRSpecialFields knows
        /// about is available.
        /// </summary>
        /// <returns>
        /// Returns true if any PRSpecialFields exist, false otherwise.
        /// </returns>
        public static bool DoesAnyExist()
        {
            return DoesAnyExist(PRSpecialFieldsDLO.Instance);
        }


        /// <summary>
        /// This method determines whether any the DLO for PRSpecialFields knows
        /// about is available, using a particular database context.
        /// </summary>
        /// <returns>
        /// Returns true if any PRSpecialFields exist, false otherwise.
        /// </returns>
        public static bool DoesAnyExist(DbOperationContext dbOperation)
        {
            return DoesAnyExist(PRSpecialFieldsDLO.Instance, dbOperation);
        }


        /// <summary>
        /// This method determines whether any of the given DLO's PRSpecialFields
        /// knows about is available.
        /// </summary>
        /// <returns>
        /// Returns true if any PRSpecialFields exist, false otherwise.
        /// </returns>
        static bool DoesAnyExist(PRSpecialFieldsDLO dlo)
        {
            // Opens its own operation context on "DEFAULT" and disposes it when done. Callers
            // inside a transaction should use the overload that takes a context.
            using (DbOperationContext dbOperation =
                   DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                return DoesAnyExist(dlo, dbOperation);
            }
        }


        /// <summary>
        /// This method determines whether any of the given DLO's PRSpecialFields
        /// knows about is available, using a particular database context.
        /// </summary>
        /// <returns>
        /// Returns true if any PRSpecialFields exist, false otherwise.
        /// </returns>
        static bool DoesAnyExist(PRSpecialFieldsDLO dlo, DbOperationContext dbOperation)
        {
            return dlo.DoesAnyExist(dbOperation);
        }


        #region Static Events

        /// <summary>
        /// Add a handler that is notified whenever any instance is saved.
        /// </summary>
        public static event SavedEventHandler PRSpecialFieldsSaved
        {
            add
            {
                AddStaticSavedEventHandler(value, typeof(PRSpecialFields));

                // If this is the first handler, set up static events
                if (!s_registeredForLegacyEvents)
                {
                    Legacy.EventDispatcher.Instance.AddNotificationHandler(
                        new Legacy.LegacyChangeNotificationEventHandler(
                            OnLegacyNotificationEvent),
                        typeof(PRSpecialFields));
                    s_registeredForLegacyEvents = true;
                }
            }

            remove
            {
                RemoveStaticSavedEventHandler(value, typeof(PRSpecialFields));

                // If this was the last handler, remove our handlers relating to
                // static events.
                if (!HasStaticSavedEventHandler(typeof(PRSpecialFields)) &&
                    !HasStaticDeletedEventHandler(typeof(PRSpecialFields)))
                {
                    // A fresh delegate over the same static method is used to remove the
                    // registration, so removal relies on delegate equality rather than on a stored
                    // instance.
                    Legacy.EventDispatcher.Instance.RemoveNotificationHandler(
                        new Legacy.LegacyChangeNotificationEventHandler(
                            OnLegacyNotificationEvent),
                        typeof(PRSpecialFields));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        /// <summary>
        /// Add a handler that is notified whenever any instance is deleted.
        /// </summary>
        public static event DeletedEventHandler PRSpecialFieldsDeleted
        {
            add
            {
                AddStaticDeletedEventHandler(value, typeof(PRSpecialFields));

                // If this is the first handler, set up static events
                if (!s_registeredForLegacyEvents)
                {
                    Legacy.EventDispatcher.Instance.AddNotificationHandler(
                        new Legacy.LegacyChangeNotificationEventHandler(
                            OnLegacyNotificationEvent),
                        typeof(PRSpecialFields));
                    s_registeredForLegacyEvents = true;
                }
            }

            remove
            {
                RemoveStaticDeletedEventHandler(value, typeof(PRSpecialFields));

                // If this was the last handler, remove our handlers relating to
                // static events.
                if (!HasStaticSavedEventHandler(typeof(PRSpecialFields)) &&
                    !HasStaticDeletedEventHandler(typeof(PRSpecialFields)))
                {
                    Legacy.EventDispatcher.Instance.RemoveNotificationHandler(
                       new Legacy.LegacyChangeNotificationEventHandler(
                           OnLegacyNotificationEvent),
                       typeof(PRSpecialFields));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        static void OnLegacyNotificationEvent(
            object sender, Legacy.LegacyChangeNotificationEventArgs e)
        {
            // This type is keyed by its int RecordNumber, which the notification carries as IDKey.
            KeyInfoBase key = e.Data.IDKey;
            switch (e.Type)
            {
                // Insert and update both raise the saved event, and the boolean tells handlers
                // which one occurred. Any other notification type is ignored.
                case Legacy.AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(PRSpecialFields),
                                       true,
                                       key,
                                       e.Data.Status);
                    break;
                case Legacy.AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(PRSpecialFields),
                                       false,
                                       key,
                                       e.Data.Status);
                    break;
                case Legacy.AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(PRSpecialFields),
                                         key,
                                         e.Data.Status);
                    break;
            }
        }

        /// <summary>
        /// This flag is static and shared by all instances and threads. The add and remove
        /// accessors change it without a lock.
        /// </summary>
        static bool s_registeredForLegacyEvents = false;

        /// <summary>
        /// Occurs when an instance has been saved to disk.
        /// </summary>
        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);

            // IsAdded is read after base.OnSaved. The choice between insert and update therefore
            // depends on whether the base leaves the added state in place at that point.
            Legacy.AMNotificationType notificationType =
                Legacy.AMNotificationType.AMUpdate;

            if (IsAdded)
            {
                notificationType = Legacy.AMNotificationType.AMInsert;
            }

            // The notification carries both the int record key and the Guid key. The Guid key is
            // null when KeyAsBaseType is not a KeyInfo<Guid>.
            Legacy.EventDispatcher.Instance.TransmitAMNotification(
                typeof(PRSpecialFields), notificationType,
                new KeyInfo<int>(RecordNumber),
                KeyAsBaseType as KeyInfo<Guid>);
        }

        /// <summary>
        /// Occurs when an instance has been deleted from disk.
        /// </summary>
        /// <param name="key">Key of object that was deleted.</param>
        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);

            // RecordNumber is read from this instance, not from the key parameter, so it reflects
            // whatever the object holds after deletion.
            Legacy.EventDispatcher.Instance.TransmitAMNotification(
                typeof(PRSpecialFields), Legacy.AMNotificationType.AMDelete,
                new KeyInfo<int>(RecordNumber),
                KeyAsBaseType as KeyInfo<Guid>);
        }

        #endregion // Static Events

        #endregion // Implementation
    }
}
