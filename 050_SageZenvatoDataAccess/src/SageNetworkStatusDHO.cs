using System;
using Sage.Zenvato.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	///		Data handling object for the SageNetworkStatus.
	/// </summary>
	[Serializable]
	public class SageNetworkStatusDHO : ZenvatoDHO
	{
		/// <summary>
		/// Initializes a new instance of the Sage.Zenvato.DataAccess.SageNetworkStatusDHO class.
		/// </summary>
		public SageNetworkStatusDHO()
		{}
			
		/// <summary>
		/// Gets Val field Key.
		/// </summary>
		/// <value>
		/// Value for field Key computed from fields LocalKey.
		/// </value>
		public override KeyInfoBase Key
		{
			get
			{
				// Reading Key also reads LocalKey, so it can assign the generated Guid as a side
				// effect.
				return new KeyInfo<Guid>(LocalKey);
			}
		}

		#region Individual property fields and accessors.

		/// <summary>
		/// Both timestamps are nullable, so a missing value stays null rather than defaulting to
		/// DateTime.MinValue.
		/// </summary>
		private System.Nullable<DateTime> m_created;
		/// <summary>
		/// The path and hash start as empty strings, not null. Code reading a new instance can call
		/// string members on them without a null check.
		/// </summary>
		private string m_baseWorkingPath = String.Empty;
		private System.Nullable<DateTime> m_lastUpdated;
		private Guid m_localKey;
		private ushort m_localState;
		private ushort m_packageType;
		private Guid m_serverKey;
		private ushort m_serverState;
		private ushort m_syncType;
		private string m_zipFileHash = String.Empty;

		/// <summary>
		/// Gets or sets the value of the Val field Created.
		/// </summary>
		/// <value>
		/// Val field Created.
		/// </value>
		public System.Nullable<DateTime> Created
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_created;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_created = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field BaseWorkingPath.
		/// </summary>
		/// <value>
		/// Val field BaseWorkingPath.
		/// </value>
		public string BaseWorkingPath
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_baseWorkingPath;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_baseWorkingPath = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field LastUpdated.
		/// </summary>
		/// <value>
		/// Val field LastUpdated.
		/// </value>
		public System.Nullable<DateTime> LastUpdated
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_lastUpdated;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_lastUpdated = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field LocalKey.
		/// </summary>
		/// <value>
		/// Val field LocalKey.
		/// </value>
		public Guid LocalKey
		{
			// The key is generated lazily. The first read of an unset (empty) LocalKey assigns a
			// new Guid and keeps it, so later reads return the same value. Explicitly setting
			// Guid.Empty causes a new key to be generated on the next read.
			get
			{
				if (m_localKey == Guid.Empty)
				{
					m_localKey = Guid.NewGuid();
				}
				return m_localKey;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_localKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field LocalState.
		/// </summary>
		/// <value>
		/// Val field LocalState.
		/// </value>
		public ushort LocalState
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_localState;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_localState = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field PackageType.
		/// </summary>
		/// <value>
		/// Val field PackageType.
		/// </value>
		public ushort PackageType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_packageType;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_packageType = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field ServerKey.
		/// </summary>
		/// <value>
		/// Val field ServerKey.
		/// </value>
		public Guid ServerKey
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_serverKey;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_serverKey = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field ServerState.
		/// </summary>
		/// <value>
		/// Val field ServerState.
		/// </value>
		public ushort ServerState
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_serverState;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_serverState = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field SyncType.
		/// </summary>
		/// <value>
		/// Val field SyncType.
		/// </value>
		public ushort SyncType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_syncType;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_syncType = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the Val field ZipFileHash.
		/// </summary>
		/// <value>
		/// Val field ZipFileHash.
		/// </value>
		public string ZipFileHash
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return m_zipFileHash;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				m_zipFileHash = value;
			}
		}
		#endregion

		
		#region Public overrides

		/// <summary>
		/// Gets the number of the property group which holds the given property.
		/// </summary>
		/// <param name="propertyName">The name of the property to look up.</param>
		/// <returns>
		/// The group number, or -1 if the property is not one of this DHO's.
		/// </returns>
		public override int GetGroupNumber(string propertyName)
		{
			int groupNumber 
				;
			// All ten properties are in group 0. Names not listed here return -1 so that
			// IsPropertyLoaded defers to the base class.
			switch ( propertyName )
			{
				case "Created":
				case "BaseWorkingPath":
				case "LastUpdated":
				case "LocalKey":
				case "LocalState":
				case "PackageType":
				case "ServerKey":
				case "ServerState":
				case "SyncType":
				case "ZipFileHash":
					groupNumber = 0;
					break;
				default:
					groupNumber = -1;
					break;
			}
			return groupNumber;
		}


		/// <summary>
		/// Checks whether the property given is already loaded.
		/// </summary>
		/// <param name="propertyName">The name of the property to check.</param>
		/// <returns>
		/// True if the property has been loaded, false if not.
		/// </returns>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			// A group number of -1 means the property is not one of this DHO's, so the base class
			// decides.
			if ( groupNumber >= 0 )
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			return base.IsPropertyLoaded(propertyName);
		}


		/// <summary>
		/// Returns an independent copy of this instance that can be modified
		/// without affecting this instance.
		/// </summary>
		/// <returns>
		/// Returns a new instance which has the same internal values as the
		/// original.
		/// 
		/// NOTE: Changes to this object do not affect the clone and vice versa.
		/// </returns>
		public override object Clone()
		{
			// The copy is made entirely by the base class. No fields are copied here.
			return (SageNetworkStatusDHO)base.Clone();
		}
		#endregion
	}
}
