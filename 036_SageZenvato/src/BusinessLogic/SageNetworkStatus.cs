namespace Sage.Zenvato.BusinessLogic
{
	#region Namespaces.

	using System;
	using Sage.Zenvato.DataTypes.PropertyEnums;
	using Sage.Zenvato.DataAccess;
	using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.BusinessLogic.Legacy;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using System.Collections.Generic;
	#endregion
	/// <summary>
	/// The business object behavior layer (BLO) for the SageNetworkStatus
	/// This class encapsulates the business behavior for the SageNetworkStatus
	/// </summary>
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.DLOClass, typeof(SageNetworkStatusDLO))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.KeyClass, typeof(KeyInfo<Guid>))]
	[RelatedFrameworkTypes(RelatedFrameworkTypesAttribute.Category.FactoryClass, typeof(SageNetworkStatusFactory))]
	public partial class SageNetworkStatus : ZenvatoBusinessObject, IKeyedData<KeyInfo<Guid>>
	{
		#region Constants.

		/// <summary>
		/// Maximum length of the BaseWorkingPath property.
		/// </summary>
		public const int LENGTH_BASE_WORKING_PATH = 256;

		/// <summary>
		/// Maximum length of the ZipFileHash property.
		/// </summary>
		public const int LENGTH_ZIP_FILE_HASH = 64;

		#endregion

		#region Constructors.

		/// <summary>
		/// Constructs a blank business object that has not been persisted into the database system
		/// </summary>
		public SageNetworkStatus()
			: base()
		{
			// Each constructor sets the merge rule to None; keep it in every new constructor too.
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Constructs a blank business object that has not been persisted into the database system
		/// </summary>
		/// <param name="key">Primary key.</param>
		public SageNetworkStatus(KeyInfoBase key)
			: base(key)
		{
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Constructs a blank business object that has not been persisted into the database system
		/// Also sets the hierarchical parent for this object
		/// </summary>
		public SageNetworkStatus(ITracksChanges parent, string parentPropertyName)
			: base(parent, parentPropertyName)
		{
			MergeRule = TableMergeRule.None;
		}

		/// <summary>
		/// Load constructor that uses the provided DHO
		/// </summary>
		/// <param name="dho">The DHO object to use</param>
		public SageNetworkStatus(SageNetworkStatusDHO dho)
		{
			// The DHO has to be in place before anything else, since every property reads and
			// writes through MyDHO.
			SetDHO(dho);
			MergeRule = TableMergeRule.None;
		}


		/// <summary>
		/// Load constructor that uses the provided DHO
		/// Also sets the hierarchical parent for this object
		/// </summary>
		/// <param name="dho">The DHO object to use</param>
		public SageNetworkStatus(ITracksChanges parent, string parentPropertyName, SageNetworkStatusDHO dho)
			: base(parent, parentPropertyName)
		{
			SetDHO(dho);
			MergeRule = TableMergeRule.None;
		}

		#endregion

		#region Propreties.
		/// <summary>
		/// Gets the data handling object.
		/// </summary>
		protected SageNetworkStatusDHO MyDHO { [System.Diagnostics.DebuggerStepThrough] get { return (SageNetworkStatusDHO)DHO; } }

		/// <summary>
		/// If there are multiple keys this will return a key of type KeyInfo with the generic type
		/// set to an internal class called CompoundKey. This class will have properties corresponding
		/// to each key field in the table.
		/// </summary>
		public KeyInfo<Guid> Key { [System.Diagnostics.DebuggerStepThrough] get { return (KeyInfo<Guid>)MyDHO.Key; } }

		/// <summary>
		/// Gets the DLO for this Business Logic Object
		/// </summary>
		protected override EntityDLO DLO
		{
			get { return SageNetworkStatusDLO.Instance; }
		}

		/// <summary>
		/// Date/Time when the row was created.
		/// </summary>
		public DateTime? Created { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.Created;
			}

			set {
				// The Pre/Post events fire only on a real change, and PostPropertySet sits in
				// finally so it runs even if the DHO assignment throws.
				if (Created != value)
				{
					PrePropertySet("Created", Created, value);
					try
					{
						MyDHO.Created = value;
					}
					finally
					{
						PostPropertySet("Created", value);
					}
				}
			} 
		}

		/// <summary>
		/// Working folder for this package.
		/// </summary>
		[ValidateStringLength(MaxLength = 256)]
		public string BaseWorkingPath { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.BaseWorkingPath;
			}

			set {
				// The value is trimmed before the change check, so setting " x " where "x" is
				// stored counts as no change and raises no events; null stays null.
				if (value != null) { value = value.Trim(); }
				if (BaseWorkingPath != value)
				{
					PrePropertySet("BaseWorkingPath", BaseWorkingPath, value);
					try
					{
						MyDHO.BaseWorkingPath = value;
					}
					finally
					{
						PostPropertySet("BaseWorkingPath", value);
					}
				}
			} 
		}

		/// <summary>
		/// Date/Time when the row was last updated. (read-only) Set automatically when the record is created and updated.
		/// </summary>
		public DateTime? LastUpdated { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.LastUpdated;
			}

			set {
				if (LastUpdated != value)
				{
					PrePropertySet("LastUpdated", LastUpdated, value);
					try
					{
						MyDHO.LastUpdated = value;
					}
					finally
					{
						PostPropertySet("LastUpdated", value);
					}
				}
			} 
		}

		/// <summary>
		/// Id of a particular object which was synchronized.
		/// </summary>
		public Guid LocalKey { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.LocalKey;
			}

			set {
				if (LocalKey != value)
				{
					PrePropertySet("LocalKey", LocalKey, value);
					try
					{
						MyDHO.LocalKey = value;
					}
					finally
					{
						PostPropertySet("LocalKey", value);
					}
				}
			} 
		}

		/// <summary>
		/// State of the object on local host.
		/// </summary>
		public ushort LocalState { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.LocalState;
			}

			set {
				if (LocalState != value)
				{
					PrePropertySet("LocalState", LocalState, value);
					try
					{
						MyDHO.LocalState = value;
					}
					finally
					{
						PostPropertySet("LocalState", value);
					}
				}
			} 
		}

		/// <summary>
		/// Type of the local storage containter of packages.
		/// </summary>
		public ushort PackageType { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.PackageType;
			}

			set {
				if (PackageType != value)
				{
					PrePropertySet("PackageType", PackageType, value);
					try
					{
						MyDHO.PackageType = value;
					}
					finally
					{
						PostPropertySet("PackageType", value);
					}
				}
			} 
		}

		/// <summary>
		/// Id of a particular object which was synchronized.
		/// </summary>
		public Guid ServerKey { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.ServerKey;
			}

			set {
				if (ServerKey != value)
				{
					PrePropertySet("ServerKey", ServerKey, value);
					try
					{
						MyDHO.ServerKey = value;
					}
					finally
					{
						PostPropertySet("ServerKey", value);
					}
				}
			} 
		}

		/// <summary>
		/// State of the object on remote host.
		/// </summary>
		public ushort ServerState { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.ServerState;
			}

			set {
				if (ServerState != value)
				{
					PrePropertySet("ServerState", ServerState, value);
					try
					{
						MyDHO.ServerState = value;
					}
					finally
					{
						PostPropertySet("ServerState", value);
					}
				}
			} 
		}

		/// <summary>
		/// Type of synchronization made.
		/// </summary>
		public ushort SyncType { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.SyncType;
			}

			set {
				if (SyncType != value)
				{
					PrePropertySet("SyncType", SyncType, value);
					try
					{
						MyDHO.SyncType = value;
					}
					finally
					{
						PostPropertySet("SyncType", value);
					}
				}
			} 
		}

		/// <summary>
		/// Verification hash of the contained data.
		/// </summary>
		[ValidateStringLength(MaxLength = 64)]
		public string ZipFileHash { 
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return MyDHO.ZipFileHash;
			}

			set {
				// Trimmed as BaseWorkingPath is, so hashes that differ only by surrounding
				// whitespace count as equal.
				if (value != null) { value = value.Trim(); }
				if (ZipFileHash != value)
				{
					PrePropertySet("ZipFileHash", ZipFileHash, value);
					try
					{
						MyDHO.ZipFileHash = value;
					}
					finally
					{
						PostPropertySet("ZipFileHash", value);
					}
				}
			} 
		}

		#endregion

		#region Methods.

		/// <summary>
		/// Create a new DHO
		/// </summary>
		/// <returns></returns>
		protected override EntityDHO CreateDHO()
		{
			return new SageNetworkStatusDHO();
		}

		/// <summary>
		/// Reset the BLO to an unpersist added state
		/// </summary>
		protected override void ResetAsAddedInternal()
		{
			base.ResetAsAddedInternal();
			// After a reset to added, LocalKey is written straight to the DHO as Guid.Empty, which
			// skips change tracking; new Guid() is the all-zero Guid.
			MyDHO.LocalKey = new System.Guid();
		}

		/// <summary>
		/// Attempt to merge the fromDisk business object into this object
		/// </summary>
		/// <param name="fromDisk">The BLO before the update or delete was attempted</param>
		/// <param name="throwIfMergeRequired">
		/// If true this method should throw a merge required exception after performing the merge.
		/// If false then this merge call should succeed and not throw any merge required exception.
		/// </param>
		public override void Merge(object fromDisk, bool throwIfMergeRequired)
		{
			// The base merge runs first; after it, each field below follows one rule: a field this
			// object has not changed takes the disk value, and a field changed both here and on
			// disk throws MergePropertyException.
			base.Merge(fromDisk, throwIfMergeRequired);

			// Anything other than a SageNetworkStatus cannot be merged field by field, so a null
			// or foreign fromDisk throws with the property name "none".
			SageNetworkStatus goodOne = fromDisk as SageNetworkStatus;
			if (goodOne == null)
			{
				throw new MergePropertyException("SageNetworkStatus", "none", this, null);
			}
			bool hasChanged;
			object originalValue;

			// GetOriginalFieldValue reports whether the field was changed locally; if not, the
			// current value stands in as the original so the comparison with the disk value still
			// works.
			hasChanged = GetOriginalFieldValue("Created", out originalValue);
			if (!hasChanged) { originalValue = Created; }
			// The comparison uses object.Equals on boxed values, so two nulls count as equal and a
			// DateTime? with a value differs from null.
			if (!object.Equals(originalValue, goodOne.Created))
			{
				// A field changed locally whose original no longer matches the disk means both
				// sides edited it, and that is treated as a conflict.
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "Created", Created, goodOne.Created);
				}
				// Assigning through the property, not the DHO, sends the merged value through
				// PrePropertySet/PostPropertySet so change tracking sees it.
				Created = goodOne.Created;
			}

			hasChanged = GetOriginalFieldValue("BaseWorkingPath", out originalValue);
			if (!hasChanged) { originalValue = BaseWorkingPath; }
			if (!object.Equals(originalValue, goodOne.BaseWorkingPath))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "BaseWorkingPath", BaseWorkingPath, goodOne.BaseWorkingPath);
				}
				BaseWorkingPath = goodOne.BaseWorkingPath;
			}

			hasChanged = GetOriginalFieldValue("LastUpdated", out originalValue);
			if (!hasChanged) { originalValue = LastUpdated; }
			if (!object.Equals(originalValue, goodOne.LastUpdated))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "LastUpdated", LastUpdated, goodOne.LastUpdated);
				}
				LastUpdated = goodOne.LastUpdated;
			}

			hasChanged = GetOriginalFieldValue("LocalKey", out originalValue);
			if (!hasChanged) { originalValue = LocalKey; }
			if (!object.Equals(originalValue, goodOne.LocalKey))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "LocalKey", LocalKey, goodOne.LocalKey);
				}
				LocalKey = goodOne.LocalKey;
			}

			hasChanged = GetOriginalFieldValue("LocalState", out originalValue);
			if (!hasChanged) { originalValue = LocalState; }
			if (!object.Equals(originalValue, goodOne.LocalState))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "LocalState", LocalState, goodOne.LocalState);
				}
				LocalState = goodOne.LocalState;
			}

			hasChanged = GetOriginalFieldValue("PackageType", out originalValue);
			if (!hasChanged) { originalValue = PackageType; }
			if (!object.Equals(originalValue, goodOne.PackageType))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "PackageType", PackageType, goodOne.PackageType);
				}
				PackageType = goodOne.PackageType;
			}

			hasChanged = GetOriginalFieldValue("ServerKey", out originalValue);
			if (!hasChanged) { originalValue = ServerKey; }
			if (!object.Equals(originalValue, goodOne.ServerKey))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "ServerKey", ServerKey, goodOne.ServerKey);
				}
				ServerKey = goodOne.ServerKey;
			}

			hasChanged = GetOriginalFieldValue("ServerState", out originalValue);
			if (!hasChanged) { originalValue = ServerState; }
			if (!object.Equals(originalValue, goodOne.ServerState))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "ServerState", ServerState, goodOne.ServerState);
				}
				ServerState = goodOne.ServerState;
			}

			hasChanged = GetOriginalFieldValue("SyncType", out originalValue);
			if (!hasChanged) { originalValue = SyncType; }
			if (!object.Equals(originalValue, goodOne.SyncType))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "SyncType", SyncType, goodOne.SyncType);
				}
				SyncType = goodOne.SyncType;
			}

			hasChanged = GetOriginalFieldValue("ZipFileHash", out originalValue);
			if (!hasChanged) { originalValue = ZipFileHash; }
			if (!object.Equals(originalValue, goodOne.ZipFileHash))
			{
				if (hasChanged)
				{
					throw new MergePropertyException("SageNetworkStatus", "ZipFileHash", ZipFileHash, goodOne.ZipFileHash);
				}
				ZipFileHash = goodOne.ZipFileHash;
			}

			//
			//	Call the partial method just incase we need to do additional merge processing.
			//	This call should happen last.
			//
			PerformSpecialMerging(fromDisk, throwIfMergeRequired);
		}

		/// <summary>
		/// Implement the New Based On Current Record method.
		/// </summary>
		/// <returns></returns>
		protected override Entity NewBasedOnCurrent()
		{
			// The new object shares this record's key but is otherwise blank, since only DHO.Key
			// is passed on.
			return new SageNetworkStatus(DHO.Key);
		}

		/// <summary>
		/// Returns an array of keys which includes the class's primary key plus all foreign keys.
		/// </summary>
		/// <returns>Array of keys</returns>
		public override List<KeyInfoBase> GetKeys()
		{
			List<KeyInfoBase> keys = new List<KeyInfoBase>();
			// The primary key built from LocalKey always comes first, followed by whatever keys
			// the base class returns, if any.
			keys.Add(new KeyInfo<Guid>(LocalKey));
			List<KeyInfoBase> _keys = base.GetKeys();
			if (_keys != null)  { keys.AddRange(_keys); }
			return keys;
		}
		/// <summary>
		/// Get's the SageNetworkStatus property enum from the property name
		/// </summary>
		/// <returns>SageNetworkStatus property enum</returns>
		public static Enum EnumFromPropertyName(string propertyName)
		{
			switch (propertyName)
			{
				case "Created":
					return SageNetworkStatusProperty.Created;
		
				case "BaseWorkingPath":
					return SageNetworkStatusProperty.BaseWorkingPath;
		
				case "LastUpdated":
					return SageNetworkStatusProperty.LastUpdated;
		
				case "LocalKey":
					return SageNetworkStatusProperty.LocalKey;
		
				case "LocalState":
					return SageNetworkStatusProperty.LocalState;
		
				case "PackageType":
					return SageNetworkStatusProperty.PackageType;
		
				case "ServerKey":
					return SageNetworkStatusProperty.ServerKey;
		
				case "ServerState":
					return SageNetworkStatusProperty.ServerState;
		
				case "SyncType":
					return SageNetworkStatusProperty.SyncType;
		
				case "ZipFileHash":
					return SageNetworkStatusProperty.ZipFileHash;
		
				default: 
					// Unknown names, including null, throw rather than returning a default enum
					// value.
					throw new ArgumentOutOfRangeException("Property " + propertyName + " is unknown.");
			}
		}
		/// <summary>
		/// Delete the SageNetworkStatus that matches the key
		/// </summary>
		public static void DeleteSageNetworkStatus(System.Guid localKey)
		{
			KeyInfoBase key = new KeyInfo<Guid>(localKey);
			SageNetworkStatusDLO.Instance.Delete(key);
		}
		/// <summary>
		/// Loads the Instance of a SageNetworkStatus
		/// </summary>
		public void Load(System.Guid localKey)
		{
			KeyInfoBase key = new KeyInfo<Guid>(localKey);
			Load(key);
			// The empty property name with a null value notifies listeners once after a whole load
			// instead of once per field.
			PostPropertySet(string.Empty, null);
		}
		
		/// <summary>
		/// Check to see if the SageNetworkStatus exists in the database
		/// </summary>
		public static bool DoesSageNetworkStatusExist(System.Guid localKey)
		{
			KeyInfoBase key = new KeyInfo<Guid>(localKey);
			return DoesEntityExist(key, SageNetworkStatusDLO.Instance);
		}
		
		/// <summary>
		/// This method check to see if ANY SageNetworkStatus exists in the critical data tables the business object is bound to.
		/// </summary>
		public static bool DoesAnyExist()
		{
			return DoesAnyExist(SageNetworkStatusDLO.Instance);
		}
		
		/// <summary>
		/// This method check to see if ANY SageNetworkStatus exists in the critical data tables the business object is bound to.
		/// </summary>
		public static bool DoesAnyExist(DbOperationContext dbOperation)
		{
			return DoesAnyExist(SageNetworkStatusDLO.Instance, dbOperation);
		}
		
		private static bool DoesAnyExist(SageNetworkStatusDLO dlo)
		{
			// A default operation context is opened just for this check and disposed when it
			// finishes; the overload that takes a DbOperationContext lets a caller reuse one it
			// already has.
			using (DbOperationContext operation = DbManager.Instance.GetOperationContext(true, "DEFAULT"))
			{
				return DoesAnyExist(dlo, operation);
			}
		}
		
		private static bool DoesAnyExist(SageNetworkStatusDLO dlo, DbOperationContext dbOperation)
		{
			return dlo.DoesAnyExist(dbOperation);
		}
		#endregion

		#region Event Handlers.
		private static bool s_registeredForLegacyEvents = false;

		/// <summary>
		/// Event raised whenever a Legacy SageNetworkStatus is Saved.
		/// </summary>
		public static event SavedEventHandler SageNetworkStatusSaved
		{
			add
			{
				AddStaticSavedEventHandler(value, typeof(SageNetworkStatus));
				// The notification handler is registered once and shared by the Saved and Deleted
				// events; this static flag stops a second add from registering it twice.
				if (!s_registeredForLegacyEvents)
				{
					EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkStatus));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticSavedEventHandler(value, typeof(SageNetworkStatus));
				// The handler is removed only when neither a Saved nor a Deleted subscriber is
				// left, because both events rely on the same registration.
				if (!HasStaticSavedEventHandler(typeof(SageNetworkStatus)) &&  
					!HasStaticDeletedEventHandler(typeof(SageNetworkStatus)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkStatus));
					s_registeredForLegacyEvents = false;
				}
			}
		}

		/// <summary>
		/// Event raised whenever a Legacy SageNetworkStatus is Deleted.
		/// </summary>
		public static event DeletedEventHandler SageNetworkStatusDeleted
		{
			add
			{
				AddStaticDeletedEventHandler(value, typeof(SageNetworkStatus));
				if (!s_registeredForLegacyEvents)
				{
					EventDispatcher.Instance.AddNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkStatus));
					s_registeredForLegacyEvents = true;
				}
			}
			remove
			{
				RemoveStaticDeletedEventHandler(value, typeof(SageNetworkStatus));
				if (!HasStaticSavedEventHandler(typeof(SageNetworkStatus)) &&  
					!HasStaticDeletedEventHandler(typeof(SageNetworkStatus)))
				{
					EventDispatcher.Instance.RemoveNotificationHandler(OnLegacyNotificationEvent, typeof(SageNetworkStatus));
					s_registeredForLegacyEvents = false;
				}
			}
		}

		/// <summary>
		/// Handler for Legacy Change Notifications for SageNetworkStatus
		/// </summary>
		private static void OnLegacyNotificationEvent(object sender, LegacyChangeNotificationEventArgs e)
		{
			// Every legacy notification is mapped onto a Guid key built from GuidKey; notification
			// types other than insert, update and delete are ignored.
			KeyInfo<Guid> key = new KeyInfo<Guid>(e.Data.GuidKey);
			switch (e.Type)
			{
				case AMNotificationType.AMInsert:
					// The true argument marks an insert and the false below marks an update, for
					// the same saved event.
					OnStaticSavedEvent(typeof(SageNetworkStatus), true, key, e.Data.Status);
					break;
				case AMNotificationType.AMUpdate:
					OnStaticSavedEvent(typeof(SageNetworkStatus), false, key, e.Data.Status);
					break;
				case AMNotificationType.AMDelete:
					OnStaticDeletedEvent(typeof(SageNetworkStatus), key, e.Data.Status);
					break;
			}
		}

		/// <summary>
		/// Event called after Save has been performed. Permitted to modify 'this'.
		/// </summary>
		/// <param name="sequence">Current sequence.</param>
		protected override void OnSaved(BatchSequence sequence)
		{
			base.OnSaved(sequence);
			AMNotificationType type = AMNotificationType.AMUpdate;
			if(IsAdded) type = AMNotificationType.AMInsert;
			// Insert versus update depends on IsAdded as it stands after base.OnSaved, so moving
			// this check before or after that call may change which type is sent.
			EventDispatcher.Instance.TransmitAMNotification(typeof(SageNetworkStatus), type, new KeyInfo<Guid>(LocalKey), KeyAsBaseType as KeyInfo<Guid>);
		}

		/// <summary>
		/// Event called after object has been deleted. Permitted to modify 'this'.
		/// </summary>
		/// <param name="key">Key of object being deleted.</param>
		/// <param name="sequence">Current sequence.</param>
		protected override void OnDeleted(KeyInfoBase key, BatchSequence sequence)
		{
			base.OnDeleted(key, sequence);
			// The notification carries LocalKey read from this object, not the key parameter, so
			// it names the row this instance holds.
			EventDispatcher.Instance.TransmitAMNotification(typeof(SageNetworkStatus), AMNotificationType.AMDelete, new KeyInfo<Guid>(LocalKey), KeyAsBaseType as KeyInfo<Guid>);
		}
		#endregion

		#region Special Business Logic

		/// <summary>
		/// Override save to update the LastUpdated time.
		/// </summary>
		public override void Save()
		{
			// LastUpdated is stamped in UTC before base.Save() so the stored row carries this
			// save's time; Created is then copied from that same value, so a new row gets
			// identical Created and LastUpdated.
			LastUpdated = DateTime.UtcNow;

			// Created is only filled when still null, so later saves never move the creation time;
			// a Created value set earlier by the caller is kept.
			if (Created == null)
			{
				Created = LastUpdated;
			}

			base.Save();
		}

		/// <summary>
		/// Deletes all SageNetworkStatus records.
		/// </summary>
		public static void DeleteAll()
		{
			// An empty filter string is passed through, so what gets removed is decided by the
			// DLO's DeleteAll handling of that filter.
			SageNetworkStatusDLO.Instance.DeleteAll(string.Empty);
		}


		#endregion
	}
}
