using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using Sage.Zenvato.BusinessLogic.Legacy;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using AIDocTransactionPropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums.AIDocTransactionProperty;


namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// authored entity
    /// to be stored in the AIDocTransaction table
    /// </summary>
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(AIDocTransactionDLO))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
    [RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(AIDocTransactionFactory))]
    public class AIDocTransaction : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
    {
        #region Definitions

        /// <summary>
        /// Maximum number of characters for FileName
        /// </summary>
        public const int LENGTH_FILE_NAME = 255;

        #endregion Definitions

        #region AIDocTransaction Constructors

        /// <summary>
        /// System use only - Constructs a new AIDocTransaction with a specified invalid key that will be changed when the entity is saved.
        /// </summary>
        /// <remarks>
        /// Should be public to support factories but effectively hidden via AIDocTransactionFactory.
        /// </remarks>
        public AIDocTransaction()
        {
            // MergeRule is set to None in every constructor so all instances follow the same merge
            // behaviour.
            this.MergeRule = TableMergeRule.None;
        }

        /// <summary>
        /// System use only - Constructs a new AIDocTransaction using the supplied key to reference an existing entity.
        /// </summary>
        /// <remarks>
        /// Should be public to support factories but effectively hidden via AIDocTransactionFactory.
        /// </remarks>
        public AIDocTransaction(KeyInfoBase key)
            :
            base(key)
        {
            this.MergeRule = TableMergeRule.None;
        }

        /// <summary>
        /// Constructs a new AIDocTransaction as a child of the parent and uniquely identified relative to the parent.
        /// </summary>
        /// <remarks>
        /// Should be public to support factories but effectively hidden via AIDocTransactionFactory.
        /// </remarks>
        public AIDocTransaction(ITracksChanges parent, string parentPropertyName)
            :
            base(parent, parentPropertyName)
        {
            this.MergeRule = TableMergeRule.None;
        }

        /// <summary>
        /// System use only - Constructs a new AIDocTransaction with a specified data holding object.
        /// </summary>
        /// <remarks>
        /// Should be public to support collections but effectively hidden as long as we don't expose collections publicly.
        /// </remarks>
        public AIDocTransaction(AIDocTransactionDHO dho)
        {
            // The supplied DHO's values are used as they are. The default DHO is not created
            // first.
            SetDHO(dho);
            this.MergeRule = TableMergeRule.None;
        }

        /// <summary>
        /// System use only - Constructs a new AIDocTransaction as a child of the parent and uniquely identified relative to
        /// the parent using a specified data holding object.
        /// </summary>
        /// <remarks>
        /// Should be public to support collections but effectively hidden as long as we don't expose collections publicly.
        /// </remarks>
        public AIDocTransaction(ITracksChanges parent, string parentPropertyName, AIDocTransactionDHO dho)
            :
            base(parent, parentPropertyName)
        {
            SetDHO(dho);
            this.MergeRule = TableMergeRule.None;
        }

        #endregion AIDocTransaction Constructors

        /// <summary>
        /// Local reference to the data holding object cast to its actual type.
        /// </summary>
        protected AIDocTransactionDHO MyDHO
        {
            [DebuggerStepThrough]
            get { return (AIDocTransactionDHO)DHO; }
        }

        /// <summary>
        /// Reference to the Entity's key.
        /// </summary>
        public KeyInfo<Guid> Key
        {
            [DebuggerStepThrough]
            get { return (KeyInfo<Guid>)MyDHO.Key; }
        }

        /// <summary>
        /// Gets a reference to the dataAccess object.
        /// </summary>
        protected override EntityDLO DLO
        {
            get { return AIDocTransactionDLO.Instance; }
        }

        #region Getters and Setters

        /// <summary>
        /// Gets/Sets the 'Guid' property.
        /// </summary>
        public Guid Guid
        {
            [DebuggerStepThrough]
            get { return MyDHO.Guid; }
            set
            {
                // An unchanged value is skipped, so no change tracking or notification runs for
                // it.
                if (Guid != value)
                {
                    // Pre and Post run as a pair; the finally block ensures Post runs even if the
                    // assignment throws.
                    PrePropertySet(AIDocTransactionPropertyEnums.Guid.ToString(), Guid, value);
                    try
                    {
                        MyDHO.Guid = value;
                    }
                    finally
                    {
                        this.PostPropertySet(AIDocTransactionPropertyEnums.Guid.ToString(), value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the 'OrchestrationId' property.
        /// </summary>
        public Guid OrchestrationId
        {
            [DebuggerStepThrough]
            get { return MyDHO.OrchestrationId; }
            set
            {
                if (OrchestrationId != value)
                {
                    PrePropertySet(AIDocTransactionPropertyEnums.OrchestrationId.ToString(), OrchestrationId, value);
                    try
                    {
                        MyDHO.OrchestrationId = value;
                    }
                    finally
                    {
                        this.PostPropertySet(AIDocTransactionPropertyEnums.OrchestrationId.ToString(), value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the 'JournalGuid' property.
        /// </summary>
        public Guid JournalGuid
        {
            [DebuggerStepThrough]
            get { return MyDHO.JournalGuid; }
            set
            {
                if (JournalGuid != value)
                {
                    PrePropertySet(AIDocTransactionPropertyEnums.JournalGuid.ToString(), JournalGuid, value);
                    try
                    {
                        MyDHO.JournalGuid = value;
                    }
                    finally
                    {
                        this.PostPropertySet(AIDocTransactionPropertyEnums.JournalGuid.ToString(), value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the 'Status' property.
        /// </summary>
        public Int16 Status
        {
            [DebuggerStepThrough]
            get { return MyDHO.Status; }
            set
            {
                if (Status != value)
                {
                    PrePropertySet(AIDocTransactionPropertyEnums.Status.ToString(), Status, value);
                    try
                    {
                        MyDHO.Status = value;
                    }
                    finally
                    {
                        this.PostPropertySet(AIDocTransactionPropertyEnums.Status.ToString(), value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets/Sets the 'FileName' property.
        /// </summary>
		[ValidateStringLength(MaxLength = 255)]
        public string FileName
        {
            [DebuggerStepThrough]
            get { return MyDHO.FileName; }
            set
            {
                if (FileName != value)
                {
                    PrePropertySet(AIDocTransactionPropertyEnums.FileName.ToString(), FileName, value);
                    try
                    {
                        MyDHO.FileName = value;
                    }
                    finally
                    {
                        this.PostPropertySet(AIDocTransactionPropertyEnums.FileName.ToString(), value);
                    }
                }
            }
        }

        #endregion Getters and Setters

        protected override EntityDHO CreateDHO()
        {
            return new AIDocTransactionDHO();
        }

        #region Adding Logic


        /// <summary>
        /// Reset the AIDocTransaction as if it had just been added.
        /// </summary>
        /// <remarks>
        /// ResetAsAdded() is meant to be used after Save() fails. After Save()
        /// fails, the Entity object state is unclear. Using ResetAsAdded()
        /// reinitializes the object back to a known workable state.
        /// </remarks>
        protected override void ResetAsAddedInternal()
        {
            base.ResetAsAddedInternal();
            // The key is cleared so the next Save treats this object as a new record.
            MyDHO.Guid = Guid.Empty;
        }

        #endregion Adding Logic



        #region Merging Logic

        /// <summary>
        /// Merges 'fromDisk' with the current entity returning a merged version that preserves the
        /// unsaved data in the current entity as much as possible.
        /// </summary>
        /// <remarks>
        /// Since we can't know everything that a developer will want to do with a given Entity, we make sure all
        /// fields are merged and give them the opportunity to override and document exceptions to the rule by
        /// implementing PerformSpecialMerging() in the Entity, modifying the DLO, or both.
        /// </remarks>
        /// <param name="fromDisk">The entity to merge with</param>
        /// <param name="throwIfMergeRequired">If true exception will be thrown if a merge is not possible due to concurrency issues.</param>
        public override void Merge(object fromDisk, bool throwIfMergeRequired)
        {
            // The base merge runs first, then each field is checked, then any entity-specific
            // merging.
            base.Merge(fromDisk, throwIfMergeRequired);
            //Get a typed object to work with. Should never be null, but we'll be safe.
            AIDocTransaction myFromDisk = fromDisk as AIDocTransaction;
            if (null == myFromDisk)
            {
                throw new MergePropertyException("AIDocTransaction", "none", this, null);
            }
            bool hasOriginalChange;
            object originalValue;


            // For each field: if it was not changed locally, the stored value is taken. If it was
            // changed locally and the store also differs from the original, the merge throws
            // instead of overwriting either side.
            hasOriginalChange = GetOriginalFieldValue("Guid", out originalValue);
            if (false == hasOriginalChange)
            {
                originalValue = Guid;
            }
            if (false == object.Equals(originalValue, myFromDisk.Guid))
            {
                if (hasOriginalChange)
                {
                    throw new MergePropertyException("AIDocTransaction", "Guid", Guid, myFromDisk.Guid);
                }
                Guid = myFromDisk.Guid;
            }


            hasOriginalChange = GetOriginalFieldValue("OrchestrationId", out originalValue);
            if (false == hasOriginalChange)
            {
                originalValue = OrchestrationId;
            }
            if (false == object.Equals(originalValue, myFromDisk.OrchestrationId))
            {
                if (hasOriginalChange)
                {
                    throw new MergePropertyException("AIDocTransaction", "OrchestrationId", OrchestrationId, myFromDisk.OrchestrationId);
                }
                OrchestrationId = myFromDisk.OrchestrationId;
            }


            hasOriginalChange = GetOriginalFieldValue("JournalGuid", out originalValue);
            if (false == hasOriginalChange)
            {
                originalValue = JournalGuid;
            }
            if (false == object.Equals(originalValue, myFromDisk.JournalGuid))
            {
                if (hasOriginalChange)
                {
                    throw new MergePropertyException("AIDocTransaction", "JournalGuid", JournalGuid, myFromDisk.JournalGuid);
                }
                JournalGuid = myFromDisk.JournalGuid;
            }


            hasOriginalChange = GetOriginalFieldValue("Status", out originalValue);
            if (false == hasOriginalChange)
            {
                originalValue = Status;
            }
            if (false == object.Equals(originalValue, myFromDisk.Status))
            {
                if (hasOriginalChange)
                {
                    throw new MergePropertyException("AIDocTransaction", "Status", Status, myFromDisk.Status);
                }
                Status = myFromDisk.Status;
            }


            hasOriginalChange = GetOriginalFieldValue("FileName", out originalValue);
            if (false == hasOriginalChange)
            {
                originalValue = FileName;
            }
            if (false == object.Equals(originalValue, myFromDisk.FileName))
            {
                if (hasOriginalChange)
                {
                    throw new MergePropertyException("AIDocTransaction", "FileName", FileName, myFromDisk.FileName);
                }
                FileName = myFromDisk.FileName;
            }

            PerformSpecialMerging(fromDisk, throwIfMergeRequired);
        }

        #endregion Merging Logic


        #region Periodic Housekeeping

        /// <summary>
        /// Constructs a new AIDocTransaction equivalent to the current AIDocTransaction.
        /// </summary>
        /// <returns>A new AIDocTransaction constructed based on the current AIDocTransaction, as best as possible.</returns>
        protected override Entity NewBasedOnCurrent()
        {
            return new AIDocTransaction(DHO.Key);
        }

        #endregion Periodic Housekeeping


        /// <summary>
        /// Gets a list of alternative ways to reference the entity by turning its values into keys.
        /// </summary>
        /// <remarks>
        /// This is a virtual function that is changed in derived classes to add more keys, generally based on the primary keys.
        /// </remarks>
        /// <returns>A <see cref="List{T}"/> of derived <see cref="KeyInfoBase"/> objects based on the entity.</returns>
        public override List<KeyInfoBase> GetKeys()
        {
            List<KeyInfoBase> keys = new List<KeyInfoBase>();

            // The entity's own Guid key comes first, followed by the keys from the base class.
            keys.Add(new KeyInfo<Guid>(Guid));

            List<KeyInfoBase> parentKeys = base.GetKeys();
            if (parentKeys != null)
            {
                keys.AddRange(parentKeys);
            }

            return keys;
        }



        /// <summary>
        /// Returns the enumeration equivalent of the property if one was found, throws an exception otherwise.
        /// </summary>
        /// <param name="propertyName">Property to find the enumeration value for.</param>
        /// <returns>The enumeration representing the requested property.</returns>
        /// <exception cref="ArgumentOutOfRangeException">If no enumeration was found that matches the property</exception>
        public static Enum EnumFromPropertyName(string propertyName)
        {
            switch (propertyName)
            {
                case "Guid":
                    return AIDocTransactionPropertyEnums.Guid;
                case "OrchestrationId":
                    return AIDocTransactionPropertyEnums.OrchestrationId;
                case "JournalGuid":
                    return AIDocTransactionPropertyEnums.JournalGuid;
                case "Status":
                    return AIDocTransactionPropertyEnums.Status;
                case "FileName":
                    return AIDocTransactionPropertyEnums.FileName;
                case "Revision":
                    return AIDocTransactionPropertyEnums.Revision;
            }
            // Revision is matched here even though it has no property in this class. Any other
            // unlisted name throws.
            throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
        }


        #region Static Methods

        /// <summary>
        /// Deletes the AIDocTransaction specified by the arguments
        /// </summary>
        /// <exception cref="AMEntityDeleteException">Thrown if the entity could not be deleted for some reason.</exception>
        public static void DeleteAIDocTransaction(Guid guid)
        {
            AIDocTransactionDLO.Instance.Delete(new KeyInfo<Guid>(guid));
        }

        #endregion Static Methods

        #region Instance Load

        /// <summary>
        /// Loads the specified entity from the data store
        /// </summary>
        /// <exception cref="EntityException">Thrown when something goes wrong.</exception>
        public void Load(Guid guid)
        {
            Load(new KeyInfo<Guid>(guid));
            // An empty property name with a null value signals that the whole object was refreshed
            // after loading.
            PostPropertySet("", null);
        }


        /// <summary>
        /// Determines if the AIDocTransaction with the specified key exists.
        /// </summary>
        /// <returns>True if the AIDocTransaction exists</returns>
        public static bool DoesAIDocTransactionExist(Guid guid)
        {
            return DoesEntityExist(new KeyInfo<Guid>(guid), AIDocTransactionDLO.Instance);
        }

        /// <summary>
        /// Determines if there are any AIDocTransactions that currently existing.
        /// </summary>
        /// <returns>True if there are any AIDocTransactions stored.</returns>
        public static bool DoesAnyExist()
        {
            return AIDocTransaction.DoesAnyExist(AIDocTransactionDLO.Instance);
        }

        /// <summary>
        /// Determines if there are any AIDocTransactions that currently existing.
        /// </summary>
        /// <param name="dbOperation">The operation to use for the query</param>
        /// <returns>True if there are any AIDocTransactions stored.</returns>
        public static bool DoesAnyExist(DbOperationContext dbOperation)
        {
            return AIDocTransaction.DoesAnyExist(AIDocTransactionDLO.Instance, dbOperation);
        }

        /// <summary>
        /// Determines if there are any AIDocTransactions that currently existing.
        /// </summary>
        /// <param name="dlo">The DLO to use for the query, presumably supports AM notifications with the correct table name</param>
        /// <returns>True if there are any AIDocTransactions stored.</returns>
        private static bool DoesAnyExist(AIDocTransactionDLO dlo)
        {
            // Opens its own default operation context and disposes it once the query completes.
            using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
            {
                return AIDocTransaction.DoesAnyExist(dlo, operation);
            }
        }

        /// <summary>
        /// Determines if there are any AIDocTransactions that currently existing.
        /// </summary>
        /// <param name="dlo">The DLO to use for the query, presumably supports AM notifications with the correct table name</param>
        /// <param name="dbOperation">The operation to use for the query</param>
        /// <returns>True if there are any AIDocTransactions stored.</returns>
        private static bool DoesAnyExist(AIDocTransactionDLO dlo, DbOperationContext dbOperation)
        {
            return dlo.DoesAnyExist(dbOperation);
        }

        #endregion Instance Load


        #region Save Methods
        /// <summary>
        /// Handle AM changes from Legacy components
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
        {
            // Turns a change made by legacy components into the same static saved and deleted
            // events that this class raises for its own saves.
            KeyInfo<Guid> keyAsKeyInfo = new KeyInfo<Guid>(e.Data.GuidKey);

            switch (e.Type)
            {
                case AMNotificationType.AMInsert:
                    OnStaticSavedEvent(typeof(AIDocTransaction), true, keyAsKeyInfo, e.Data.Status);
                    break;

                case AMNotificationType.AMUpdate:
                    OnStaticSavedEvent(typeof(AIDocTransaction), false, keyAsKeyInfo, e.Data.Status);
                    break;

                case AMNotificationType.AMDelete:
                    OnStaticDeletedEvent(typeof(AIDocTransaction), keyAsKeyInfo, e.Data.Status);
                    break;
            }
        }

        /// <summary>
        /// True once the handler for legacy notification events is registered
        /// </summary>
        static bool s_registeredForLegacyEvents = false;


        protected override void OnSaved(BatchSequence sequence)
        {
            base.OnSaved(sequence);
            AMNotificationType action = AMNotificationType.AMUpdate;
            // IsAdded is read after the base save has run, and it decides whether an insert or an
            // update notice is sent.
            if (IsAdded)
            {
                action = AMNotificationType.AMInsert;
            }
                
            EventDispatcher.Instance.TransmitAMNotification(typeof(AIDocTransaction), action, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }

        protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
        {
            base.OnDeleted(key, sequence);
            EventDispatcher.Instance.TransmitAMNotification(typeof(AIDocTransaction), AMNotificationType.AMDelete, new KeyInfo<Guid>(Guid), KeyAsBaseType as KeyInfo<Guid>);
        }



        #endregion Save Methods

        #region Saved Static Event Handling



        /// <summary>
        /// Event raised when the specified entity is saved to the data store.
        /// </summary>
        public static event SavedEventHandler AIDocTransactionSaved
        {
            add
            {
                // Add the handler to our internal dispatch list and, if not yet registered, register with EventDispatcher.
                AddStaticSavedEventHandler(value, typeof(AIDocTransaction));
                if (s_registeredForLegacyEvents == false)
                {
                    EventDispatcher.Instance.AddNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocTransaction));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                // Remove the handler from our internal dispatch list and, if we find no more handlers, we need to unregister from EventDispatcher.
                RemoveStaticSavedEventHandler(value, typeof(AIDocTransaction));
                // The legacy handler is unregistered only when neither the saved nor the deleted
                // event has a handler left.
                if (HasStaticSavedEventHandler(typeof(AIDocTransaction)) == false && HasStaticDeletedEventHandler(typeof(AIDocTransaction)) == false)
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocTransaction));
                    s_registeredForLegacyEvents = false;
                }
            }
        }

        #endregion Saved Static Event Handling

        #region Deleted Static Event Handling


        /// <summary>
        /// Event raised when the specified entity is deleted from the data store.
        /// </summary>
        public static event DeletedEventHandler AIDocTransactionDeleted
        {
            add
            {
                // Add the handler to our internal dispatch list and, if not yet registered, register with EventDispatcher.
                AddStaticDeletedEventHandler(value, typeof(AIDocTransaction));
                // Shares its flag with AIDocTransactionSaved, so adding a handler here after one
                // was added there does not register the legacy handler a second time.
                if (s_registeredForLegacyEvents == false)
                {
                    EventDispatcher.Instance.AddNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocTransaction));
                    s_registeredForLegacyEvents = true;
                }
            }
            remove
            {
                // Remove the handler from our internal dispatch list and, if we find no more handlers, we need to unregister from EventDispatcher.
                RemoveStaticDeletedEventHandler(value, typeof(AIDocTransaction));
                if (HasStaticSavedEventHandler(typeof(AIDocTransaction)) == false && HasStaticDeletedEventHandler(typeof(AIDocTransaction)) == false)
                {
                    EventDispatcher.Instance.RemoveNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocTransaction));
                    s_registeredForLegacyEvents = false;
                }
            }
        }



        #endregion Deleted Static Event Handling

    } // end of AIDocTransaction entity class definition
} // end of namespace
