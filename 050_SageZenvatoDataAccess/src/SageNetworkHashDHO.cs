namespace Sage.Zenvato.DataAccess
{
	using System;
	
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.DataAccess;
	using Sage.DALRONO.RALNONO.Framework.DataTypes;
	using Sage.Zenvato.DataTypes.PropertyEnums;
	
	/// <summary>
	/// Data holder class for the SageNetworkHash table.
	/// <para>Deleting an object using this DHO only marks the
	/// object for delete when you call Save().</para>
	/// </summary>
	[Serializable]
	public class SageNetworkHashDHO : ZenvatoDHO
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the SageNetworkHashDHO class.
		/// </summary>
		public SageNetworkHashDHO() : base()
		{
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Overridden. Gets a made-to-order key based on the current contents of the DHO.
		/// This is an optimized method of key resolution.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
				// The key is built fresh on each call from DataType and ErpKey, so changing either
				// one changes the key.
				return new KeyInfo<ushort, string>(DataType, ErpKey);
			}
		}
		
		/// <summary>
		/// Gets or sets the DataType value.
		/// </summary>
		public ushort DataType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_dataType; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_dataType = value; }
		}
		
		/// <summary>
		/// Gets or sets the DataHash value.
		/// </summary>
		public string DataHash
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_dataHash; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_dataHash = value; }
		}
		
		/// <summary>
		/// Gets or sets the ErpKey value.
		/// </summary>
		public string ErpKey
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_erpKey; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_erpKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the ReferenceKey value.
		/// </summary>
		public Guid ReferenceKey
		{
			get
			{
				// An empty value is replaced with a new Guid on first read, so this getter has a
				// side effect. Two unsaved objects get different keys, and the value then stays
				// fixed unless it is set again.
				if (m_referenceKey == Guid.Empty) { m_referenceKey = Guid.NewGuid(); }	
				return m_referenceKey;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set { m_referenceKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the SyncStatusKey value.
		/// </summary>
		public Guid SyncStatusKey
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_syncStatusKey; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_syncStatusKey = value; }
		}
		
		/// <summary>
		/// Gets or sets the ReferenceDeleted value.
		/// </summary>
		public bool ReferenceDeleted
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_referenceDeleted; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_referenceDeleted = value; }
		}
		
		/// <summary>
		/// Gets or sets the ReferenceRevision value.
		/// </summary>
		public uint ReferenceRevision
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_referenceRevision; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_referenceRevision = value; }
		}
		#endregion
		
		#region Methods
	
		/// <summary>
		/// Overridden. Gets the group number of a given property name. Returns
		/// -1 if the property is unknown.
		/// </summary>
		/// <param name="propertyName">Name of the property to find group of.</param>
		/// <returns>Group property belongs to, otherwise -1.</returns>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "DataType":
				case "DataHash":
				case "ErpKey":
				case "ReferenceKey":
				case "SyncStatusKey":
				case "ReferenceDeleted":
				case "ReferenceRevision":
					// All seven properties are in group 0, so loading that one group loads them
					// all.
					return 0;
			}
			
			// A return of -1 makes IsPropertyLoaded fall back to the base check.
			return -1;
		}
		
		/// <summary>
		/// Overridden. Check for whether or not the given property has been loaded.
		/// </summary>
		/// <param name="propertyName">The property name to check.</param>
		/// <returns>True if the property has been loaded from the database, false otherwise.</returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int group = GetGroupNumber(propertyName);
			
			// Known properties are reported by whether their group has been loaded, not one
			// property at a time.
			if (group >= 0)
			{
				return base.HasGroupBeenLoaded(group);
			}
			
			return base.IsPropertyLoaded(propertyName);
		}
		
		/// <summary>
		/// Creates a copy of the object.
		/// </summary>
		/// <returns>A copy of the object.</returns>
		public override object Clone()
		{
			SageNetworkHashDHO clone;
			
			// This class adds no state that needs copying beyond what the base Clone handles.
			clone = (SageNetworkHashDHO)base.Clone();
			
			return clone;
		}
		#endregion
		
		#region Fields
		private ushort m_dataType;
		/// <summary>
		/// The string fields start out empty rather than null, so Key and DataHash are never null
		/// unless null is set explicitly.
		/// </summary>
		private string m_dataHash = String.Empty;
		private string m_erpKey = String.Empty;
		/// <summary>
		/// The default is Guid.Empty, which the ReferenceKey getter treats as "not yet assigned".
		/// </summary>
		private Guid m_referenceKey;
		private Guid m_syncStatusKey;
		private bool m_referenceDeleted;
		private uint m_referenceRevision;
		#endregion Fields
	}
}
