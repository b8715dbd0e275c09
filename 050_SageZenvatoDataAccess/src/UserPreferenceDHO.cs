/*
 * Holds one user preference record in memory: a category, user and preference key that together
 * form the record's key, plus a Guid, an integer value, a string value, a variant type code and a
 * stored size. The Key property packs the three ID strings into one key object. GetGroupNumber
 * puts every mapped property, Revision included, in load group 0, so IsPropertyLoaded answers for
 * all of them by asking whether group 0 has been loaded. UserPreferenceDLO fills these properties
 * from the database and writes them back.
 */
using System;
namespace Sage.Zenvato.DataAccess
{
	[Serializable()]
	public class UserPreferenceDHO : Sage.Zenvato.DataAccess.ZenvatoDHO
	{
		/// <summary>
		/// Starts as Guid.Empty; the Guid getter swaps that value for a freshly generated one on
		/// first read.
		/// </summary>
		private System.Guid m_guid;
		private int m_integerPreferenceKeyValue;
		private uint m_size;
		private uint m_varType;
		/// <summary>
		/// The string fields start as empty strings, not null, so a new object's Key holds three
		/// empty strings.
		/// </summary>
		private string m_categoryID = string.Empty;
		private string m_stringPreferenceKeyValue = string.Empty;
		private string m_userID = string.Empty;
		private string m_preferenceKeyID = string.Empty;
		public UserPreferenceDHO()
		{
		}

		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
		{
			get
			{
				// A new key object is built on every read, in the order CategoryID, UserID,
				// PreferenceKeyID; UserPreferenceDLO reads and looks up keys in that same order.
				return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<string, string, string>(this.CategoryID, this.UserID, this.PreferenceKeyID);
			}
		}

		
		public string CategoryID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_categoryID;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_categoryID = value;
			}
		}
		/// <summary>
        /// Unique identifier.
		/// </summary>
		public System.Guid Guid
		{
			get
			{
				// Reading Guid has a side effect: on a new object, or after Guid.Empty is
				// assigned, the getter creates and stores a new value, and later reads return that
				// same value until it is set again.
				if (this.m_guid == System.Guid.Empty)
				{
					this.m_guid = System.Guid.NewGuid();
				}
				return this.m_guid;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_guid = value;
			}
		}




		public int IntegerPreferenceKeyValue
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_integerPreferenceKeyValue;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_integerPreferenceKeyValue = value;
			}
		}


		/// <summary>
        /// Size of this record as stored in the database.
        /// Not maintained by the DHO itself -- used for reference only.
		/// </summary>
		public uint Size
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_size;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_size = value;
			}
		}
		public string StringPreferenceKeyValue
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_stringPreferenceKeyValue;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_stringPreferenceKeyValue = value;
			}
		}

		
		public string UserID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_userID;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_userID = value;
			}
		}
		public string PreferenceKeyID
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_preferenceKeyID;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_preferenceKeyID = value;
			}
		}

		
		/// <summary>
        /// Variant type for this preference -- varString, 
        /// varInteger, etc.
		/// </summary>
		public uint VarType
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				return this.m_varType;
			}
			[System.Diagnostics.DebuggerStepThrough()]
			set
			{
				this.m_varType = value;
			}
		}
		/// <summary>
		/// Every mapped property name, including Revision, belongs to group 0; any other name gets
		/// -1, which means it is not mapped here.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "CategoryID":
				case "Guid":
				case "IntegerPreferenceKeyValue":
				case "Size":
				case "Revision":
				case "StringPreferenceKeyValue":
				case "UserID":
				case "PreferenceKeyID":
				case "VarType":
					return 0;
				default:
					return -1;
			}
		}
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);
			// A negative group means the name is unknown to this class, so the base class decides
			// whether it is loaded.
			if (0 <= groupNumber)
			{
				return this.HasGroupBeenLoaded(groupNumber);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}
		public override object Clone()
		{
			// The cast requires base.Clone to return a UserPreferenceDHO; no field is copied or
			// adjusted here.
			UserPreferenceDHO clonedObject = (UserPreferenceDHO)(base.Clone());
			return clonedObject;
		}
	}
}
