using System;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// Summary description for SetOf1099sData.
	/// </summary>
	[Serializable]
	public class SetOf1099sData
	{
		/// <summary>
		/// Each TypeOf1099 value selects one bit, numbered by the enum's integer value.
		/// </summary>
		private ushort m_bits;

		public SetOf1099sData()
		{
		}

		public SetOf1099sData(ushort bits)
		{
			m_bits = bits;
		}

		public SetOf1099sData(SetOf1099sData obj)
		{
			m_bits = obj.m_bits;
		}

		//static operators to perform explict cast to and from Bit Data types
		public static explicit operator ushort(SetOf1099sData obj)	// Explicit user-defined conversion 
		{
			return obj.m_bits;
		}

		/// <summary>
		/// Implicit, so a plain ushort such as 5 can be passed where a set is expected and becomes
		/// the set with bits 0 and 2.
		/// </summary>
		public static implicit operator SetOf1099sData(ushort value)	// Implicit user-defined conversion
		{
			return new SetOf1099sData(value);
		}

		//index access to individual bits
		public bool this[TypeOf1099 type]
		{
			get {
				// The mask is cast to byte, so only bits 0 to 7 can be read or written here; a
				// type value of 8 or more gives a zero mask, reads false and changes nothing.
				byte mask = (byte)(1 << (int)type);
				return ((m_bits & mask) != 0);
			}
			set {
				byte mask = (byte)(1 << (int)type);
				if (value)
					m_bits |= mask;
				else
					m_bits &= (ushort)(~mask);
			}
		}

		// Simple property to make debugging easier and to allow well known integers to be used.

		public ushort Bits
		{
			get {
				return m_bits;
			}
			set {
				m_bits = value;
			}
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
				return true;

			SetOf1099sData o = obj as SetOf1099sData;
			if (o == null) 
				return false;
			else
				return (m_bits == o.m_bits); 
		}

		/// <summary>
		/// Equal sets have equal bits, so the bit value itself is a consistent hash.
		/// </summary>
		public override int GetHashCode()
		{
			return m_bits;
		}

		public object Clone()
		{
			return new SetOf1099sData(m_bits);
		}
	}	// SetOf1099sData
}
