/*
 * Defines the AIDocVendorSync business object and a set of small factories for it and several
 * other entity types. AIDocVendorSync keeps its three values (RecordNumber, VendorGuid,
 * LastUploadStatus) in a typed DHO and routes every change through PrePropertySet/PostPropertySet
 * for change tracking. Merge reconciles the in-memory copy with a copy read from disk, field by
 * field. The static helpers reach the store through the shared AIDocVendorSyncDLO instance. The
 * static Saved/Deleted events subscribe lazily to the EventDispatcher's legacy notifications and
 * turn them into framework static events, while OnSaved/OnDeleted send notifications the other
 * way.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.BusinessLogic.Legacy;

namespace Sage.Zenvato.BusinessLogic
{
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(AIDocVendorSyncDLO))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<int>))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(AIDocVendorSyncFactory))]
	public partial class AIDocVendorSync : ZenvatoBusinessObject, IKeyedData<KeyInfo<int>>
	{
		#region Construction
		/// <summary>
		/// Every constructor sets MergeRule to TableMergeRule.Append once the base constructor has
		/// run, so each instance carries the same merge rule whichever way it was built; a new
		/// constructor should do the same.
		/// </summary>
		public AIDocVendorSync()
			: base()
		{
			this.MergeRule = TableMergeRule.Append;
		}
		public AIDocVendorSync(KeyInfoBase key)
			: base(key)
		{
			this.MergeRule = TableMergeRule.Append;
		}
		public AIDocVendorSync(ITracksChanges parent, string parentPropertyName)
			: base(parent, parentPropertyName)
		{
			this.MergeRule = TableMergeRule.Append;
		}
		public AIDocVendorSync(AIDocVendorSyncDHO dho)
			: base()
		{
			// SetDHO runs before anything reads MyDHO, because Key and all the properties read
			// through the supplied DHO rather than a freshly created one.
			this.SetDHO(dho);
			this.MergeRule = TableMergeRule.Append;
		}
		public AIDocVendorSync(ITracksChanges parent, string parentPropertyName, AIDocVendorSyncDHO dho)
			: base(parent, parentPropertyName)
		{
			this.SetDHO(dho);
			this.MergeRule = TableMergeRule.Append;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Accesses the underlying DHO as its specific type.
		/// </summary>
		protected AIDocVendorSyncDHO MyDHO
		{ 
			[System.Diagnostics.DebuggerStepThrough]
			get { return (AIDocVendorSyncDHO)this.DHO; }
		}
		/// <summary>
		/// The cast requires the DHO's key to be a KeyInfo&lt;int&gt;; any other key type makes the
		/// getter throw InvalidCastException.
		/// </summary>
		public KeyInfo<int> Key
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return (KeyInfo<int>)MyDHO.Key; }
		}
		protected override EntityDLO DLO
		{
			// Every instance returns the same shared DLO singleton that the static helpers below
			// also use.
			get { return AIDocVendorSyncDLO.Instance; }
		}
		#endregion

		#region Property Access Methods
		public int RecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return MyDHO.RecordNumber; }
			set
			{
				// The equality guard means assigning the current value raises no change
				// notifications. For example, setting 5 when RecordNumber is already 5 does
				// nothing.
				if (RecordNumber != value)
				{
					// PrePropertySet receives the old and new values before the DHO changes, and
					// the finally block makes PostPropertySet run even if the DHO assignment
					// throws.
					this.PrePropertySet("RecordNumber", RecordNumber, value);
					try
					{
						MyDHO.RecordNumber = value;
					}
					finally
					{
						this.PostPropertySet("RecordNumber", value);
					}
				}
			}
		}
		public Guid VendorGuid
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return MyDHO.VendorGuid; }
			set
			{
				// This follows the same guarded Pre/Post pattern as RecordNumber, so an unchanged
				// Guid is never reported as a change.
				if (VendorGuid != value)
				{
					this.PrePropertySet("VendorGuid", VendorGuid, value);
					try
					{
						MyDHO.VendorGuid = value;
					}
					finally
					{
						this.PostPropertySet("VendorGuid", value);
					}
				}
			}
		}
		public Int16 LastUploadStatus
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return MyDHO.LastUploadStatus; }
			set
			{
				// This uses the same pattern for the Int16 status value; only a real change goes
				// through PrePropertySet and PostPropertySet.
				if (LastUploadStatus != value)
				{
					this.PrePropertySet("LastUploadStatus", LastUploadStatus, value);
					try
					{
						MyDHO.LastUploadStatus = value;
					}
					finally
					{
						this.PostPropertySet("LastUploadStatus", value);
					}
				}
			}
		}
		#endregion

		#region Property Access Methods (Field)
		// Skipped Revision since it is not exposed programmatically.
		#endregion

		protected override EntityDHO CreateDHO()
		{
			return new AIDocVendorSyncDHO();
		}
		public override void RejectChanges()
		{
			// The base revert runs first. If the object is still in the added state, the record
			// number is then forced back to 0 in the DHO directly, bypassing the setter and its
			// notifications.
			base.RejectChanges();
			if (this.IsAdded)
			{
				MyDHO.RecordNumber = 0;
			}
		}
		protected override void ResetAsAddedInternal()
		{
			base.ResetAsAddedInternal();
			// After the base resets the object to added, the record number is cleared to 0
			// directly on the DHO, again without change notifications.
			MyDHO.RecordNumber = 0;
		}
		public override void Merge(object fromDisk, bool throwIfMergeRequired)
		{
			// The base merge runs before any field here is checked. A null argument, or one that
			// is not an AIDocVendorSync, ends in a MergePropertyException naming property "none".
			base.Merge(fromDisk, throwIfMergeRequired);
			AIDocVendorSync disk = fromDisk as AIDocVendorSync;
			if (disk == null)
			{
				throw new MergePropertyException("AIDocVendorSync", "none", this, null);
			}

			bool originalExists;
			object originalValue;
			// Each field follows the same rule. If GetOriginalFieldValue reports an original
			// value, that original must equal the disk value or a conflict exception is thrown. If
			// it reports none, the current value stands in for the original, and any different
			// disk value is copied in through the setter. Example: with an unchanged local 5 and a
			// disk value of 7, the local value becomes 7. With a local edit from 5 to 6 and a disk
			// value of 7, the merge throws. With that edit and a disk value of 5, the merge keeps
			// 6.
			originalExists = GetOriginalFieldValue("RecordNumber", out originalValue);
			if (!originalExists)
			{
				originalValue = this.RecordNumber;
			}
			// These per-field checks throw on conflict whatever throwIfMergeRequired says; that
			// flag only reaches the base merge and PerformSpecialMerging.
			if (!Object.Equals(originalValue, disk.RecordNumber))
			{
				if (originalExists)
				{
					throw new MergePropertyException("AIDocVendorSync", "RecordNumber", this.RecordNumber, disk.RecordNumber);
				}
				else
				{
					this.RecordNumber = disk.RecordNumber;
				}
			}
			// VendorGuid is compared with Object.Equals on boxed Guids, so the comparison is by
			// value, under the same original/current rule as RecordNumber.
			originalExists = GetOriginalFieldValue("VendorGuid", out originalValue);
			if (!originalExists)
			{
				originalValue = this.VendorGuid;
			}
			if (!Object.Equals(originalValue, disk.VendorGuid))
			{
				if (originalExists)
				{
					throw new MergePropertyException("AIDocVendorSync", "VendorGuid", this.VendorGuid, disk.VendorGuid);
				}
				else
				{
					this.VendorGuid = disk.VendorGuid;
				}
			}
			// LastUploadStatus goes through the same check. Because both sides are boxed Int16
			// values, they compare equal whenever the numbers match.
			originalExists = GetOriginalFieldValue("LastUploadStatus", out originalValue);
			if (!originalExists)
			{
				originalValue = this.LastUploadStatus;
			}
			if (!Object.Equals(originalValue, disk.LastUploadStatus))
			{
				if (originalExists)
				{
					throw new MergePropertyException("AIDocVendorSync", "LastUploadStatus", this.LastUploadStatus, disk.LastUploadStatus);
				}
				else
				{
					this.LastUploadStatus = disk.LastUploadStatus;
				}
			}

			// Special merging runs only after all three plain fields have merged without conflict.
			this.PerformSpecialMerging(fromDisk, throwIfMergeRequired);
		}
		protected override Entity NewBasedOnCurrent()
		{
			// The copy is built through the key constructor, so it shares this object's key and
			// Append merge rule but none of its field values.
			return new AIDocVendorSync(this.DHO.Key);
		}
		public override List<KeyInfoBase> GetKeys()
		{
			// The list puts this object's own int key (its RecordNumber) first and then adds any
			// keys from the base. A null base list is ignored, so the result always holds at least
			// one key.
			List<KeyInfoBase> tmp = new List<KeyInfoBase>();
			tmp.Add(new KeyInfo<int>(RecordNumber));
			List<KeyInfoBase> baseTmp = base.GetKeys();
			if (baseTmp != null)
			{
				tmp.AddRange(baseTmp);
			}
			return tmp;
		}
		#region Related Framework Types
		/// <summary>
		/// Converts a property name to its matching enumeration value.
		/// </summary>
		/// <param name="propertyName">The name to convert to its matching enumeration value.</param>
		/// <returns>Enumeration value for the specified property.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown if the supplied property name is unknown.</exception>
		public static System.Enum EnumFromPropertyName(string propertyName)
		{
			// The match is exact and case-sensitive. "Revision" maps to an enum value even though
			// no property accessor exists for it. Any other name, including null, ends in
			// ArgumentOutOfRangeException.
			switch (propertyName)
			{
				case "RecordNumber":
					return PropertyEnums.AIDocVendorSyncProperty.RecordNumber;
				case "VendorGuid":
					return PropertyEnums.AIDocVendorSyncProperty.VendorGuid;
				case "LastUploadStatus":
					return PropertyEnums.AIDocVendorSyncProperty.LastUploadStatus;
				case "Revision":
					return PropertyEnums.AIDocVendorSyncProperty.Revision;
			}
			throw new System.ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
		}

		/// <summary>
		/// Deletes the specified AIDocVendorSync
		/// </summary>
		/// <param name="recordNumber">The record number of the AIDocVendorSync to delete.</param>
		public static void DeleteAIDocVendorSync(int recordNumber)
		{
			// This deletes by key through the DLO without loading or creating an instance, so no
			// instance-level OnDeleted runs here.
			AIDocVendorSyncDLO.Instance.Delete(new KeyInfo<int>(recordNumber));
		}

		/// <summary>
		/// Loads AIDocVendorSync with the specified RecordNumber
		/// </summary>
		/// <param name="recordNumber">The record number of the AIDocVendorSync to load.</param>
		/// <exception cref="Sage.SBD.ACS.Framework.DataTypes.EntityNotFoundException">Thrown if the AIDocVendorSync object with the specified RecordNumber could not be found in the data store.</exception>
		public void Load(int recordNumber)
		{
			// After the keyed load, a single PostPropertySet with an empty property name and a
			// null value is issued, rather than one call per field.
			Load(new KeyInfo<int>(recordNumber));
			PostPropertySet(string.Empty, null);
		}

		/// <summary>
		/// Checks for the existence of the specified AIDocVendorSync
		/// </summary>
		/// <param name="recordNumber">The record number of the AIDocVendorSync to check for.</param>
		/// <returns>True if a AIDocVendorSync with the specified record number exists, otherwise false.</returns>
		public static bool DoesAIDocVendorSyncExist(int recordNumber)
		{
			// This checks only for the given record number, using the shared DoesEntityExist
			// helper and the DLO singleton.
			return DoesEntityExist(new KeyInfo<int>(recordNumber), AIDocVendorSyncDLO.Instance);
		}
		/// <summary>
		/// Searches for the existence of any AIDocVendorSync objects.
		/// </summary>
		/// <returns>True if any AIDocVendorSync objects exist, otherwise false.</returns>
		public static bool DoesAnyExist()
		{
			// With no caller context, this overload goes to the private helper that opens its own
			// operation context.
			return DoesAnyExist(AIDocVendorSyncDLO.Instance);
		}
		/// <summary>
		/// Searches for the existence of any AIDocVendorSync objects.
		/// </summary>
		/// <returns>True if any AIDocVendorSync objects exist, otherwise false.</returns>
		public static bool DoesAnyExist(DbOperationContext dbOperation)
		{
			return DoesAnyExist(AIDocVendorSyncDLO.Instance, dbOperation);
		}
		private static bool DoesAnyExist(AIDocVendorSyncDLO dlo)
		{
			// A transactional operation context on the "DEFAULT" connection is opened just for
			// this check and disposed at the end of the using block, even if the query throws.
			using (DbOperationContext connection = DbManager.Instance.GetOperationContext(/*openTransaction*/ true, "DEFAULT"))
			{
				return DoesAnyExist(dlo, connection);
			}
		}
		private static bool DoesAnyExist(AIDocVendorSyncDLO dlo, DbOperationContext dbOperation)
		{
			// The query runs inside whatever context the caller supplies; this method neither
			// opens nor disposes it.
			return dlo.DoesAnyExist(dbOperation);
		}
		/// <summary>
		/// This flag is shared by the Saved and Deleted events so that the legacy notification
		/// handler is added to the EventDispatcher at most once while either event has subscribers.
		/// </summary>
		private static bool s_registeredForLegacyEvents = false;

		/// <summary>
		/// Responds to a notification from the legacy code base to generate framework style events.
		/// </summary>
		/// <param name="sender">object that raised the event.</param>
		/// <param name="e">notification information</param>
		private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
		{
			// The key from the legacy notification is passed on unchanged to the framework event.
			KeyInfoBase CompositeKey = e.Data.IDKey;
			switch (e.Type)
			{
				// An insert and an update both raise the static Saved event and differ only in the
				// flag (true for insert, false for update). A delete raises the Deleted event. Any
				// other notification type is ignored.
				case AMNotificationType.AMInsert:
					Entity.OnStaticSavedEvent(typeof(AIDocVendorSync), true, CompositeKey, e.Data.Status);
					break;
				case AMNotificationType.AMUpdate:
					Entity.OnStaticSavedEvent(typeof(AIDocVendorSync), false, CompositeKey, e.Data.Status);
					break;
				case AMNotificationType.AMDelete:
					Entity.OnStaticDeletedEvent(typeof(AIDocVendorSync), CompositeKey, e.Data.Status);
					break;
			}
		}

		// Event for detecting when the object has been saved.

		protected override void OnSaved(BatchSequence sequence)
		{
			// IMPORTANT: this method must be called first when overriding it...
			base.OnSaved(sequence);
			// The notification defaults to update and switches to insert only when IsAdded is
			// still true at this point.
			AMNotificationType activity = AMNotificationType.AMUpdate;
			if (this.IsAdded)
 				activity = AMNotificationType.AMInsert;
			// The record number travels as a KeyInfo<int>. The base key is passed through the "as"
			// cast, which yields null when it is not a KeyInfo<Guid>.
			EventDispatcher.Instance.TransmitAMNotification(typeof(AIDocVendorSync), activity, new KeyInfo<int>(this.RecordNumber), this.KeyAsBaseType as KeyInfo<Guid>);
		}
		protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
		{
			// IMPORTANT: this method must be called first when overriding it...
			base.OnDeleted(key, sequence);
			// The delete notification builds its int key from this object's current RecordNumber,
			// not from the key parameter.
			EventDispatcher.Instance.TransmitAMNotification(typeof(AIDocVendorSync), AMNotificationType.AMDelete, new KeyInfo<int>(this.RecordNumber), this.KeyAsBaseType as KeyInfo<Guid>);
		}

		/// <summary>
		/// Occurs after a AIDocVendorSync is saved.
		/// </summary>
		public static event SavedEventHandler AIDocVendorSyncSaved
		{
			add
			{
				// The handler is stored first, and the legacy listener is registered only on the
				// first subscription to either event.
				AddStaticSavedEventHandler(value, typeof(AIDocVendorSync));
				// Register for the legacy notification events.
				if (s_registeredForLegacyEvents == false)
				{
					EventDispatcher.Instance.AddNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocVendorSync));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticSavedEventHandler(value, typeof(AIDocVendorSync));
				// If there are no more event handlers registered, stop listening for legacy notification events.
				if (!HasStaticSavedEventHandler(typeof(AIDocVendorSync)) && !HasStaticDeletedEventHandler(typeof(AIDocVendorSync)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocVendorSync));
					s_registeredForLegacyEvents = false;
				}
			}
		}
		/// <summary>
		/// Occurs after a AIDocVendorSync is deleted.
		/// </summary>
		public static event DeletedEventHandler AIDocVendorSyncDeleted
		{
			add
			{
				// This mirrors the Saved event's add accessor, sharing the same one-time
				// registration flag.
				AddStaticDeletedEventHandler(value, typeof(AIDocVendorSync));
				// Register for the legacy notification events.
				if (s_registeredForLegacyEvents == false)
				{
					EventDispatcher.Instance.AddNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocVendorSync));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticDeletedEventHandler(value, typeof(AIDocVendorSync));
				// If there are no more event handlers registered, stop listening for legacy notification events.
				if (!HasStaticSavedEventHandler(typeof(AIDocVendorSync)) && !HasStaticDeletedEventHandler(typeof(AIDocVendorSync)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(new LegacyChangeNotificationEventHandler(OnLegacyNotificationEvent), typeof(AIDocVendorSync));
					s_registeredForLegacyEvents = false;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Each factory method first asserts that the owning company context is open. Create() builds a
	/// default instance and calls LoadDefaults. Create(object) accepts either a DHO, checked first,
	/// or a key and does not call LoadDefaults. Null or any other type throws ArgumentException.
	/// </summary>
	public class AIDocTransactionFactory : FactoryBase, IInitializingFactory<AIDocTransaction>
	{
		/// <summary>
		/// The constructor is internal, so code outside this assembly cannot build a factory
		/// directly.
		/// </summary>
		internal AIDocTransactionFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public AIDocTransaction Create()
		{
			this.AssertOpenContext();
			AIDocTransaction obj = new AIDocTransaction();
			obj.LoadDefaults();
			return obj;
		}
		public AIDocTransaction Create(object initializingData)
		{
			this.AssertOpenContext();
			AIDocTransaction obj = null;
			if (initializingData is AIDocTransactionDHO)
			{
				obj = new AIDocTransaction((AIDocTransactionDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new AIDocTransaction((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
	/// <summary>
	/// This factory builds AIDocVendorSync in the same way. The DHO path calls the constructor that
	/// adopts the given DHO, and the key path calls the keyed constructor; both set the Append
	/// merge rule.
	/// </summary>
	public class AIDocVendorSyncFactory : FactoryBase, IInitializingFactory<AIDocVendorSync>
	{
		internal AIDocVendorSyncFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public AIDocVendorSync Create()
		{
			this.AssertOpenContext();
			AIDocVendorSync obj = new AIDocVendorSync();
			obj.LoadDefaults();
			return obj;
		}
		public AIDocVendorSync Create(object initializingData)
		{
			this.AssertOpenContext();
			AIDocVendorSync obj = null;
			// The DHO test comes first, so an argument that is a DHO is never treated as a key.
			if (initializingData is AIDocVendorSyncDHO)
			{
				obj = new AIDocVendorSync((AIDocVendorSyncDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new AIDocVendorSync((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
	/// <summary>
	/// This factory builds PRSpecialFields with the same open-context check and the same rule: DHO
	/// first, then key, with anything else rejected.
	/// </summary>
	public class PRSpecialFieldsFactory : FactoryBase, IInitializingFactory<PRSpecialFields>
	{
		internal PRSpecialFieldsFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public PRSpecialFields Create()
		{
			this.AssertOpenContext();
			PRSpecialFields obj = new PRSpecialFields();
			obj.LoadDefaults();
			return obj;
		}
		public PRSpecialFields Create(object initializingData)
		{
			this.AssertOpenContext();
			PRSpecialFields obj = null;
			if (initializingData is PRSpecialFieldsDHO)
			{
				obj = new PRSpecialFields((PRSpecialFieldsDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new PRSpecialFields((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
	/// <summary>
	/// This factory builds SageNetworkHash in the same pattern; only the parameterless Create loads
	/// defaults.
	/// </summary>
	public class SageNetworkHashFactory : FactoryBase, IInitializingFactory<SageNetworkHash>
	{
		internal SageNetworkHashFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public SageNetworkHash Create()
		{
			this.AssertOpenContext();
			SageNetworkHash obj = new SageNetworkHash();
			obj.LoadDefaults();
			return obj;
		}
		public SageNetworkHash Create(object initializingData)
		{
			this.AssertOpenContext();
			SageNetworkHash obj = null;
			if (initializingData is SageNetworkHashDHO)
			{
				obj = new SageNetworkHash((SageNetworkHashDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new SageNetworkHash((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
	/// <summary>
	/// This factory builds SageNetworkStatus in the same pattern; a null initializingData matches
	/// neither type test and throws.
	/// </summary>
	public class SageNetworkStatusFactory : FactoryBase, IInitializingFactory<SageNetworkStatus>
	{
		internal SageNetworkStatusFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public SageNetworkStatus Create()
		{
			this.AssertOpenContext();
			SageNetworkStatus obj = new SageNetworkStatus();
			obj.LoadDefaults();
			return obj;
		}
		public SageNetworkStatus Create(object initializingData)
		{
			this.AssertOpenContext();
			SageNetworkStatus obj = null;
			if (initializingData is SageNetworkStatusDHO)
			{
				obj = new SageNetworkStatus((SageNetworkStatusDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new SageNetworkStatus((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
	/// <summary>
	/// This factory builds SagePDSIDMap in the same pattern, and like the others it must be used
	/// while its owning context is open.
	/// </summary>
	public class SagePDSIDMapFactory : FactoryBase, IInitializingFactory<SagePDSIDMap>
	{
		internal SagePDSIDMapFactory(CompanyContext owningContext) : base(owningContext)
		{}
		public SagePDSIDMap Create()
		{
			this.AssertOpenContext();
			SagePDSIDMap obj = new SagePDSIDMap();
			obj.LoadDefaults();
			return obj;
		}
		public SagePDSIDMap Create(object initializingData)
		{
			this.AssertOpenContext();
			SagePDSIDMap obj = null;
			if (initializingData is SagePDSIDMapDHO)
			{
				obj = new SagePDSIDMap((SagePDSIDMapDHO)initializingData);
			}
			else if (initializingData is KeyInfoBase)
			{
				obj = new SagePDSIDMap((KeyInfoBase)initializingData);
			}
			else
			{
				throw new ArgumentException("Invalid value supplied for argument", "initializingData");
			}
			return obj;
		}
	}
}
