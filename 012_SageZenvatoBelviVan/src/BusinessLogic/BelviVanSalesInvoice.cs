using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.BelviVan.DataTypes;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BelviVan.BusinessLogic
{
	public class BelviVanSalesInvoice : SalesInvoice
	{
		// The main account row is a Normal row numbered 0, which both numbering passes leave out
		// by that test; listing its type here as well would skip every item row.
		private static readonly JrnlRowType[] ASSIGN_ROW_NUMBERS_SKIP_ROW_TYPES = {
			JrnlRowType.SalesTax,
			JrnlRowType.Freight
		};

		private const string FREIGHT_LINE_DESCRIPTION = "Freight Amount";
		private const string LINE_DISCOUNT_DESCRIPTION = "Discount applied to one or more items";
		private const int MAIN_ROW_NUMBER = 0;
		private const int NON_MAIN_ROW_NUMBER = 1;
		private const string SALES_TAX_CODE_PROPERTY_NAME = "SalesTaxCode";

		private decimal m_freightAmount;
		private decimal m_taxAmount;
		
		public BelviVanSalesInvoice() : base()
		{

		}

		public BelviVanSalesInvoice(KeyInfoBase key) : base(key)
		{

		}

		public BelviVanSalesInvoice(ITracksChanges parent, string parentPropertyName) : base(parent, parentPropertyName)
		{

		}

		public BelviVanSalesInvoice(SalesInvoiceDHO dho) : base(dho)
		{

		}

		public BelviVanSalesInvoice(ITracksChanges parent, string parentPropertyName, SalesInvoiceDHO dho) : base(parent, parentPropertyName, dho)
		{

		}
		/// <summary>
		/// Returns null when no detail matches.
		/// </summary>
		private BelviVanSalesInvoiceDetail FindFirstRow(Predicate<BelviVanSalesInvoiceDetail> condition)
		{
			BelviVanSalesInvoiceDetail row = null;
			foreach (BelviVanSalesInvoiceDetail detail in TransactionDetails)
			{
				if (condition.Invoke(detail))
				{
					row = detail;
					break;
				}
			}

			return row;
		}



		private BelviVanSalesInvoiceDetail GetFreightRow()
		{
			return FindFirstRow(detail =>
			{
				return detail.RowType == JrnlRowType.Freight;
			});
		}

		/// <summary>
		/// Deletes every freight row, not only the first, and then adds one fresh row when freight
		/// is non-zero. Calling this again with the same freight therefore never stacks duplicate
		/// rows.
		/// </summary>
		private void UpdateFreightDistribution(decimal freight)
		{
			var row = GetFreightRow();
			while (row != null)
			{
				TransactionDetails.Delete(row);
				row = GetFreightRow();
			}

			if (freight != 0)
			{
				//Add a new freight account line item
				var invoiceDetail = CreateNewDetailRow() as BelviVanSalesInvoiceDetail;
				invoiceDetail.RowNumber = NON_MAIN_ROW_NUMBER;
				invoiceDetail.RowType = JrnlRowType.Freight;
				// Gives the freight line sales tax type 25.
				invoiceDetail.SalesTaxType = 25u;
				invoiceDetail.RowDescription = FREIGHT_LINE_DESCRIPTION;
				invoiceDetail.DisplayAmount = freight;
				invoiceDetail.GLAcntNumber = InvDefaults.Instance.DefaultFreightAcctRecNumber;
			}
		}

		private void AssignRowNumbers(ref int rowNumber, Predicate<TransactionDetail> condition, bool firstOnly = false)
		{
			foreach (TransactionDetail detail in TransactionDetails)
			{
				if (condition.Invoke(detail))
				{
					detail.RowNumber = (uint)++rowNumber;
					if (firstOnly)
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Main row 0, tax, and freight rows get no distribution number. All others are numbered
		/// from 1 in collection order, and the last number is kept in LastUsedDistNumber.
		/// </summary>
		private void AssignDistNumbers()
		{
			uint distNumber = 0;
			foreach (TransactionDetail detail in TransactionDetails)
			{
				if (!(detail.RowNumber == MAIN_ROW_NUMBER && detail.RowType == JrnlRowType.Normal))
				{
					if (!ASSIGN_ROW_NUMBERS_SKIP_ROW_TYPES.Contains(detail.RowType))
					{
						++distNumber;
						detail.DistNumber = distNumber;
					}
				}
			}

			LastUsedDistNumber = distNumber;
		}

		/// <summary>
		/// Numbers run in three passes that share one counter: discount rows, then ordinary rows,
		/// then only the first freight row. With two discount rows and three items, the items get 3
		/// to 5 and freight gets 6.
		/// </summary>
		private void AssignRowNumbers()
		{
			var rowNumber = 0;
			//DiscountDetailLine
			AssignRowNumbers(ref rowNumber,
				detail => detail.RowType == JrnlRowType.Discount, false);

			//Main Line Rows
			AssignRowNumbers(ref rowNumber,
				detail => (!(detail.RowNumber == 0 && detail.RowType == JrnlRowType.Normal)) &&
					(!ASSIGN_ROW_NUMBERS_SKIP_ROW_TYPES.Contains(detail.RowType)));

			//FreightLine
			AssignRowNumbers(ref rowNumber,
				detail => detail.RowType == JrnlRowType.Freight, true);
		}

		protected void SetupMainDetailRow()
		{
			//Add the Main account detail row...
			var detail = CreateNewDetailRow() as SalesInvoiceDetail;
			detail.LoadDefaults();
			detail.RowNumber = 0;
			detail.RowDate = LedgerKeyDate;;
			detail.Quantity = 0m;
			detail.Amount = MainAmount;
			detail.GLAcntNumber = GLAcntNumber;
			detail.RowDescription = string.Empty;
		}

		protected void SetupDetailRows(BelviVanSalesInvoiceDetail[] rows)
		{
			for (int index = 0; index < rows.Length; ++index)
			{
				// BelviVanSalesInvoiceDetail instances already loaded...
				BelviVanSalesInvoiceDetail detail = rows[index];

				//These rows are always NON_MAIN_ROW_NUMBER even if they are 
				//Discounted items... and only the Freight or Tax adjustment lines 
				//are assigned different row numbers
				detail.RowNumber = NON_MAIN_ROW_NUMBER;

				if (detail.DiscountAmount != 0m)
				{
					// Need to calc the UnitPrice before it's overridden by setting the display amount...
					detail.UnitPrice = detail.DisplayAmount / detail.Quantity;
				}

				SalesInvoiceDetails.Add(detail);
			}
		}

		/// <summary>
		/// Any old description line is removed and a new one is added only if some line still
		/// carries a discount, so there is at most one such line.
		/// </summary>
		private void UpdateDiscountDescriptionLine()
		{
			BelviVanSalesInvoiceDetail discountDescriptionRow = null;
			var anyDiscountUsed = FindFirstRow(p => p.DiscountAmount != 0) != null;

			var descriptionLine = FindFirstRow(p => p.RowDescription == LINE_DISCOUNT_DESCRIPTION);
			if (descriptionLine != null)
			{
				SalesInvoiceDetails.Remove(descriptionLine);
			}

			if (anyDiscountUsed)
			{
				discountDescriptionRow = CreateNewDetailRow() as BelviVanSalesInvoiceDetail;
				discountDescriptionRow.RowNumber = NON_MAIN_ROW_NUMBER;
				discountDescriptionRow.RowDescription = LINE_DISCOUNT_DESCRIPTION;
			}
		}

		private void UpdateDiscountAmount()
		{
			// Note: At this point the freight is a negative number.  In BelviVan, the freight can cause
			// the total to exceed the available disounts, so the the main amount must be inflated by the
			// freight amount for any discount amount to be below the main amount.
			UpdateDiscountAmount(MainAmount - FreightAmount);
		}

		/// <summary>
		/// Rebuilds the derived lines before saving, and the order matters. The discount
		/// description and freight lines must exist before the tax fixup, which skips freight and
		/// row-0 lines and reads FreightAmount. Row and distribution numbers come after every line
		/// has been added or removed, so the new lines are numbered too.
		/// </summary>
		public void PreSaveDetailsFixup()
		{
			//These must be updated because we have to add a line for the discount and a 
			//second line for the freight
			
			UpdateDiscountDescriptionLine();
			UpdateFreightDistribution(FreightAmount);
			UpdatePaymentTerms(true);
			UpdateDiscountAmount();
			SalesTaxesfixup();
			AssignRowNumbers();
			AssignDistNumbers();

			foreach (SalesInvoiceDetail item in TransactionDetails)
			{
				if (item.RowType == JrnlRowType.Normal)
				{
					item.RowDate = this.LedgerKeyDate;
					// Row 0 is the main account row. It takes the invoice total, while other rows
					// copy quantity and price into their stocking fields.
					if (item.RowNumber == BelviVanSalesInvoice.MAIN_ROW_NUMBER)
					{
						item.Amount = this.MainAmount;
					}
					else
					{
						item.StockingQuantity = item.Quantity;
						item.StockingUnitPrice = item.UnitPrice;
					}
				}
			}
		}
		/// <summary>
		/// Returns null, not an empty array, when there are no details.
		/// </summary>
		public BelviVanSalesInvoiceDetail[] TransactionDetailsArray
		{
			get
			{
				BelviVanSalesInvoiceDetail[] detailsCollection = null;
				if (TransactionDetails.Count > 0)
				{
					detailsCollection = new BelviVanSalesInvoiceDetail[TransactionDetails.Count];
					TransactionDetails.CopyTo(detailsCollection, 0);
				}
				return detailsCollection;
			}

			// Accepts rows only while the invoice is empty. The main row 0 is created first, and
			// null is ignored.
			set
			{
				if (value != null)
				{
					if (TransactionDetails.Count == 0)
					{
						SetupMainDetailRow();
						SetupDetailRows(value);
					}
					else
					{
						throw new ArgumentOutOfRangeException("Sales Invoice detailed lines must be empty to set the collection. Use CreateNewDetailRow to add or append more additional rows...");
					}
				}
			}
		}
		/// <summary>
		/// The first freight row wins whenever one exists, and the value is cached in
		/// m_freightAmount. The backing field is only returned when no freight row is present.
		/// </summary>
		public decimal FreightAmount
		{
			get {
				var freightLine = GetFreightRow();
				if (freightLine != null)
				{
					//We only care about the very first freight line, and ignore any additional duplicates
					m_freightAmount = freightLine.DisplayAmount;
				}

				return m_freightAmount; 
			}
			set 
			{ 
				m_freightAmount = value;
				PostPropertySet("FreightAmount", value);
			}
		}
		/// <summary>
		/// Stored negated. Setting 5 keeps -5 in m_taxAmount, which is the sign CalculateSalesTax
		/// and PostLoadInternal use.
		/// </summary>
		public decimal SalesTaxAmount
		{
			get
			{ 
				return -m_taxAmount; 
			}
			set
			{
				m_taxAmount = -value;
				PostPropertySet("TaxAmount", value);
			}
		}
		public Guid BelviVanTaxRateIdForFreight
		{
			get;
			set;
		}

		public BelviVanTaxRateBreakdownItem[] BelviVanTaxRateBreakdownForFreight
		{
			get;
			set;
		}

		public string BelviVanStatusId
		{
			get;
			set;
		}

		public bool IsVoided
		{
			get
			{
				return TrxVoidedBy != 0; //0 means not void, other values mean void by whover
			}
		}

		//Need to override adding a detail row to ensure that the sales tax type is set when adding the row
		protected override AccountingInvoiceDetail CreateNewDetailRow()
		{
			BelviVanSalesInvoiceDetail newRow = new BelviVanSalesInvoiceDetail();

			//The base method would normally access the public SalesInvoiceDetails property which invokes a method that calls this method...
			int index = base.SalesInvoiceDetails.Add(newRow);

			//So get the newly added element so that the defaults can be loaded
			newRow = base.SalesInvoiceDetails[index] as BelviVanSalesInvoiceDetail;
			newRow.LoadDefaults();

			return newRow;
		}
		
		/// <summary>
		/// Rebuilds m_taxAmount from the stored tax lines so SalesTaxAmount matches what was saved.
		/// When there are no tax lines it is zero.
		/// </summary>
		protected override void PostLoadInternal(KeyInfoBase keyInfo, DbOperationContext dbOperation)
		{
			base.PostLoadInternal(keyInfo, dbOperation);

			List<SalesInvoiceDetail> lines = null;
			int taxGroup = 0;

			GetSalesTaxLines(ref lines, ref taxGroup);

			if (lines.Count > 0)
			{
				Currency calculatedTax = 0;

				lines.ForEach(d =>
				{
					calculatedTax += d.Amount;
				});

				m_taxAmount = calculatedTax;
			}
			else
			{
				m_taxAmount = default(decimal);
			}
		}

		/// <summary>
		/// Collects the distinct non-exempt tax rate ids from the freight and from the normal
		/// non-main lines. Exactly one id sets SalesTaxCode. None gives an empty code unless tax
		/// was collected, and that case throws. More than one id always throws.
		/// </summary>
		protected void AssignTaxCode()
		{
			HashSet<Guid> taxRateIds = new HashSet<Guid>();

			if (BelviVanTaxRateIdForFreight != Guid.Empty && !BelviVanTaxRateBreakdownItem.IsTaxExempt(BelviVanTaxRateIdForFreight, BelviVanTaxRateBreakdownForFreight))
			{
				taxRateIds.Add(BelviVanTaxRateIdForFreight);
			}

			foreach (SalesInvoiceDetail item in TransactionDetails)
			{
				if (item.RowType == JrnlRowType.Normal && item.RowNumber > 0)
				{
					var detail = item as BelviVanSalesInvoiceDetail;
					if (detail != null && detail.BelviVanTaxRateId != Guid.Empty && !BelviVanTaxRateBreakdownItem.IsTaxExempt(detail.BelviVanTaxRateId, detail.BelviVanTaxRateBreakdown))
					{
						taxRateIds.Add(detail.BelviVanTaxRateId);
					}
				}
			}
			if (taxRateIds.Count == 1)
			{
				SalesTaxCode = DataMapping.IDConverter.GetTaxCodeIdFromTaxRateId(taxRateIds.First());
			}
			else
			{
				if (taxRateIds.Count == 0)
				{
					if (SalesTaxAmount != 0.00m)
					{
						//Tax is expected from invoice, but no suitable codes are defined?
						throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.InvoiceCannotFindSingleTaxCodeError));
					}

					SalesTaxCode = String.Empty;
				}
				else
				{
					if (taxRateIds.Count > 1)
					{
						//Tax is expected from invoice, but there is no SINGLE tax code, this is a original invoice issue.
						throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.InvoiceCannotFindSingleTaxCodeError));
					}
				}
			}
		}

		/// <summary>
		/// taxFlag stays -1 when the item record can't be loaded.
		/// </summary>
		protected bool GetItemTaxFlag(int recordNumber, out int taxFlag)
		{
			taxFlag = -1;

			var item = new InventoryItem();
			if (item.TryLoad(new KeyInfo<int>(recordNumber)))
			{
				taxFlag = (int)item.TaxFlag;
				return true;
			}
			return false;
		}


		/// <summary>
		/// Throws before any line changes if the company file has no exempt tax type. An exempt
		/// line keeps its item's own tax flag when that flag is non-taxable. Any other exempt line
		/// gets the first exempt type found.
		/// </summary>
		protected void MarkTaxExemptLines()
		{
			bool taxTypeFound = false;
			uint exemptTaxType = FirstExemptTaxFlag(ref taxTypeFound);

			if (!taxTypeFound)
			{
				//There were no exempt tax types in existance?
				throw new BelviVanException(new BelviVanDownloadStatus(BelviVanDownloadErrorType.MissingExemptTaxError));
			}

			foreach (SalesInvoiceDetail item in TransactionDetails)
			{
				//Normal invoice rows, not frieght or discount rows...
				if (item.RowType == JrnlRowType.Normal && item.RowNumber > 0)
				{
					var detail = item as BelviVanSalesInvoiceDetail;
					if (detail != null && detail.BelviVanTaxRateId != Guid.Empty && BelviVanTaxRateBreakdownItem.IsTaxExempt(detail.BelviVanTaxRateId, detail.BelviVanTaxRateBreakdown))
					{
						//Item used to calculate the original sales tax was zero...
						//BelviVan invoices do not assign a tax code to a line item, Zenvato does (special invoices)
						//However... sales invoices are based of off a set of default tax codes with known numbers.
						//So... we may already have the tax code mapped
						int taxFlag = 0;

						//But these tax codes are based off the item tax flag, which also includes a tax rate....
						//So the data mapping code needs to get  the item number and load the item lookup record
						//to see what the mapped tax flag might be...
						if (detail.ItemRecordNumber > 0 && GetItemTaxFlag(detail.ItemRecordNumber, out taxFlag))
						{
							//Since only the code is assigned, and there are 4 different taxing rates possible
							//there is no way of specifying (especially with tax exclusions) what the calculated
							//tax actually is. So if the value of the type is non-taxable, it's set to 
							//non-taxable. Otherwise the types are allocated sequentially by law jurisdiction 
							//order. So if the first tax might be X, it's not possible to set it to zero
							//when there is already a higher priority law jurisdiction with an exempt value
							//of zero (tax is 0%)
							if (!Sage.Zenvato.BusinessLogic.ARDefaults.Instance.SalesType[taxFlag].Taxable)
							{
								detail.SalesTaxType = (uint)taxFlag;
								continue;
							}
						}
						//We have to 'pick' a tax code here as well
						//We have to check all the 'other' line items to ensure that there isn't an already mapped tax
						//code use to calculate the NON ZERO total... and verify there is a tax code in the data file
						//that is declared to have a tax flag of NON TAXABLE...
						detail.SalesTaxType = exemptTaxType;
					}
				}
			}
		}

		/// <summary>
		/// Exempt lines are marked first so AssignTaxCode works on settled lines. Tax is then
		/// recalculated on the freight given as a positive figure, and adjusted to the collected
		/// amount held in m_taxAmount.
		/// </summary>
		protected void SalesTaxesfixup()
		{
			MarkTaxExemptLines();
			AssignTaxCode();

			UpdateTaxLines();

			this.CalculateSalesTax(-FreightAmount);
			this.AdjustSalesTaxForCollected(m_taxAmount);
		}
	}
}
