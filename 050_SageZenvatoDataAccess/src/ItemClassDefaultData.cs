/*
 * Holds the default settings for an item class: a stored class type, a costing type and three GL
 * account numbers. It provides value equality, a matching hash and a Clone that copies the account
 * numbers. The class type is stored shifted up by one and is converted back through the ClassType
 * property.
 */
using System;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// This class is used to hold the item class default values to be set while we set the initial data.
	/// </summary>
	[Serializable()]
	public class ItemClassDefaultData : ICloneable
	{
		#region private members
		private short m_classType;
		private InventoryCostingType m_defaultCosting;
		/// <summary>
		/// Starts as a fresh three-slot array; the constructor copies values into it rather than
		/// keeping the caller's array.
		/// </summary>
		private int [] m_defaultGLAccountNumber = new int[3];
		#endregion
		#region constructor
		public ItemClassDefaultData()
		{
		}

		public ItemClassDefaultData(
			short classType, 
			int [] defaultGLAccountNumber,
			InventoryCostingType defaultCosting)
		{
			m_classType = classType;
			// Copies exactly three entries. A null array throws NullReferenceException, an array
			// shorter than three throws IndexOutOfRangeException, and entries past the third are
			// ignored.
			for (int index = 0; index < 3; index++)
				m_defaultGLAccountNumber[index] = defaultGLAccountNumber[index];
			m_defaultCosting = defaultCosting;
		}
		#endregion
		#region properties
		public InventoryItemType ClassType
		{
			// The stored short is the enum value plus one: setting a value of 2 stores 3, and
			// reading 3 returns 2. A default-constructed object holds 0, which reads back as -1
			// cast to the enum.
			get { return (InventoryItemType)(ClassTypePlusOne-1); }
			set { ClassTypePlusOne = (short)((int)value+1); }
		}
		public short ClassTypePlusOne
		{
			get { return m_classType; }
			set { m_classType = value; }
		}
		public int [] DefaultGLAccountNumber
		{
			get { return m_defaultGLAccountNumber; }
			set { m_defaultGLAccountNumber = value; }
		}
		public InventoryCostingType DefaultCosting
		{
			get { return m_defaultCosting; }
			set { m_defaultCosting = value; }
		}
		#endregion 
		#region override methods
	
		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			ItemClassDefaultData data = obj as ItemClassDefaultData;
			if ((object)data == null)
				return false;

			// Compares the first three account numbers position by position, then the class type
			// and costing.
			for (int nGLAcct = 0; nGLAcct < 3; nGLAcct++)
				if (m_defaultGLAccountNumber[nGLAcct] != data.m_defaultGLAccountNumber[nGLAcct])
					return false;

			return  (m_classType == data.m_classType && m_defaultCosting == data.m_defaultCosting);		
		}


		/// <summary>
		/// Hashes the fields that Equals compares, so equal instances hash alike in a dictionary or
		/// set.
		/// </summary>
		public override int GetHashCode()
		{
			// Mixes the class type and costing (shifted into the high bits), then folds in the
			// three account numbers with multiplier 31. The unchecked context lets overflow wrap
			// instead of throwing.
			int hash = m_classType ^ ((int)m_defaultCosting << 16);
			for (int nGLAcct = 0; nGLAcct < 3; nGLAcct++)
				hash = unchecked(hash * 31 + m_defaultGLAccountNumber[nGLAcct]);
			return hash;
		}

		#endregion
		#region ICloneable Members

		public object Clone()
		{
			// Going through the constructor gives the clone its own copy of the three account
			// numbers instead of a shared array.
			return new ItemClassDefaultData(m_classType, m_defaultGLAccountNumber, m_defaultCosting);
		}

		#endregion
	}
}
