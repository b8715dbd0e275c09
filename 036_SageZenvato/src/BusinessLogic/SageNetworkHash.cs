namespace Sage.Zenvato.BusinessLogic
{
	using System;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataAccess;
	using Sage.Zenvato.DataTypes;

	#region Related types attributes (metadata to automate domain)
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SageNetworkHashDLO))]
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<UInt16, String>))]
	[RelatedFrameworkTypesAttribute(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SageNetworkHashFactory))]
	#endregion
	public class SageNetworkHash : Sage.Zenvato.BusinessLogic.ZenvatoBusinessObject, IKeyedData<Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<UInt16, String>>
	{
		/// <summary>
		/// These limits match the MaxLength of 64 given to DataHash and ErpKey by their
		/// ValidateStringLength attributes; keep the two in step.
		/// </summary>
		public const int LENGTH_DATA_HASH = 64;
		public const int LENGTH_ERP_KEY = 64;

		#region Constructors

		/// <summary>
		/// Creates an unloaded instance
		/// </summary>
		public SageNetworkHash()
			: base()
		{
			// Every constructor sets no table merge rule, so conflicts are settled only by the
			// per-property Merge below.
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Creates an unloaded instance
		/// </summary>
		public SageNetworkHash(KeyInfoBase key)
			: base(key)
		{
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Creates an unloaded internal instance
		/// </summary>
		public SageNetworkHash(ITracksChanges parent, string parentPropertyName)
			: base(parent, parentPropertyName)
		{
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Creates a loaded instance
		/// </summary>
		public SageNetworkHash(SageNetworkHashDHO dho)
		{
			// The holder is set before the merge rule so the instance is already loaded when the
			// rule is applied.
			SetDHO(dho);
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Creates a loaded internal instance
		/// </summary>
		public SageNetworkHash(ITracksChanges parent, string parentPropertyName, SageNetworkHashDHO dho)
			: base(parent, parentPropertyName)
		{
			SetDHO(dho);
			MergeRule = TableMergeRule.None;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Return the Data Holder Object.
		/// </summary>
		protected SageNetworkHashDHO MyDHO
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return (SageNetworkHashDHO) DHO; }
		}

		/// <summary>
		/// Return the entity key
		/// </summary>
		public KeyInfo<UInt16, String> Key
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return (KeyInfo<UInt16, String>) DHO.Key; }
		}

		/// <summary>
		/// Return the Data Layer Object.
		/// </summary>
		protected override Sage.DALRONO.RALNONO.Framework.DataAccess.EntityDLO DLO
		{
			 get { return SageNetworkHashDLO.Instance; }
		}

		/// <summary>
		/// Gets or sets the Data Type for the network data
		/// </summary>
		public UInt16 DataType
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.DataType; }
			 set
			 {
				 // The notifications are raised only when the value actually changes; setting the
				 // same value is a no-op for change tracking.
				 if (DataType != value)
				 {
					  PrePropertySet("DataType", DataType, value);
					  // The finally block makes sure PostPropertySet is paired with PrePropertySet
					  // even if the write to the holder throws.
					  try
					  {
							MyDHO.DataType = value;
					  }
					  finally
					  {
							PostPropertySet("DataType", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// Gets or sets the Hash used to detect a change
		/// </summary>
		[Sage.DALRONO.RALNONO.Framework.DataTypes.ValidateStringLength(MaxLength=64)]
		public String DataHash
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.DataHash; }
			 set
			 {
				 // Values are trimmed before the change test, so "abc " over a stored "abc" counts
				 // as no change and raises no property notifications.
				 if (value != null)
					  value = value.Trim();
				 // A null value skips the trim and is compared as it stands, so null and an empty
				 // string are treated as different values.
				 if (DataHash != value)
				 {
					  PrePropertySet("DataHash", DataHash, value);
					  try
					  {
							MyDHO.DataHash = value;
					  }
					  finally
					  {
							PostPropertySet("DataHash", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// ERP identifier
		/// </summary>
		[Sage.DALRONO.RALNONO.Framework.DataTypes.ValidateStringLength(MaxLength=64)]
		public String ErpKey
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.ErpKey; }
			 set
			 {
				 if (ErpKey != value)
				 {
					  PrePropertySet("ErpKey", ErpKey, value);
					  try
					  {
							MyDHO.ErpKey = value;
					  }
					  finally
					  {
							PostPropertySet("ErpKey", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// Reference to data in cloud services TenantBank
		/// </summary>
		public Guid ReferenceKey
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.ReferenceKey; }
			 set
			 {
				 if (ReferenceKey != value)
				 {
					  PrePropertySet("ReferenceKey", ReferenceKey, value);
					  try
					  {
							MyDHO.ReferenceKey = value;
					  }
					  finally
					  {
							PostPropertySet("ReferenceKey", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// Reference to the syncronization key in cloud services
		/// </summary>
		public Guid SyncStatusKey
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.SyncStatusKey; }
			 set
			 {
				 if (SyncStatusKey != value)
				 {
					  PrePropertySet("SyncStatusKey", SyncStatusKey, value);
					  try
					  {
							MyDHO.SyncStatusKey = value;
					  }
					  finally
					  {
							PostPropertySet("SyncStatusKey", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// Check if the referenced item has been deleted on the cloud
		/// </summary>
		public bool ReferenceDeleted
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.ReferenceDeleted; }
			 set
			 {
				 if (ReferenceDeleted != value)
				 {
					  PrePropertySet("ReferenceDeleted", ReferenceDeleted, value);
					  try
					  {
							MyDHO.ReferenceDeleted = value;
					  }
					  finally
					  {
							PostPropertySet("ReferenceDeleted", value);
					  }
				 }
			 }
		}

		/// <summary>
		/// Revision of the referenced object on the cloud.  If this does not match the cloud, conflict resolution should take place.
		/// </summary>
		public UInt32 ReferenceRevision
		{
			 [System.Diagnostics.DebuggerStepThrough]
			 get { return MyDHO.ReferenceRevision; }
			 set
			 {
				 if (ReferenceRevision != value)
				 {
					  PrePropertySet("ReferenceRevision", ReferenceRevision, value);
					  try
					  {
							MyDHO.ReferenceRevision = value;
					  }
					  finally
					  {
							PostPropertySet("ReferenceRevision", value);
					  }
				 }
			 }
		}
		#endregion

		#region Overridable Members

		/// <summary>
		/// Create a DataHolderObject
		/// </summary>
		/// <returns>A Data Holder object</returns>
		protected override EntityDHO CreateDHO()
		{
			return new SageNetworkHashDHO();
		}

		/// <summary>
		/// Reset this object to an initial state as if it was added (call base).
		/// </summary>
		protected override void ResetAsAddedInternal()
		{
			base.ResetAsAddedInternal();

			// Set the defaults
			MyDHO.DataType = 0;
			// ErpKey starts empty rather than null, so a reset record still forms a complete
			// (DataType, ErpKey) key.
			MyDHO.ErpKey = string.Empty;
		}

		/// <summary>
		/// Perform a merge.
		/// </summary>
		/// <param name="fromDisk">The loaded copy from disk</param>
		/// <param name="throwIfMergeRequired">If true, a MergePropertyException will be triggered if there are changes to the same property made locally</param>
		public override void Merge(object fromDisk, bool throwIfMergeRequired)
		{
			// Allow extenders to verify or supplement the merge
			base.Merge(fromDisk, throwIfMergeRequired);

			// Convert to test type for further checks
			SageNetworkHash newSageNetworkHash = fromDisk as SageNetworkHash;
			// A disk copy of any other type cannot be compared field by field, so it is rejected
			// with the property name "none" before any field is touched.
			if (newSageNetworkHash == null)
				 throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "none", this, null);

			// Set local variables (for speed)
			bool hasOriginal;
			object origValue;
			// Each property follows the same three steps: fetch the recorded original, fall back
			// to the current value when there is none, then compare against the disk copy. A new
			// persisted property needs its own block here in the same form, or disk changes to it
			// are silently ignored.
			hasOriginal = this.GetOriginalFieldValue("DataType", out origValue);
			if (!hasOriginal)
				 origValue = DataType;
			// A property counts as changed on both sides only when an original value was recorded
			// locally and differs from the copy on disk; with no original, the disk value is taken
			// over without complaint. For example, DataType loaded as 3 and edited locally to 5,
			// meeting a disk copy holding 4, raises a MergePropertyException, while an untouched
			// DataType of 3 is simply replaced by 4.
			if (!object.Equals(origValue, newSageNetworkHash.DataType))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "DataType", DataType, newSageNetworkHash.DataType);
				 else
					  DataType = newSageNetworkHash.DataType;
			}
			hasOriginal = this.GetOriginalFieldValue("DataHash", out origValue);
			if (!hasOriginal)
				 origValue = DataHash;
			if (!object.Equals(origValue, newSageNetworkHash.DataHash))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "DataHash", DataHash, newSageNetworkHash.DataHash);
				 else
					  DataHash = newSageNetworkHash.DataHash;
			}
			hasOriginal = this.GetOriginalFieldValue("ErpKey", out origValue);
			if (!hasOriginal)
				 origValue = ErpKey;
			if (!object.Equals(origValue, newSageNetworkHash.ErpKey))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "ErpKey", ErpKey, newSageNetworkHash.ErpKey);
				 else
					  ErpKey = newSageNetworkHash.ErpKey;
			}
			hasOriginal = this.GetOriginalFieldValue("ReferenceKey", out origValue);
			if (!hasOriginal)
				 origValue = ReferenceKey;
			if (!object.Equals(origValue, newSageNetworkHash.ReferenceKey))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "ReferenceKey", ReferenceKey, newSageNetworkHash.ReferenceKey);
				 else
					  ReferenceKey = newSageNetworkHash.ReferenceKey;
			}
			hasOriginal = this.GetOriginalFieldValue("SyncStatusKey", out origValue);
			if (!hasOriginal)
				 origValue = SyncStatusKey;
			if (!object.Equals(origValue, newSageNetworkHash.SyncStatusKey))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "SyncStatusKey", SyncStatusKey, newSageNetworkHash.SyncStatusKey);
				 else
					  SyncStatusKey = newSageNetworkHash.SyncStatusKey;
			}
			hasOriginal = this.GetOriginalFieldValue("ReferenceDeleted", out origValue);
			if (!hasOriginal)
				 origValue = ReferenceDeleted;
			if (!object.Equals(origValue, newSageNetworkHash.ReferenceDeleted))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "ReferenceDeleted", ReferenceDeleted, newSageNetworkHash.ReferenceDeleted);
				 else
					  ReferenceDeleted = newSageNetworkHash.ReferenceDeleted;
			}
			hasOriginal = this.GetOriginalFieldValue("ReferenceRevision", out origValue);
			if (!hasOriginal)
				 origValue = ReferenceRevision;
			if (!object.Equals(origValue, newSageNetworkHash.ReferenceRevision))
			{
				 if (hasOriginal)
					  throw new Sage.DALRONO.RALNONO.Framework.DataTypes.MergePropertyException("SageNetworkHash", "ReferenceRevision", ReferenceRevision, newSageNetworkHash.ReferenceRevision);
				 else
					  ReferenceRevision = newSageNetworkHash.ReferenceRevision;
			}
			// Extend the merge method
			this.PerformSpecialMerging(fromDisk, throwIfMergeRequired);
		}

		/// <summary>
		/// Create a new entity infered from the current one's key
		/// </summary>
		/// <returns>An entity whose key is the same and whose properties are empty.</returns>
		protected override Entity NewBasedOnCurrent()
		{
			return new SageNetworkHash(this.DHO.Key);
		}

		/// <summary>
		/// List of available keys
		/// </summary>
		/// <returns>
		/// List of keys
		/// </returns>
		public override System.Collections.Generic.List<KeyInfoBase> GetKeys()
		{
			System.Collections.Generic.List<KeyInfoBase> keyList = new System.Collections.Generic.List<KeyInfoBase>();
			// The native key is built from the current DataType and ErpKey values, so it always
			// comes first in the list, ahead of any keys from the base class.
			KeyInfo<UInt16, String> nativekey = new KeyInfo<UInt16, String>(DataType, ErpKey);
			keyList.Add(nativekey);

			System.Collections.Generic.List<KeyInfoBase> baseKeyList = base.GetKeys();
			// The base list may be null; only then is it left out.
			if (baseKeyList != null) { keyList.AddRange(baseKeyList); }

			return keyList;
		}
		#endregion

		#region Properties Getter
		public static System.Enum EnumFromPropertyName(string propertyName)
		{
			switch (propertyName)
			{
				 case "DataType": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.DataType);
				 case "DataHash": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.DataHash);
				 case "ErpKey": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.ErpKey);
				 case "ReferenceKey": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.ReferenceKey);
				 case "SyncStatusKey": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.SyncStatusKey);
				 case "ReferenceDeleted": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.ReferenceDeleted);
				 case "ReferenceRevision": return(Sage.Zenvato.DataTypes.PropertyEnums.SageNetworkHashProperty.ReferenceRevision);
				 // Any name outside the seven persisted properties is rejected instead of mapped
				 // to a default.
				 default: throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
			}
		}
		#endregion

		#region Static Members DoesEntityExist
		/// <summary>
		/// Deletes an instance from the database
		/// </summary>
		/// <param name="dataType">The data type part of the key</param>
		/// <param name="erpKey">The ERP identifier part of the key</param>
		public static void DeleteSageNetworkHash(UInt16 dataType, String erpKey)
		{
			// Deletes by key straight through the data layer without loading an instance first, so
			// the instance OnDeleted override is not run by this call.
			SageNetworkHashDLO.Instance.Delete(new KeyInfo<UInt16, String>(dataType, erpKey));
		}

		/// <summary>
		/// Loads this instance with the data from the database, using the
		/// supplied key values.
		/// </summary>
		public void Load(UInt16 dataType, String erpKey)
		{
			this.Load(new KeyInfo<UInt16, String>(dataType, erpKey));
		  // Post-load
			this.PostPropertySet("", null);
		}

		/// <summary>
		/// Checks the existance of an instance from the database
		/// </summary>
		/// <param name="dataType">The data type part of the key</param>
		/// <param name="erpKey">The ERP identifier part of the key</param>
		/// <returns>True if the item exists, false otherwise</returns>
		public static bool DoesSageNetworkHashExist(UInt16 dataType, String erpKey)
		{
			return DoesEntityExist(new KeyInfo<UInt16, String>(dataType, erpKey), SageNetworkHashDLO.Instance);
		}

		/// <summary>
		/// Check DB for existence of at least one instance from the database.
		/// </summary>
		/// <returns>True if at least one row exists, false otherwise.</returns>
		public static bool DoesAnyExist()
		{
			return DoesAnyExist(SageNetworkHashDLO.Instance);
		}
		/// <summary>
		/// Check DB for existence of at least one instance from the database.
		/// </summary>
		/// <param name="dbOperation">An existing db context to use for existance check.</param>
		/// <returns>True if at least one row exists, false otherwise.</returns>
		public static bool DoesAnyExist(Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation)
		{
			return DoesAnyExist(SageNetworkHashDLO.Instance, dbOperation);
		}

		private static bool DoesAnyExist(Sage.Zenvato.DataAccess.SageNetworkHashDLO dlo)
		{
			// Opens its own default operation context and disposes of it once the check returns;
			// use the overload taking a context to share an existing one.
			using (Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation = Sage.DALRONO.RALNONO.Framework.DataAccess.DbManager.Instance.GetOperationContext(true, "DEFAULT"))
			{
				return DoesAnyExist(dlo, dbOperation);
			}
		}

		private static bool DoesAnyExist(Sage.Zenvato.DataAccess.SageNetworkHashDLO dlo, Sage.DALRONO.RALNONO.Framework.DataAccess.DbOperationContext dbOperation)
		{
			return dlo.DoesAnyExist(dbOperation);
		}
		#endregion

		#region Static Members Legacy notifications.
		static private bool s_registeredForLegacyEvents = false;

		static private void OnLegacyNotificationEvent(object sender, Sage.Zenvato.BusinessLogic.Legacy.LegacyChangeNotificationEventArgs e)
		{
			 // Incoming notifications are re-raised with a Guid key built from the notification
			 // data, not with the (DataType, ErpKey) key of this type.
			 KeyInfo<Guid> lostGuidKeyInfo = new KeyInfo<Guid>(e.Data.GuidKey);
			 // Notification types other than insert, update and delete are ignored.
			 switch (e.Type)
			 {
				  case Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMInsert:
						OnStaticSavedEvent(typeof(SageNetworkHash), true, lostGuidKeyInfo, e.Data.Status);
						break;
				  case Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMUpdate:
						OnStaticSavedEvent(typeof(SageNetworkHash), false, lostGuidKeyInfo, e.Data.Status);
						break;
				  case Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMDelete:
						OnStaticDeletedEvent(typeof(SageNetworkHash), lostGuidKeyInfo, e.Data.Status);
						break;
			 }
		}
		#endregion

		#region Static Events On Id or Guid keys

		#region Instance Events On Id or Guid keys

		/// <summary>
		/// Raised after successfully saving (updating or inserting) this instance
		/// </summary>
		/// <param name="sequence">A batch sequence for all instance currently saved by a parent BatchPersist call</param>
		protected override void OnSaved(BatchSequence sequence)
		{
			base.OnSaved(sequence);
			// IsAdded is read after the base save handler has run; an instance still flagged as
			// added is reported as an insert, otherwise as an update.
			Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType ntype = Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMUpdate;
			if (this.IsAdded)
				 ntype = Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMInsert;
			// The notification carries SyncStatusKey as its Guid key; the base key is passed only
			// when it is itself a Guid key, otherwise null is sent.
			Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.TransmitAMNotification(typeof(SageNetworkHash),
				 ntype,
				 new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(SyncStatusKey),
				 base.KeyAsBaseType as Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>);
		}

		/// <summary>
		/// Raised after deleting (or trying to delete) this instance
		/// </summary>
		/// <param name="key">Deleted instance key</param>
		/// <param name="sequence">The group sequence for notification of deleted items</param>
		protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
		{
			base.OnDeleted(key, sequence);
			// A delete is announced with the same SyncStatusKey key, so listeners can match it to
			// earlier insert and update notices.
			Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.TransmitAMNotification(typeof(SageNetworkHash),
				 Sage.Zenvato.BusinessLogic.Legacy.AMNotificationType.AMDelete,
				 new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(SyncStatusKey),
				 base.KeyAsBaseType as Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>);
		}
		#endregion

		#endregion

		#region Table Events (SyncTracking, SyncStatus)
		/// <summary>
		/// Triggered when an instance of SageNetworkHash has been saved.
		/// </summary>
		static public event SavedEventHandler SageNetworkHashSaved
		{
			 add
			 {
				  AddStaticSavedEventHandler(value, typeof(SageNetworkHash));
				  // The handler for notifications from the dispatcher is registered once, shared
				  // by the saved and deleted events, when the first subscriber of either arrives.
				  if (!s_registeredForLegacyEvents)
				  {
						Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkHash));
						s_registeredForLegacyEvents = true;
				  }
			 }
			 remove
			 {
				  RemoveStaticSavedEventHandler(value, typeof(SageNetworkHash));
				  // The registration is dropped only when neither saved nor deleted subscribers
				  // remain, since both events rely on the one dispatcher handler.
				  if (!HasStaticSavedEventHandler(typeof(SageNetworkHash)) && !HasStaticDeletedEventHandler(typeof(SageNetworkHash)))
				  {
						Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkHash));
						s_registeredForLegacyEvents = false;
				  }
			 }
		}

		/// <summary>
		/// Triggered when an instance of SageNetworkHash has been deleted.
		/// </summary>
		static public event DeletedEventHandler SageNetworkHashDeleted
		{
			 add
			 {
				  AddStaticDeletedEventHandler(value, typeof(SageNetworkHash));
				  if (!s_registeredForLegacyEvents)
				  {
						Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkHash));
						s_registeredForLegacyEvents = true;
				  }
			 }
			 remove
			 {
				  RemoveStaticDeletedEventHandler(value, typeof(SageNetworkHash));
				  if (!HasStaticSavedEventHandler(typeof(SageNetworkHash)) && !HasStaticDeletedEventHandler(typeof(SageNetworkHash)))
				  {
						Sage.Zenvato.BusinessLogic.Legacy.EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkHash));
						s_registeredForLegacyEvents = false;
				  }
			 }
		}
		#endregion

		#region Static Delete Members
		public static void DeleteAll()
		{
			// An empty filter is passed to DeleteAll in the data layer.
			SageNetworkHashDLO.Instance.DeleteAll(string.Empty);
		}
		#endregion
	}
}
