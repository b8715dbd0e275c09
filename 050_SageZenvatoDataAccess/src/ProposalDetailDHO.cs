/*
 * Holds a proposal detail row as an OrderDetailDHO. The constructor sets the journal to JrnlQuotes
 * and the row type to ProposalDetail, and the key is built from the GUID. Three extra fields sit
 * in load group 0, which IsPropertyLoaded checks before deferring to the base.
 */
using System;

using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	[Serializable]
	public class ProposalDetailDHO : OrderDetailDHO
	{
		private UInt32 m_customerRecordNumber;
		private UInt32 m_salesTaxType;
		private string m_taxAuthorityCode = String.Empty;

		public ProposalDetailDHO()
			: base()
		{
			this.Journal = JournalType.JrnlQuotes;
			this.JournalRowEx = JournalRowExType.ProposalDetail;
			
		}

		/// <summary>
		/// A new KeyInfo&lt;Guid&gt; is built from GUID on every read, so the key always reflects
		/// the current GUID.
		/// </summary>
		public override Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase Key
		{
			get
			{
				Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfoBase myKey = new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<Guid>(GUID);
				return myKey;
			}
		}
		
		public UInt32 CustomerRecordNumber
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_customerRecordNumber; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_customerRecordNumber = value; }
		}
		public UInt32 SalesTaxType
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_salesTaxType; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_salesTaxType = value; }
		}
		public string TaxAuthorityCode
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_taxAuthorityCode; }
			[System.Diagnostics.DebuggerStepThrough]
			set { m_taxAuthorityCode = value; }
		}
		/// <summary>
		/// Unknown names return -1, which sends IsPropertyLoaded to the base class instead of the
		/// group check.
		/// </summary>
		public override int GetGroupNumber(string propertyName)
		{
			switch (propertyName)
			{
				case "CustomerRecordNumber":
				case "SalesTaxType":
				case "TaxAuthorityCode":
					return 0;

				default:
					return -1;
			}
		}

		public override bool IsPropertyLoaded(string propertyName)
		{
			int groupNum = GetGroupNumber(propertyName);
			if(groupNum >= 0)
			{
				return HasGroupBeenLoaded(groupNum);
			}
			return base.IsPropertyLoaded(propertyName);
		}

		public override object Clone()
		{
			// Adds no copying of its own; the result is the base clone cast back to this type.
			ProposalDetailDHO dho = (ProposalDetailDHO) base.Clone();
			return dho;
		}
	}
}
