/*
 * Converts QuickBooks receipts-against-revenues documents into cash receipts. Each TranDocs row
 * becomes one CashReceipt, built by walking that document's TranLines rows as a chain that starts
 * at FirstTransaction and follows NextTransaction until it reaches 0. Each line is routed to sales
 * tax mapping or normal income mapping. Receipts that pass validation are added to the list,
 * renumbered and registered for deposit linking. CreateEntityList and ExtractTables must run
 * before MapDoc, TransactionCount and SaveEntityList, because those use the list and tables they
 * set.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;

using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public class ReceiptsRevenuesAdapter : TransactionImportAdapter
	{
		#region private members

		private CashReceiptList m_cashReceiptList;
		/// <summary>
		/// Static, so it is shared by every instance of this adapter. MapData resets it to 0 for
		/// each document, and it goes up by one for each detail added. It gives only a provisional
		/// RowNumber, which RenumberDisbtributionLines overwrites once the receipt is accepted.
		/// </summary>
		private static uint m_rowNum;
		private ReceiptsAgainstRevenuesDataSet m_receiptsAgainstRevenuesTypedDataSet;
		private ReceiptsAgainstRevenuesDataSet.TranDocsDataTable m_receiptsAgainstRevenuesTranDocsTable;
		private ReceiptsAgainstRevenuesDataSet.TranLinesDataTable m_receiptsAgainstRevenuesTranLinesTable;
		private ReceiptsAgainstRevenuesDataSet.TranLinksDataTable m_receiptsAgainstRevenuesTranLinksTable;
		#endregion

		#region constructors

		public ReceiptsRevenuesAdapter(): base()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// The name of the import adapter when it is running
		/// </summary>
		public override string ProgressName
		{
			get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.ProgressText"); }
		}

		public override string TransactionTypeName
		{
			get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.TransactionTypeName"); }
		}

		protected override int TransactionCount
		{
			// Counts header documents, not detail lines: one receipt is attempted per TranDocs
			// row, though rows that fail validation are not added.
			get { return m_receiptsAgainstRevenuesTranDocsTable.Count; }
		}

		/// <summary>The list of QuickBooksEntities that this adapter is dependent on.</summary>
		public override List<QuickBooksEntities> Dependencies
		{
			get
			{
                // Built once and then reused. The last three entries line up with the associated
                // tables MapDoc passes on: customer messages at 0, payment methods at 1, sales tax
                // at 2. The casts in MapNormalRow depend on that order.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.ReceiptsAgainstRevenues);
                    m_dependencies.Add(QuickBooksEntities.CustomerMessage);
                    m_dependencies.Add(QuickBooksEntities.PaymentMethods);
                    m_dependencies.Add(QuickBooksEntities.SalesTax);
                }
                return m_dependencies;
			}
		}

		protected override void CreateEntityList()
		{
			m_cashReceiptList = new Sage.Zenvato.BusinessLogic.Collections.CashReceiptList();
		}

		protected override void ExtractTables(DataSet transactionDataset)
		{
			// The cast throws InvalidCastException if the dataset is any other type, so the caller
			// must supply the typed receipts dataset.
			m_receiptsAgainstRevenuesTypedDataSet = (ReceiptsAgainstRevenuesDataSet)transactionDataset;
			m_receiptsAgainstRevenuesTranDocsTable = m_receiptsAgainstRevenuesTypedDataSet.TranDocs;
			m_receiptsAgainstRevenuesTranLinesTable = m_receiptsAgainstRevenuesTypedDataSet.TranLines;
			m_receiptsAgainstRevenuesTranLinksTable = m_receiptsAgainstRevenuesTypedDataSet.TranLinks;
		}

		/// <summary>
		/// returns the DocRowInfo struct for the element at index i
		/// </summary>
		/// <param name="i">the element index</param>
		/// <returns>DocRowInfo structure</returns>
		protected override DocRowInfo GetDocRowInfo(int i)
		{
			ReceiptsAgainstRevenuesDataSet.TranDocsRow dr = (ReceiptsAgainstRevenuesDataSet.TranDocsRow)(m_receiptsAgainstRevenuesTranDocsTable.Rows[i]);
			return new DocRowInfo(dr.Date, dr.DocumentNumber, dr.Key);
		}

		protected override void MapDoc(int i, params DataTable[] associatedData)
		{
			ReceiptsAgainstRevenuesDataSet.TranDocsRow drDoc = (ReceiptsAgainstRevenuesDataSet.TranDocsRow)(m_receiptsAgainstRevenuesTranDocsTable.Rows[i]);
			// Only the first three associated tables are forwarded, so at least three must be
			// supplied or indexing throws.
			MapData(drDoc, m_receiptsAgainstRevenuesTranLinesTable, m_receiptsAgainstRevenuesTranLinksTable, new DataTable[] { associatedData[0],
				associatedData[1],
				associatedData[2] });
		}

		protected override void SaveEntityList()
		{
			m_cashReceiptList.Save();
			// Publishes the saved list under this key after it has been saved.
			ZenvatoEntityAdapter.EntityListHash.Add("ReceiptsAgainstRevenues", m_cashReceiptList);
		}
		#endregion

		#region private methods

		private void MapData(ReceiptsAgainstRevenuesDataSet.TranDocsRow drDoc, ReceiptsAgainstRevenuesDataSet.TranLinesDataTable tranLinesTable, ReceiptsAgainstRevenuesDataSet.TranLinksDataTable tranLinksTable, params DataTable[] associatedData)
		{
			CashReceipt cashReceipt = new CashReceipt();
            // Validation is skipped while properties are filled, and defaults are loaded first so
            // the assignments below override them.
            cashReceipt.SkipPropertyLevelValidation = true;
            cashReceipt.LoadDefaults();
			
			// make sure the row number is always set to 0
			m_rowNum = 0;
            // The GL period is taken from the document date, so a date outside the known periods
            // yields whatever GetPeriodForDate returns for it.
            cashReceipt.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
			cashReceipt.TrxIsPosted = 0;

			//MapAddresses
			SetAddresses(cashReceipt.MainAddress
				, drDoc.Address1
				, drDoc.Address2
				, drDoc.Address3
				, drDoc.Address4
				, drDoc.Address5
				, drDoc.City, drDoc.State, drDoc.PostalCode);
			// The name is trimmed, cut to 39 characters, then trimmed again so the cut leaves no
			// trailing space; for example "  Acme Store  " becomes "Acme Store". A matched
			// customer replaces this name further down.
			cashReceipt.MainAddress.Name = drDoc.Address1.Trim().Head(39).Trim();

			// Make sure to trim Strings...

			// Map the Header - HDR RCPT
			cashReceipt.LedgerKey.Date = drDoc.Date;
			// Reference comes from DocumentNumber2 and ReceiptNum from DocumentNumber, each
			// through its own unique-reference generator.
			cashReceipt.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber2, drDoc.TransactionType, "Cash Receipt", drDoc.Date);
			cashReceipt.ReceiptNum = ReferenceFactory.ReceiptGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Cash Receipt", drDoc.Date);

			cashReceipt.Comment2 = drDoc.Memo.Trim().Head(2000).Trim();

			// Find the associated SalesInvoice [Key]...
			SalesInvoice salesInvoice = null;
			// Only the link whose key equals the document's FirstLink and points to a customer
			// invoice counts. GetSalesInvoicesForKey must return at least one invoice here,
			// because indexing an empty list throws.
			foreach (ReceiptsAgainstRevenuesDataSet.TranLinksRow drTranLink in tranLinksTable.Select("DocumentFrom = " + drDoc.Key))
			{

				if ((drDoc.FirstLink == drTranLink.Key) && (drTranLink.TransactionTypeTo == "CustInvc"))
				{
					List<SalesInvoice> salesInvoices = GetSalesInvoicesForKey(drTranLink.DocumentTo);
					salesInvoice = salesInvoices[0];
				}
			}

			DataRow[] drCustomerMessages =
				associatedData[0].Select("Key = " + drDoc.CustomerMessage);
			if (drCustomerMessages.Length > 0)
			{
				CustomerMessageDataSet.CustomerMessageRow drCustomerMessage =
					(CustomerMessageDataSet.CustomerMessageRow)drCustomerMessages[0];
			}

			// Tax state is carried from line to line. A TaxGroup line sets the code, and later
			// lines with no item type take tax authorities from that code in order, using the
			// running row number.
			SalesTaxCode salesTaxCode = null;
			int salesTaxAuthorityRowNumber = 0;
			int transactionRowIndex = drDoc.FirstTransaction;
			// The loop ends at a NextTransaction of 0, or at a key with no line, which is logged;
			// the lines already mapped are kept.
			while (transactionRowIndex != 0)
			{
				DataRow[] drLines = tranLinesTable.Select("Key = " + transactionRowIndex);
				if (drLines.Length > 0)
				{
					// first check the transaction type
					ReceiptsAgainstRevenuesDataSet.TranLinesRow drLine =
				   (ReceiptsAgainstRevenuesDataSet.TranLinesRow)drLines[0];

					CashReceiptDetail cashReceiptDetail = new CashReceiptDetail();
                    cashReceiptDetail.SkipPropertyLevelValidation = true;
                    cashReceiptDetail.LoadDefaults();
					// Make Sure to trim Strings...
					cashReceiptDetail.RowDate = drLine.Date;
					// A line flagged "T" is the receipt's own line. It resets the tax state and
					// sets the deposit GL account (falling back to the default income account),
					// the amount and, for a customer entity, the customer and its business
					// address. It still falls through to the routing below, so it can also become
					// a detail row.
					if (drLine.DocumentMain == "T")
					{
						salesTaxCode = null;
						salesTaxAuthorityRowNumber = 0;
						cashReceipt.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
						if (drLine.EntityType == "CustJob")
						{
							Customer mappedCustomer = GetCustomerForKey((int)drLine.Entity, true); // Attempt to use the current addresses...
							if (mappedCustomer != null)
							{
								cashReceipt.LedgerKey.RecordNumber = mappedCustomer.RecordNumber;
								NameAndAddress address = mappedCustomer.Addresses.GetByTypeCode(CustomerAddressType.BUSINESS).AddressData;
								SetAddresses(cashReceipt.MainAddress
									, address.Address1
									, address.Address2
									, address.City, address.State, address.Zip);
								cashReceipt.MainAddress.Name = address.Name;
								cashReceipt.Description = address.Name;
							}
						}
						cashReceipt.MainAmount = drLine.Amount;
					}

					// Lines with no account are mapped as tax rows only when they are TaxGroup
					// lines; any other line is skipped by moving to the next key.
					if (drLine.Account == 0) // It's a sales tax or a tax sales...
					{
						if (drLine.ItemType == "TaxGroup") // sales tax group...
						{
							MapSalesTaxRow(drLine, cashReceiptDetail, cashReceipt, ref salesTaxCode, ref salesTaxAuthorityRowNumber);
							cashReceipt.CashReceiptDetails.Add(cashReceiptDetail);

							++m_rowNum;
							transactionRowIndex = drLine.NextTransaction;
						}
						else
						{
							transactionRowIndex = drLine.NextTransaction;
						}
					}
					else if (drLine.ItemType == "TaxItem" || (drLine.EntityType == "Vendor"))
					{
						// When the document has a tax group line, tax item and vendor lines are
						// skipped, and an empty tax distribution is created after validation
						// instead.
						if (TransactionHasTaxGroupLineItem(drDoc.Key))
						{
							transactionRowIndex = drLine.NextTransaction;
						}
						else
						{
							transactionRowIndex = MapSalesTaxRow(drLine, cashReceiptDetail, cashReceipt, ref salesTaxCode, ref salesTaxAuthorityRowNumber);
							cashReceipt.CashReceiptDetails.Add(cashReceiptDetail);

							++m_rowNum;
						}
					}
					else
					{
						// The returned key may skip past lines, because MapNormalRow can hand off
						// to GetNextNormalRow.
						transactionRowIndex = MapNormalRow(drLine, tranLinesTable, cashReceiptDetail, cashReceipt, associatedData, JrnlRowType.Income, salesInvoice);
					}
				}
				else
				{
					QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.Conversion,
						ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.DetailRowNotMapped.LogErrorText"),
						transactionRowIndex);
					break;
				}

			}

            SetUnnamedCashReceipt(cashReceipt);
			// Strings are truncated before validation. A receipt that fails validation is not
			// added, linked or logged here.
			ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt); //First Truncate
            if (ValidateTransaction(cashReceipt))
            {
                QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.HeaderRow.LogInfoText"),
                    drDoc.Key,
                    cashReceipt.LedgerKey.RecordNumber,
                    cashReceipt.GLAcntNumber,
                    cashReceipt.MainAmount);
                m_cashReceiptList.Add(cashReceipt);
                // Must check for TxDetailList not Txn...
                if (TransactionHasTaxGroupLineItem(drDoc.Key))
                {
                    ReceiptsInvoicesAdapter.CreateEmptySalesTaxDistribution(cashReceipt);
                }
                // Renumbering comes after every detail, including the tax distribution, has been
                // added. Deposit linking is left until the receipt is in the list.
                RenumberDisbtributionLines(cashReceipt);

                // Add this row to the deposit linking to single use, can't use it in linking multi use.
                // need to do this after all validation is done and record is accepted in the list....
                DepositsReceiptsLinking.Instance.AddReceipt(cashReceipt);
            }
		}

		private int MapSalesTaxRow(ReceiptsAgainstRevenuesDataSet.TranLinesRow drLine, CashReceiptDetail cashReceiptDetail, CashReceipt cashReceipt, ref SalesTaxCode salesTaxCode, ref int salesTaxAuthorityRowNumber)
		{
			// Starts as a SalesTax row; a customer TaxGroup line changes it to Income below.
			cashReceiptDetail.RowDate = drLine.Date;
			cashReceiptDetail.RowNumber = m_rowNum;
			cashReceiptDetail.RowType = JrnlRowType.SalesTax;

			SalesTaxAuthority salesTaxAuthority = null;
			// Three cases. A customer tax group sets the receipt's tax code. A tax item sets both
			// the code and the authority. Any other line takes the next authority from the current
			// code or, failing that, looks one up by memo text.
			if (drLine.ItemType == "TaxGroup" && drLine.EntityType == "CustJob")
			{
				salesTaxCode = GetSalesTaxCodeForKey((int)drLine.Item);
				if (salesTaxCode != null)
				{
					cashReceipt.SalesTaxCode = salesTaxCode.ID;
				}
				cashReceiptDetail.RowType = JrnlRowType.Income;
			}
			else if (drLine.ItemType == "TaxItem")
			{
				salesTaxAuthority = GetSalesTaxAuthorityForKey((int)drLine.Item);
				if (salesTaxAuthority != null)
				{
					cashReceipt.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);
					if (drLine.Amount != 0 && cashReceipt.SalesTaxCode.Length == 0)
					{
					}

					cashReceiptDetail.TaxAuthorityCode = salesTaxAuthority.ID;
				}
			}
			else // lookup the stax authority from the alternate source
			{
				if (salesTaxCode != null)
				{
					// Post-increment means the first such line uses authority 0 of the code, the
					// next uses 1, and so on, until the next document line resets the counter.
					cashReceiptDetail.TaxAuthorityCode = salesTaxCode.GetTaxAuthorityCode(salesTaxAuthorityRowNumber++);
				}
				else
				{
					QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion,
						String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText"),
									  drLine.Key,
									  drLine.Memo));
					// The dictionary is keyed by description, so the memo is cut to 30 characters
					// to match. A missing key is caught below, and the detail keeps no tax
					// authority.
					string salesTaxAuthorityDescription = drLine.Memo.Trim().Head(30).Trim();
					try
					{
						salesTaxAuthority = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[salesTaxAuthorityDescription];
						cashReceipt.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);
						if (drLine.Amount != 0 && cashReceipt.SalesTaxCode.Length == 0)
						{
						}
						cashReceiptDetail.TaxAuthorityCode = salesTaxAuthority.ID;
					}
					catch (KeyNotFoundException)
					{
					}
				}
			}

			// An account of 0 falls back to the default income account, as
			// GetAccountRecordNumberForKey is given that number as its default.
			cashReceiptDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
			cashReceiptDetail.RowDescription = drLine.Memo.Trim().Head(160).Trim();
			if (salesTaxAuthority != null)
			{
				// A found authority's description overrides the memo text set just above.
				cashReceiptDetail.RowDescription = salesTaxAuthority.Description; // Use the stax authority description
			}
			cashReceiptDetail.Amount = drLine.Amount;
			
			QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion,
				string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.MapSalesTaxRow.LogInfoText"),
							  drLine.Key,
							  drLine.Date,
							  cashReceiptDetail.RowType,
							  cashReceiptDetail.RowNumber,
							  cashReceiptDetail.ItemRecordNumber,
							  cashReceiptDetail.GLAcntNumber,
							  drLine.Amount,
							  cashReceiptDetail.Amount));
			// Always advances to the directly linked next line.
			return drLine.NextTransaction;
		}

		/// <summary>
		/// Renumber the rows from 0
		/// </summary>
		private void RenumberDisbtributionLines(CashReceipt cashReceipt)
		{
			// Sorting first means the new numbers follow the row-number and sales-tax order; three
			// details end up numbered 0, 1 and 2.
			cashReceipt.CashReceiptDetails.Sort(new SortTransactionDetailByRowNumberAndSalesTax());
			for (int rowNum = 0; rowNum < cashReceipt.CashReceiptDetails.Count; rowNum++)
			{
				cashReceipt.CashReceiptDetails[rowNum].RowNumber = (uint)rowNum;
			}
		}

		private int MapNormalRow(ReceiptsAgainstRevenuesDataSet.TranLinesRow drLine,
								 ReceiptsAgainstRevenuesDataSet.TranLinesDataTable tranLinesTable,
								 CashReceiptDetail cashReceiptDetail,
								 CashReceipt cashReceipt,
								 DataTable[] associatedData,
								 JrnlRowType journalRowType,
								 SalesInvoice salesInvoice)
		{
			// Uses the shared counter, so the first detail of a document is row 0.
			cashReceiptDetail.RowNumber = m_rowNum;

			// MapData always passes Income, so the default branch applies there; the COGS and
			// Inventory cases take their GL account from those accounts instead.
			switch (journalRowType)
			{
				case JrnlRowType.CostOfGoodsSold:
					Account accountCOGS = GetAccountForKey(drLine.AccountCOGS);
					if (accountCOGS != null)
					{
						cashReceiptDetail.GLAcntNumber = accountCOGS.GLAccountNumber;
					}
					cashReceiptDetail.RowType = JrnlRowType.CostOfGoodsSold;
					break;
				case JrnlRowType.Inventory:
					Account accountAsset = GetAccountForKey(drLine.AccountAsset);
					if (accountAsset != null)
					{
						cashReceiptDetail.GLAcntNumber = accountAsset.GLAccountNumber;
					}
					cashReceiptDetail.RowType = JrnlRowType.Inventory;
					break;
				default:
					cashReceiptDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
					cashReceiptDetail.RowType = JrnlRowType.Income;
					break;
			}

			if (drLine.EntityType == "CustJob")
			{
				Job job = GetJobForKey((int)drLine.Entity);
				if (job != null)
				{
					cashReceiptDetail.JobRecordNumber = job.RecordNumber;
				}
			}
			if (salesInvoice != null)
			{
				cashReceiptDetail.LinkToAnotherTrx = salesInvoice.PostOrder;
				// Every row links to the invoice's PostOrder, but only rows numbered 1 or above
				// carry the invoice reference.
				if (cashReceiptDetail.RowNumber >= 1)
				{
					cashReceiptDetail.InvNumForThisTrx = salesInvoice.Reference;
				}
			}

			if (drLine.Item != 0)
			{
				InventoryItem inventoryItem = GetInventoryItemForKey((int)drLine.Item);
				if (inventoryItem != null)
				{
					cashReceiptDetail.ItemRecordNumber = inventoryItem.RecordNumber;
				}
			}
			cashReceiptDetail.RowDescription = drLine.Memo.Trim().Head(160).Trim();
			// Quantities are stored as absolute values, so an item count of -3 becomes 3.
			cashReceiptDetail.StockingQuantity = cashReceiptDetail.Quantity = Math.Abs(drLine.ItemCount);

			string unitPrice = drLine.UnitPrice;
			if (unitPrice != string.Empty)
			{
				// A percent sign is removed before conversion, so "7.5%" becomes 7.5.
				// Convert.ToDecimal uses the current culture and throws on text that is not
				// numeric.
				unitPrice = unitPrice.Replace("%", "");
				cashReceiptDetail.StockingUnitPrice = cashReceiptDetail.UnitPrice = Convert.ToDecimal(unitPrice);
			}

			cashReceiptDetail.Amount = drLine.Amount;

			if (drLine.ItemType == "TaxItem" || drLine.ItemType == "TaxGroup")
			{
				// The item type text itself, cut to 8 characters, is used as the code; "TaxGroup"
				// is exactly 8.
				cashReceiptDetail.TaxAuthorityCode = drLine.ItemType.Trim().Head(8).Trim();
				cashReceipt.SalesTaxCode = drLine.ItemType.Trim().Head(8).Trim();
			}

			DataRow[] dataRows;
			// Each normal line overwrites the receipt's payment method, so the last line with a
			// match wins.
			dataRows = associatedData[1].Select("Key = " + drLine.PaymentMethod);
			if (dataRows.Length > 0)
			{
				PaymentMethodsDataSet.PaymentMethodsRow drPaymentMethod = (PaymentMethodsDataSet.PaymentMethodsRow)dataRows[0];
				cashReceipt.PaymentMethod = drPaymentMethod.Name;
			}
			dataRows = associatedData[2].Select("Key = " + drLine.SalesTaxKey);
			if (dataRows.Length > 0)
			{
				//Ignore DescriptionName for now...
				SalesTaxDataSet.SalesTaxRow drSalesTax = (SalesTaxDataSet.SalesTaxRow)dataRows[0];
				// Only "T" counts as taxable; any other value, including empty, is non-taxable.
				if (drSalesTax.Taxable == "T") //Taxable
				{
					cashReceiptDetail.SalesTaxType = (uint)SalesTaxType.Taxable;
				}
				else //NonTaxable
				{
					cashReceiptDetail.SalesTaxType = (uint)SalesTaxType.NonTaxable;
				}
			}

			QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion,
				string.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsRevenue.DetailRow.LogInfoText"),
							  drLine.Key,
							  cashReceiptDetail.RowNumber,
							  cashReceiptDetail.ItemRecordNumber,
							  cashReceiptDetail.GLAcntNumber,
							  drLine.Amount,
							  cashReceiptDetail.Amount));
			cashReceipt.CashReceiptDetails.Add(cashReceiptDetail);

			// The counter advances only after the detail is added, keeping row numbers contiguous.
			++m_rowNum;
			// only process for NonTax GL Account...
			if (drLine.AccountAsset == 0 &&
				drLine.AccountCOGS == 0 &&
				drLine.DebitCOGS == 0)
			{
				return drLine.NextTransaction;
			}
			// Lines with an asset account, a COGS account or a DebitCOGS value let
			// GetNextNormalRow choose the next key from the table instead of following the direct
			// link.
			return GetNextNormalRow(drLine.NextTransaction, tranLinesTable);
		}
		#endregion
	}
}
