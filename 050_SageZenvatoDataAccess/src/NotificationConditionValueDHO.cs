using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is the Data Hiding Object (DHO) for the NotificationCondValue table.
	/// </summary>
	[Serializable]
	public class NotificationConditionValueDHO : ZenvatoDHO
	{
		private int m_recordNumber;
		/// <summary>
		/// Empty means no GUID has been given yet; the Guid getter replaces it on first read.
		/// </summary>
		private Guid m_guid = Guid.Empty;
		private int m_rulesRecordNumber;
		private int m_valueType;
		private Guid m_valueGuidKey;
		private int m_lastUpdateCounter;

		/// <summary>
		/// Constructor for NotificationConditionValueDHO object.
		/// </summary>
		public NotificationConditionValueDHO() 
		{
		}
        
		/// <summary>
		/// The key of the NotificationConditionValueDHO. It is unique for each row.
		/// </summary>
		public override KeyInfoBase Key
		{
			get
			{
                // The key is the GUID, not RecordNumber, so reading Key on a new object also
                // assigns its GUID.
                return new KeyInfo<Guid>(Guid);
            }
		}

		/// <summary>
		/// The record Number of the row in NotificationCondValue table.
		/// </summary>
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
        
		/// <summary>
		/// The GUID of the NotificationCondValue object.
		/// </summary>
		public Guid Guid
		{
			get 
			{
				// A new GUID is made on first read and kept, so repeated reads of a new object
				// return the same value.
				if (m_guid == Guid.Empty)
				{
					// Setting Guid.Empty explicitly does not stick; the next read replaces it with
					// a new GUID.
					m_guid = Guid.NewGuid();
				}
				return m_guid;				
			}
			[DebuggerStepThrough]
			set
			{
				m_guid = value;
			}
		}
        
		/// <summary>
		/// The record number of the NotificationCondValue object stored in the Notification table.
		/// </summary>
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

		public int ValueType
		{
			[DebuggerStepThrough]
			get 
			{
				return m_valueType;
			}
			[DebuggerStepThrough]
			set
			{
				m_valueType = value;
			}
		}
        
		public Guid ValueGuidKey
		{
			[DebuggerStepThrough]
			get 
			{
				return m_valueGuidKey;
			}
			[DebuggerStepThrough]
			set
			{
				m_valueGuidKey = value;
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
        /// See base class for description.
        /// </summary>
        /// <param name="propertyName">The property to examine.</param>
        /// <returns>ZERO if it is in the NotificationConditionValueDLO.MINIVALUES
        /// NOTES: this function is case sensitive</returns>
        public override int GetGroupNumber(string propertyName)
	    {
		    switch (propertyName) 
		    {
			    case "RecordNumber":
                case "Guid":
			    case "RulesRecordNumber":
			    case "ValueType":
			    case "ValueGuidKey":
			    case "LastUpdateCounter":
				    // All six properties belong to the one group; any other name returns -1, and
				    // matching is case sensitive.
				    return NotificationConditionValueDLO.MINIVALUES;
            }

		    return -1;
	    }

        /// <summary>
        /// This is an over-ride to determine if the properties in the given group have been loaded.
        /// For example sometimes the group number might not have been previously loaded but the individual
        /// properties have been loaded.
        /// </summary>
        /// <param name="propertyName">The property to check if it has been loaded NOTES: this funcion is case sensitive</param>
        /// <returns>True if the property, or all the properties in the group have been loaded.</returns>
        public override bool IsPropertyLoaded(string propertyName)
        {
            int group = GetGroupNumber(propertyName);
            // A property in a known group counts as loaded when its whole group has been
            // fetched; otherwise the base check decides.
            if (group >= 0 && base.HasGroupBeenLoaded(group))
            {
                return true;
            }

            return base.IsPropertyLoaded(propertyName);
        }

        /// <summary>
        /// If you create a new child class then you need to override this so that it returns a new
        ///	instance of a clone of the object. 
        /// </summary>
        /// <returns>A new DHO that inherits from NotificationConditionValueDHO.</returns>
        public override object Clone()
        {
		    // No extra fields need copying here beyond what the base clone does.
		    NotificationConditionValueDHO dho = (NotificationConditionValueDHO) base.Clone();
            return dho;
        }
	}
}
