using System;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
	public class BelviVanSalesInvoiceDetail : SalesInvoiceDetail
	{
		public BelviVanSalesInvoiceDetail()
			: base()
		{

		}

		public BelviVanSalesInvoiceDetail(KeyInfoBase key)
			: base(key)
		{
			
		}

		public BelviVanSalesInvoiceDetail(ITracksChanges parent, string parentPropertyName)
			: base(parent, parentPropertyName)
		{

		}

		public BelviVanSalesInvoiceDetail(SalesInvoiceDetailDHO dho)
			: base(dho)
		{

		}

		public BelviVanSalesInvoiceDetail(ITracksChanges parent, string parentPropertyName, SalesInvoiceDetailDHO dho)
			: base(parent, parentPropertyName, dho)
		{

		}
		public decimal DiscountAmount { get; set; }	//Discount amount...

		/// <summary>
		/// Shown with the sign flipped from Amount. A DisplayAmount of 12.50 is stored as an Amount
		/// of -12.50.
		/// </summary>
		public decimal DisplayAmount 
		{ 
			get { return -Amount; } 
			set { Amount = -value; }
		}

		//Note: everything is based off the tax rate id, but the BelviVan.DataTypes.BelviVanTaxRateBreakdownItem instances 
		//will ensure that disabled instances are not included...

		public Guid BelviVanTaxRateId { get; set; }

		public BelviVanTaxRateBreakdownItem[] BelviVanTaxRateBreakdown { get; set; }
	}

	/// <summary>
	/// Holds which tax failed to map, and whether this happened during upload.
	/// </summary>
	public class BelviVanSalesTaxException : Exception
	{
		public BelviVanSalesTaxException(string taxName, bool upload, Exception innerException = null) : base(string.Empty, innerException)
		{
			TaxName = taxName;
			Upload = upload;
		}

		/// <summary>
		/// Leaves UnmappedCodeID empty rather than null, because the call to the shared constructor
		/// does not set it.
		/// </summary>
		public BelviVanSalesTaxException(string taxName, bool upload, BelviVanTaxRate unmappedRate = null, Exception innerException = null) : this(taxName, upload, innerException)
		{
			UnmappedCodeID = string.Empty;
			UnmappedRate = unmappedRate;
		}

		/// <summary>
		/// When both optional arguments are left out, the call is ambiguous with the
		/// BelviVanTaxRate overload. Callers must pass a typed value to pick this one.
		/// </summary>
		public BelviVanSalesTaxException(string taxName, bool upload, string unmappedCode = null, Exception innerException = null) : this(taxName, upload, innerException)
		{
			UnmappedCodeID = unmappedCode;
			UnmappedRate = null;
		}

		public string TaxName { get; private set; }
		public bool Upload { get; private set; }
		public BelviVanTaxRate UnmappedRate { get; private set; }
		public string UnmappedCodeID { get; private set; }
	}
}
