using System;
using System.Diagnostics;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// A PAW-specific data holder object.
	/// </summary>
	[Serializable]
	public class ReceiptTagsDHO : ZenvatoDHO
	{
		/// <summary>Names of this DHO's properties, as ColumnNameFromProperty and GetGroupNumber take them.</summary>
		public static class PropertyNames
		{
		    public const string DateRecpt = "DateRecpt";
		    public const string Guid = "Guid";
		    public const string JKeyRecpt = "JKeyRecpt";
		    public const string JKeySale = "JKeySale";
		    public const string NumDistSale = "NumDistSale";
		    public const string PercentSale = "PercentSale";
		    public const string PostOrderRecpt = "PostOrderRecpt";
		    public const string PostOrderSale = "PostOrderSale";
		    public const string PostedRecpt = "PostedRecpt";
		    public const string PostedSale = "PostedSale";
		    public const string ReceiptRowNumber = "ReceiptRowNumber";
		    public const string Revision = "Revision";
		}
		private	DateTime m_dateRecpt = default(DateTime);
		private	Guid m_Guid = Guid.Empty;
		/// <summary>
		/// Journal keys start as null and are created on first read, so Clone copies them only if
		/// they have been touched.
		/// </summary>
		private JournalKey1Data m_jKeyRecpt = null;
		private JournalKey1Data m_jKeySale = null;
		private	uint m_numDistSale = 0;
		private	decimal m_percentSale = 0;
		private	bool m_postedRecpt = false;
		private	bool m_postedSale = false;
		private	int m_postOrderRecpt = 0;
		private	int m_postOrderSale = 0;
		private	ushort m_receiptRowNumber = 0;

		/// <summary>
		/// Constructor for ReceiptTagsDHO
		/// </summary>
		public ReceiptTagsDHO()
		{
		}

        /// <summary>
        /// Property override for returning the key from this DHO.
        /// </summary>
        public override KeyInfoBase Key
        {
            get
            {
                return new KeyInfo<Guid>(this.Guid);
            }
        }

		/// <summary>The Date of the receipt</summary>
		public DateTime DateRecpt
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_dateRecpt = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_dateRecpt;
			}
		}

		/// <summary>guid of the Table </summary>
		public Guid Guid
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_Guid = value;
			}
			get 
			{ 
				// Reading the Guid of a new object assigns a random one, so Key is never built
				// from Guid.Empty. The first read fixes the identity that every later read
				// returns.
				if (m_Guid == Guid.Empty)
				{
					// This goes through the setter, so any setter side effects also apply to the
					// generated value.
					this.Guid = Guid.NewGuid();
				}
				return m_Guid;
			}
		}

		/// <summary>the distribution ID where the sale was recorded</summary>
		public uint NumDistSale
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_numDistSale = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_numDistSale;
			}
		}

        /// <summary>The percentage put towards the sale.</summary>
		public decimal PercentSale
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_percentSale = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_percentSale;
			}
		}

		/// <summary>the posted status of the receipt</summary>
		public bool PostedRecpt
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_postedRecpt = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_postedRecpt;
			}
		}

		/// <summary>the posted status of the sale</summary>
		public bool PostedSale
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_postedSale = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_postedSale;
			}
		}

		/// <summary>the posting order of the receipt</summary>
		public int PostOrderRecpt
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_postOrderRecpt = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_postOrderRecpt;
			}
		}

		/// <summary>the posting order of the sale</summary>
		public int PostOrderSale
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_postOrderSale = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_postOrderSale;
			}
		}

		/// <summary>the Row number and next row number fields</summary>
		public ushort ReceiptRowNumber
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_receiptRowNumber = value;
			}
			[DebuggerStepThrough]
			get 
			{ 
				return m_receiptRowNumber;
			}
		}

		/// <summary>the receipt Journal Key</summary>
		public JournalKey1Data JKeyRecpt
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_jKeyRecpt = value;
			}
			get 
			{ 
				// Reading never returns null; a blank journal key is created and kept. Setting
				// null only resets it to that lazy state.
				if (m_jKeyRecpt == null)
				{
					m_jKeyRecpt = new JournalKey1Data();
				}
				return m_jKeyRecpt;
			}
		}

		/// <summary>the Sale Journal Key</summary>
		public JournalKey1Data JKeySale
		{
			[DebuggerStepThrough]
			set 
			{ 
				m_jKeySale = value;
			}
			get 
			{ 
				if (m_jKeySale == null)
				{
					m_jKeySale = new JournalKey1Data();
				}
				return m_jKeySale;
			}
		}

		/// <summary>
		/// Override to determine in what group
		/// of fields the given property lives.
		/// 
		/// This should be generated according
		/// to the database layout for the table.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			// All columns are in group 0. Unknown names return -1, which makes IsPropertyLoaded
			// fall back to the base class's per-property check.
			switch (propertyName)
			{
				case PropertyNames.DateRecpt:
				case PropertyNames.Guid:
				case PropertyNames.JKeyRecpt:
				case PropertyNames.JKeySale:
				case PropertyNames.NumDistSale:
				case PropertyNames.PercentSale:
				case PropertyNames.PostedRecpt:
				case PropertyNames.PostedSale:
				case PropertyNames.PostOrderRecpt:
				case PropertyNames.PostOrderSale:
				case PropertyNames.ReceiptRowNumber:
				case PropertyNames.Revision:
				{
					return 0;
				}
				default:
				{
					return -1;
				}
			}
		}

		/// <summary>
		/// Returns whether or not the value for the given property
		/// name has been assigned to (i.e. if the setter has been
		/// called for that property).
		/// </summary>
		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);

			// For a known property, loading is tracked per group, so true means the whole group
			// was loaded and not just this one setter.
			if (groupNumber >= 0)
			{
				return base.HasGroupBeenLoaded(groupNumber);
			}
			else
			{
				return base.IsPropertyLoaded(propertyName);
			}
		}

		/// <summary>
		/// Return a deep copy of this DHO.
		/// </summary>
		public override object Clone()
		{
			// The base clone copies field references, so the journal keys are cloned again here to
			// keep the copy from sharing mutable key objects with the original.
			ReceiptTagsDHO dho = (ReceiptTagsDHO)base.Clone();

			if (m_jKeyRecpt != null)
			{
				dho.m_jKeyRecpt = (JournalKey1Data)m_jKeyRecpt.Clone();
			}
			if (m_jKeySale != null)
			{
				dho.m_jKeySale = (JournalKey1Data)m_jKeySale.Clone();
			}

			return dho;
		}
	}
}
