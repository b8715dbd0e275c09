/*
 * Holds one inventory price level's settings as a serializable value object with plain get/set
 * properties, value equality over all ten fields, and a Clone that rebuilds the object through the
 * parameterized constructor. Nothing is validated or computed; each value is stored exactly as
 * passed.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for InventoryPriceLevelData.
	/// </summary>
	[Serializable()]
	public class InventoryPriceLevelData : ICloneable
	{
		#region private members
		private string m_name;
		private short m_level;
		private decimal m_calculationBase;
		private short m_operation;
		private short m_rounding;
		private decimal m_incDecValue;
		private decimal m_roundToCent;
		private decimal m_unitPrice;
		private short m_invCalculationBase;
		private bool m_enabled;
		#endregion
		#region constructor
		/// <summary>
		/// constructor
		/// </summary>
		public InventoryPriceLevelData()
		{
			// Every other field keeps its zero, false or null default; only InvCalculationBase
			// starts at 3.
			m_invCalculationBase = 3;
		}
		
		/// <summary>
		/// parameterized constructor
		/// </summary>
		public InventoryPriceLevelData( string name,
			short level,
			short invCalculationBase,
			short operation,
			short rounding,
			decimal incDecValue,
			decimal roundToCent,
			decimal unitPrice,
			decimal calculationBase,
			bool enabled	
			)
		{
			// The arguments arrive in a different order from the field declarations
			// (invCalculationBase third, calculationBase ninth), so callers such as Clone must
			// follow this order. Each value is stored unchanged, with no range or null checks.
			m_name = name;
			m_level = level;
			m_calculationBase = calculationBase;
			m_operation = operation;
			m_rounding = rounding;
			m_incDecValue = incDecValue;
			m_roundToCent = roundToCent;
			m_unitPrice = unitPrice;
			m_invCalculationBase = invCalculationBase;
			m_enabled = enabled;
		}
		#endregion
		#region properties
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public short Level
		{
			get { return m_level; }
			set { m_level = value; }
		}

		public decimal CalculationBase
		{
			get { return m_calculationBase; }
			set { m_calculationBase = value; }
		}

		public short Operation
		{
			get { return m_operation; }
			set { m_operation = value; }
		}

		public short Rounding
		{
			get { return m_rounding; }
			set { m_rounding = value; }
		}

		public decimal IncDecimalValue
		{
			get { return m_incDecValue; }
			set { m_incDecValue = value; }
		}

		public decimal RoundToCent
		{
			get { return m_roundToCent; }
			set { m_roundToCent = value; }
		}

		public decimal UnitPrice
		{
			get { return m_unitPrice; }
			set { m_unitPrice = value; }
		}

		public short InvCalculationBase
		{
			get { return m_invCalculationBase; }
			set { m_invCalculationBase = value; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}
		
		#endregion
		#region override methods
		public override bool Equals(object obj)
		{
			// The class defines no == operator, so this is an identity check: the same instance
			// returns true before any field is compared.
			if (this == obj)
			{
				return true;
			}
			InventoryPriceLevelData data = obj as InventoryPriceLevelData;
			if (data == null)
			{
				return false;
			}
			// Compares this object's properties with the other object's fields pair by pair, so
			// two price levels are equal only when all ten values match; a null Name matches only
			// another null Name.
			return ((Name == data.m_name) && 
				(Level == data.m_level) && 
				(CalculationBase == data.m_calculationBase) && 
				(Operation == data.m_operation) && 
				(Rounding == data.m_rounding) && 
				(IncDecimalValue == data.m_incDecValue) && 
				(RoundToCent == data.m_roundToCent) && 
				(UnitPrice == data.m_unitPrice) && 
				(InvCalculationBase == data.m_invCalculationBase) && 
				(Enabled == data.m_enabled));
			
		}

		public override int GetHashCode()
		{
			// Hashing only the name is enough because equal objects must have equal names; a null
			// name hashes to 0, and levels that share a name land in the same bucket.
			return m_name == null ? 0 : m_name.GetHashCode();
		}
		
		#endregion
		#region ICloneable Members

		public object Clone()
		{
			// Built from the same field values; the strings are immutable and the other fields are
			// value types, so the copy shares no mutable state with the original.
			return new InventoryPriceLevelData(m_name, m_level,m_invCalculationBase, m_operation,m_rounding,m_incDecValue, m_roundToCent, m_unitPrice, m_calculationBase, m_enabled);
		}

		#endregion
	}
}
