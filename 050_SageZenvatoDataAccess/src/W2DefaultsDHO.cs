/*
 * Holds serializable W-2 default settings: an accounting module number, 211 per-index box values,
 * box 12 codes and two residence records, keyed by a Guid. The arrays, the residence objects and
 * the Guid are created on first read, so those getters don't return null or an empty Guid unless a
 * setter stored null after the read. Every property listed in GetGroupNumber falls in group 0, so
 * its loaded state is checked as one group. Clone gives the copy its own arrays and its own cloned
 * residence objects.
 */
using System;
using System.Diagnostics;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable]
	public class W2DefaultsDHO : ZenvatoDHO
	{
		public W2DefaultsDHO() : base() {}
		#region Key
		public override KeyInfoBase Key
		{
			// Reading Guid assigns one if it is still empty, so the key stays the same from its
			// first read onward.
			get { return new KeyInfo<Guid>( Guid ); }
		}
		#endregion
		#region AccountingModule
		private ushort m_accountingModule;
		public ushort AccountingModule
		{
			[DebuggerStepThrough]
			get { return m_accountingModule; }
			[DebuggerStepThrough]
			set { m_accountingModule = value; }
		}
		#endregion
		#region Box12Code
		private string[] m_box12Code;
		public string[] Box12Code
		{
			get
			{
				if (m_box12Code == null)
				{
					// Create array
					m_box12Code = new string[W2DefaultsDHO.NUMBER_OF_W2_BOX_12_FIELDS];
					// Every slot gets an empty string, so callers read "" from an untouched array
					// instead of null.
					for (int i = 0; i < m_box12Code.Length; i++)
					{
						m_box12Code[i] = string.Empty;
					}
				}
				return m_box12Code;
			}
			[DebuggerStepThrough]
			set { m_box12Code = value; }
		}
		#endregion
		#region Guid
		private Guid m_Guid;

		public Guid Guid
		{
			get
			{
				// Guid.Empty counts as unset, so storing Guid.Empty through the setter gives a new
				// Guid on the next read.
				if (m_Guid == Guid.Empty)
				{
					m_Guid = System.Guid.NewGuid();
				}

				return m_Guid;
			}
			[DebuggerStepThrough]
			set { m_Guid = value; }
		}
		#endregion
		#region W2Box
		public const int NUMBER_OF_W2_INDEXES = 211;
		public const int NUMBER_OF_W2_BOX_12_FIELDS = 80;
		public const int NUMBER_OF_W2_BOX_14_FIELDS = 80;
		public const int FIRST_W2_BOX_12_FIELD = 50;
		/// <summary>
		/// 50 + 80 = 130, so the 80 box 14 fields take indexes 130 through 209.
		/// </summary>
		public const int FIRST_W2_BOX_14_FIELD = FIRST_W2_BOX_12_FIELD + NUMBER_OF_W2_BOX_12_FIELDS;

		private ushort[] m_w2Box;
		public ushort[] W2Box
		{
			get
			{
				if (m_w2Box == null)
				{
					// A new ushort array starts with every entry at zero.
					m_w2Box = new ushort[NUMBER_OF_W2_INDEXES];
				}
				return m_w2Box;
			}
			[DebuggerStepThrough]
			set { m_w2Box = value; }
		}
		#endregion
		#region OriginalResidence
		private ResidenceCodeData m_originalResidence;
		public ResidenceCodeData OriginalResidence
		{
			get
			{
				if (m_originalResidence == null)
				{
					m_originalResidence = new ResidenceCodeData();
				}
				return m_originalResidence;
			}
			[DebuggerStepThrough]
			set { m_originalResidence = value; }
		}
		#endregion
		#region Residence
		private ResidenceCodeData m_residence;
		public ResidenceCodeData Residence
		{
			get
			{
				if (m_residence == null)
				{
					m_residence = new ResidenceCodeData();
				}
				return m_residence;
			}
			[DebuggerStepThrough]
			set { m_residence = value; }
		}
		#endregion

		public override int GetGroupNumber(string propertyName)
		{
			switch ( propertyName )
			{
				case "AccountingModule":
				case "Box12Code":
				case "Guid":
				case "OriginalResidence":
				case "Residence":
				case "Revision":
				case "W2Box":
					// Any name not listed gets -1, which IsPropertyLoaded treats as not belonging
					// to this class.
					return 0;
				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber;
			if ((groupNumber = this.GetGroupNumber(propertyName)) >= 0)
			{
				// A non-negative group means a property listed here, so the loaded state of its
				// group answers the question.
				return HasGroupBeenLoaded(groupNumber);
			}
			return base.IsPropertyLoaded(propertyName);
		}

		public override Object Clone()
		{
			W2DefaultsDHO dho;
			dho = (W2DefaultsDHO)base.Clone();
			// Fields that are still null are left as the base clone set them, and the getters
			// create them on first read.
			if (m_box12Code != null)
			{
				// Array.Clone copies the elements, and strings are immutable, so sharing them
				// between the two objects causes no cross-edits.
				dho.m_box12Code = (String[])m_box12Code.Clone();
			}
			if (m_originalResidence != null)
			{
				dho.m_originalResidence = (ResidenceCodeData)m_originalResidence.Clone();
			}
			if (m_residence != null)
			{
				dho.m_residence = (ResidenceCodeData)m_residence.Clone();
			}
			if (m_w2Box != null)
			{
				dho.m_w2Box = (ushort[])m_w2Box.Clone();
			}
			return dho;
		}
	}
}
