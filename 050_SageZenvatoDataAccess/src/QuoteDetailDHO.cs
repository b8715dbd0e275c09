/*
 * Holds one quote detail row in memory. It adds a customer record number, a sales tax type and a
 * tax authority code to the invoice detail fields it inherits, and sets its journal to quotes. The
 * three new properties form load group 0, and IsPropertyLoaded answers for them from whether that
 * group has been loaded. All other property names are left to the base class.
 */
using System;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable]
	public class QuoteDetailDHO : InvoiceDetailDHO
	{
		public QuoteDetailDHO() : base()
		{
			// Setting the journal here gives every new quote detail the same journal value that
			// QuoteDetailDLO.WhereFilter selects on.
			Journal = JournalType.JrnlQuotes;
		}

		public override KeyInfoBase Key
		{
			get
			{
				// Builds a new key from GUID on each read.
				return new KeyInfo<Guid>(this.GUID);
			}
		}
    
			
		private uint			m_customerRecordNumber	= 0;
		public uint CustomerRecordNumber
		{
			get {return m_customerRecordNumber;} 
			set {m_customerRecordNumber = value;} 
		}
	
		private uint			m_salesTaxType	= 0;
		public uint SalesTaxType
		{
			get {return m_salesTaxType;} 
			set {m_salesTaxType = value;} 
		}
		private string			m_taxAuthorityCode = String.Empty;
		public string TaxAuthorityCode
		{
			get {return m_taxAuthorityCode;} 
			set {m_taxAuthorityCode = value;} 
		}


		//----------------------------------------------------
		// Loading, Saving & Concurrency Methods
		//----------------------------------------------------

		/// <summary>
		/// This method effectively replaces the pkg's isPropertyLoaded.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			// Only these three names map to group 0. Any other name returns -1, so
			// IsPropertyLoaded defers to the base class for it.
			switch(propertyName)
			{
				case nameof(CustomerRecordNumber):
				case nameof(SalesTaxType):
				case nameof(TaxAuthorityCode):
					return 0;
				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNumber = this.GetGroupNumber(propertyName);

			if(groupNumber >= 0)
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
			// The cast needs base.Clone to return a QuoteDetailDHO at run time. Otherwise it
			// throws InvalidCastException.
			QuoteDetailDHO clone = (QuoteDetailDHO)base.Clone();
			return clone;
		}
	}
}
