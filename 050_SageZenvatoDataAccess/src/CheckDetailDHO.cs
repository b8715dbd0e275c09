/*
 * Holds the item, quantity, price and unit-of-measure fields of one detail line, as an abstract
 * TransactionDetailDHO. CheckDetailDLO fills these fields from a reader for group 0 and writes
 * them back on insert and update, so each field here pairs with a column there. All eleven
 * properties map to load group 0, and other names fall through to the base class.
 */
using System;

namespace Sage.Zenvato.DataAccess
{
	[System.Serializable]
	public abstract class CheckDetailDHO : TransactionDetailDHO
	{
		private bool m_hasSerialNumbers = false; 
		private bool m_includeininvLedger = false;
		private string m_invNumForThisTrx = string.Empty;
		private int m_itemRecordNumber = 0;
		private int m_linkToAnotherTrx = 0;
		private uint m_linkToOtherTrxIndex = 0;
		private decimal m_quantity = 0;
		private decimal m_stockingQuantity = 0;
		private decimal m_stockingUnitPrice = 0;
		private decimal m_unitPrice = 0;
		private Guid m_unitMeasureGuID = Guid.Empty;

		public CheckDetailDHO()
			: base()
		{
		}

		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key 
		{
			// Keyed on the line's own GUID, unlike CashReceiptDHO, which keys on JournalGUID.
			get { return new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(GUID); }
		}

		public bool HasSerialNumbers
		{
			get { return m_hasSerialNumbers; }
			set { m_hasSerialNumbers = value; }
		}

		/// <summary>
		/// Kept as a bool here, but CheckDetailDLO reads it as a nonzero Int32 and writes it with
		/// DbType.Int32.
		/// </summary>
		public bool IncludeInInvLedger
		{
			get { return m_includeininvLedger; }
			set { m_includeininvLedger = value; }
		}

		public string InvNumForThisTrx
		{
			get { return m_invNumForThisTrx; }
			set { m_invNumForThisTrx = value; }
		}

		public int ItemRecordNumber
		{
			get { return m_itemRecordNumber; }
			set { m_itemRecordNumber = value; }
		}

		public int LinkToAnotherTrx
		{
			get { return m_linkToAnotherTrx; }
			set { m_linkToAnotherTrx = value; }
		}

		/// <summary>
		/// Held as a uint here, while CheckDetailDLO reads and writes it as an Int16 column through
		/// casts.
		/// </summary>
		public uint LinkToOtherTrxIndex
		{
			get { return m_linkToOtherTrxIndex; }
			set { m_linkToOtherTrxIndex = value; }
		}

		public decimal Quantity
		{
			get { return m_quantity; }
			set { m_quantity = value; }
		}

		public decimal StockingQuantity
		{
			get { return m_stockingQuantity; }
			set { m_stockingQuantity = value; }
		}

		/// <summary>
		/// In CheckDetailDLO this maps to the StockingUnitCost column, and UnitPrice maps to
		/// UnitCost.
		/// </summary>
		public decimal StockingUnitPrice
		{
			get { return m_stockingUnitPrice; }
			set { m_stockingUnitPrice = value; }
		}

		public decimal UnitPrice
		{
			get { return m_unitPrice; }
			set { m_unitPrice = value; }
		}

		/// <summary>
		/// Persisted in the UMGUID column.
		/// </summary>
		public Guid UnitMeasureGuid
		{
			get { return m_unitMeasureGuID; }
			set { m_unitMeasureGuID = value; }
		}

		/// <summary>
		/// Any name not listed, such as "Key", returns -1, so IsPropertyLoaded passes it to the
		/// base class.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			//will validate the proprty name and pass back the group #
			switch(propertyName)
			{
				case "HasSerialNumbers":
				case "IncludeInInvLedger":
				case "InvNumForThisTrx":
				case "ItemRecordNumber":
				case "LinkToAnotherTrx":
				case "LinkToOtherTrxIndex":
				case "Quantity":
				case "StockingQuantity":
				case "StockingUnitPrice":
				case "UnitPrice":
				case "UnitMeasureGuid":
					return 0;
				default:
					return -1;
			}
		}
		public override bool IsPropertyLoaded(string propertyName)
		{
			//Return the group is loaded flag.  This allows us to know when to query the database if we don't have the property loaded.
			int groupNumber = GetGroupNumber(propertyName);
			if(groupNumber >= 0)
			{
				return HasGroupBeenLoaded(groupNumber);
			}
			else
				return base.IsPropertyLoaded (propertyName);
		}

		public override object Clone()
		{
			// Does no copying of its own beyond base.Clone and only narrows the result to
			// CheckDetailDHO.
			CheckDetailDHO cloneObj = (CheckDetailDHO)base.Clone ();
			return cloneObj;
		}
	}
}
