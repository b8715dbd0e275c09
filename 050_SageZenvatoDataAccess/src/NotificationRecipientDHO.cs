using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	///  <p> 
	/// This object is the database transfer object for the NotificationRecipient business entity.  
	/// It provides a single object which you can use to get and set all properties related to the NotificationRecipient and have them
	/// persisted to the database.  
	///  </p>
	///  <p>
	/// NotificationRecipientDHO's will only read/retrieve data from the database in groups.  This means some properties 
	/// may not contain valid values until that group of data is loaded.  You can first find out if a group is loaded 
	/// before accessing the property, using the "IsPropertyLoaded()" method.
	///  </p>
	/// </summary>
	[Serializable]
	public class NotificationRecipientDHO : ZenvatoDHO 
	{
		public NotificationRecipientDHO(): base()
		{
		}

        /// <summary>
        /// Returns an unique key for the object based on its table's unique columns.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
				// The key is the Guid, so reading Key on a new DHO fixes its Guid through the Guid
				// getter.
				return new KeyInfo<Guid>(this.Guid);
           	}
        }

        // Fields
		private int m_recordNumber;
		private Guid m_guid;	
		private int m_rulesRecordNumber;	
		private Guid m_userGuidKey;	
		private Guid m_roleGuidKey;	
		private int m_lastUpdateCounter;
		
        // Properties
		public int RecordNumber
		{
			[DebuggerStepThrough]
			get
			{
				return m_recordNumber;
			}
			[DebuggerStepThrough]
			set
			{
				m_recordNumber = value;
			}
		}
		
		public Guid Guid
		{
            get 
            {
				// Guid.Empty is treated as unset: the first read creates a new Guid, so this
				// property never returns Guid.Empty.
				if (m_guid == Guid.Empty) m_guid = Guid.NewGuid();
                return m_guid;
            }
			[DebuggerStepThrough]
            set 
            {
				m_guid = value;
            }
		}
		
		public int RulesRecordNumber
		{
			[DebuggerStepThrough]
			get
			{
				return m_rulesRecordNumber;
			}
			[DebuggerStepThrough]
			set
			{
				m_rulesRecordNumber = value;
			}
		}
		
		public Guid UserGuidKey
		{
			[DebuggerStepThrough]
			get
			{
				return m_userGuidKey;
			}
			[DebuggerStepThrough]
			set
			{
				m_userGuidKey = value;
			}
		}
		
		public Guid RoleGuidKey
		{
			[DebuggerStepThrough]
			get
			{
				return m_roleGuidKey;
			}
			[DebuggerStepThrough]
			set
			{
				m_roleGuidKey = value;
			}
		}
		
		public int LastUpdateCounter
		{
			[DebuggerStepThrough]
			get
			{
				return m_lastUpdateCounter;
			}
			[DebuggerStepThrough]
			set
			{
				m_lastUpdateCounter = value;
			}
		}

		/// <summary>
		/// Every property sits in group 0; -1 means the name is unknown and falls through to the
		/// base class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			if(   propertyName == "RecordNumber"
				|| propertyName == "Guid"
				|| propertyName == "RulesRecordNumber"
				|| propertyName == "UserGuidKey"
				|| propertyName == "RoleGuidKey"
				|| propertyName == "LastUpdateCounter")
				return 0;
			return -1;
		}

		/// <summary>
		/// Known properties are loaded only when group 0 has been read; other names go to the base
		/// class.
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = GetGroupNumber(propertyName);
			if(groupNumber >= 0)
				return HasGroupBeenLoaded(groupNumber);
			return base.IsPropertyLoaded(propertyName);
		}

        public override Object Clone()
        {
			NotificationRecipientDHO theClone = (NotificationRecipientDHO)base.Clone();
            return theClone;
        }

	}
}
