/*
 * Holds one sales order detail row: the inherited order detail data plus a customer record number,
 * a sales tax type and a tax authority code. The constructor marks each new instance as a
 * sales-journal, sales-order row, and the key is built from the GUID. The three added properties
 * form load group 0. IsPropertyLoaded answers for them from that group's loaded state and passes
 * every other name to the base class.
 */
using System;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess
{
	/// <summary>
	/// SalesOrderDetailDHO is a specialized DataObject that is used to store and
	/// manage information about a particular Store Sales Order Detail within Zenvato.
	/// </summary>
	[Serializable]
	public class SalesOrderDetailDHO : OrderDetailDHO
	{
		private uint m_customerRecordNumber = 0;
		private uint m_salesTaxType = 0;
		/// <summary>
		/// Starts as an empty string rather than null.
		/// </summary>
		private string m_taxAuthorityCode = String.Empty;

		#region ACSObject Constructor
		/// <summary>
		/// ACSObject constructor.
		/// </summary>
		public SalesOrderDetailDHO()
		{
      Journal = JournalType.Sales;
      JournalRowEx = JournalRowExType.SalesOrder;
		}

		#endregion

		#region Key

		public override KeyInfoBase Key
		{
			get
			{
			  // A new KeyInfo is built on each read, so the key follows the current GUID.
			  return new KeyInfo<Guid>(GUID);
			}
		}
		#endregion

		#region Public Properties
    public uint CustomerRecordNumber
    {
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      get 
      {
        return m_customerRecordNumber;
      }
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      set
      {
        m_customerRecordNumber = value;
      }
    }

    public uint SalesTaxType
    {
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      get 
      {
        return m_salesTaxType;
      }
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      set
      {
        m_salesTaxType = value;
      }
    }

    public string TaxAuthorityCode
    {
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      get 
      {
        return m_taxAuthorityCode;
      }
      [System.Diagnostics.DebuggerStepThroughAttribute()]
      set
      {
        m_taxAuthorityCode = value;
      }
    }
		#endregion

		#region data retrieval overrides

		// All properties in this DHO are regarded as part of a single group.
		public override int GetGroupNumber(string propertyName)
		{
		  switch (propertyName)
		  {
        case "CustomerRecordNumber":
        case "SalesTaxType":
        case "TaxAuthorityCode":
			    return 0;
		  }

      // -1 marks a name this class does not own.
      return -1;
		}

    public override bool IsPropertyLoaded(string propertyName)
    {
      // Example: "SalesTaxType" gives 0, so the result is whether group 0 has loaded, while
      // "Amount" gives -1 and goes to the base check.
      int groupNum = GetGroupNumber(propertyName);
      if (groupNum >= 0)
        return HasGroupBeenLoaded(groupNum);

      return base.IsPropertyLoaded(propertyName);
    }

    #endregion

    public override object Clone()
    {
      // Adds nothing beyond base.Clone except the cast to this type.
      SalesOrderDetailDHO dho = (SalesOrderDetailDHO)base.Clone();
      return dho;
    }
  }
}
