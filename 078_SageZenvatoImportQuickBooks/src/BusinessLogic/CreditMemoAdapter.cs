using System;
using System.Collections.Generic;
using System.Data;
 
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
 
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	public class CreditMemoAdapter : TransactionImportAdapter
	{
		private Dictionary<int, CustomerCreditMemo> m_keyToCreditMemoDictionary;
		private CustomerCreditMemoList m_customerCreditMemoList;
		private Customer m_creditMemoCustomer;
		/// <summary>
		/// This is static, so all adapter instances share one counter. MapData resets it at the
		/// start of each memo, so two memos must not be mapped at the same time.
		/// </summary>
		private static uint m_rowNum;  // static so that the method MapData and methods that it calls can access
		#region Imported Tables
		private CreditMemosDataSet m_typedDataSet;
		private CreditMemosDataSet.TranDocsDataTable m_tranDocsTable;
		private CreditMemosDataSet.TranLinesDataTable m_tranLinesTable; 
		private CreditMemosDataSet.TranLinksDataTable m_tranLinksTable;
		#endregion

		public CreditMemoAdapter()
		{
			m_keyToCreditMemoDictionary = new Dictionary<int, CustomerCreditMemo>(); 
		}

		#region Properties

		public override string ProgressName
		{
			get { return ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.ProgressText" ); }
		}

		public override string TransactionTypeName
		{
			get { return ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.TransactionTypeName" ); }
		}

		protected override int TransactionCount
		{
			get { return m_tranDocsTable.Count; }
		}
		public override List<Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities> Dependencies
		{
			get
			{
				// The list is built once, on first access, and then reused.
				if ( m_dependencies == null )
				{
					m_dependencies = new List<QuickBooksEntities>();
					m_dependencies.Add( QuickBooksEntities.CreditMemos );
					m_dependencies.Add( QuickBooksEntities.PaymentTerms );
					m_dependencies.Add( QuickBooksEntities.CustomerMessage );
					m_dependencies.Add( QuickBooksEntities.SalesTax );
				}
				
				return m_dependencies;
			}
		}

		#endregion

		/// <summary>
		/// Creates list to hold customer credit memos
		/// </summary>
		protected override void CreateEntityList()
		{
			m_customerCreditMemoList = new CustomerCreditMemoList();
		}

		/// <summary>
		/// Extracts the credit memo tables from the dataset and stores them for future use
		/// </summary>
		/// <param name="transactionDataset">dataset containing the credit memo data</param>
		protected override void ExtractTables(DataSet transactionDataset)
		{
			// The cast throws InvalidCastException if the dataset is not a CreditMemosDataSet.
			m_typedDataSet = (CreditMemosDataSet)transactionDataset;
			m_tranDocsTable = m_typedDataSet.TranDocs;
			m_tranLinesTable = m_typedDataSet.TranLines; 
			m_tranLinksTable = m_typedDataSet.TranLinks;
		}

		/// <summary>
		/// Method that returns info from the document row that the RenumberDescriptionTransactions can use to find rows that need to
		/// have matching description happen on the line level
		/// </summary>
		/// <param name="i">index into the doc level table</param>
		/// <returns></returns>
		protected override TransactionImportAdapter.DocRowInfo GetDocRowInfo( int i )
		{
			CreditMemosDataSet.TranDocsRow drDoc = (CreditMemosDataSet.TranDocsRow)m_tranDocsTable.Rows[i];
			return new TransactionImportAdapter.DocRowInfo( drDoc.Date, drDoc.DocumentNumber, drDoc.Key );
		}

		/// <summary>
		/// Method used map credit memo rows from QB to Zenvato. If an entity is not known, it is asked for.
		/// Credit memos before going into the list of credit memos that will go in Zenvato are checked for validity
		/// (GL, JrnlProj, Slsrep, SlsTxCd, Item, Customer, Building, Cash)
		/// </summary>
		/// <param name="i">index into the doc row</param>
		/// <param name="associatedData">the rest of the tables in the same order as the GetDependencies array</param>
		protected override void MapDoc( int i, params DataTable[] associatedData )
		{
			CreditMemosDataSet.TranDocsRow drDoc = ( CreditMemosDataSet.TranDocsRow )m_tranDocsTable.Rows[ i ];
			// associatedData must arrive in the order payment terms, customer messages, then sales
			// tax. Each one is cast by position.
			PaymentTermsDataSet.PaymentTermsDataTable paymentTermsTable = ( PaymentTermsDataSet.PaymentTermsDataTable )associatedData[ 0 ];
			CustomerMessageDataSet.CustomerMessageDataTable customerMessageTable = ( CustomerMessageDataSet.CustomerMessageDataTable )associatedData[ 1 ];
			SalesTaxDataSet.SalesTaxDataTable salesTaxTable = ( SalesTaxDataSet.SalesTaxDataTable )associatedData[ 2 ];

			//acquire a fresh CreditMemo
			MapData( drDoc, paymentTermsTable, customerMessageTable, salesTaxTable );
		}

		/// <summary>
		/// saves credit memo list to the database and adds it to the global list of entities
		/// </summary>
		protected override void SaveEntityList()
		{
			m_customerCreditMemoList.Save();
			EntityListHash.Add( @"CreditMemos", m_customerCreditMemoList );
			EntityKeyMappings.Add( @"CreditMemos", m_keyToCreditMemoDictionary );
		}

		#region Core Method

		/// <summary>
		/// maps the credit memo document rows, and detail rows to Zenvato equivalent
		/// </summary>
		/// <param name="drDoc">credit memo document row in collection of credit memo documents</param>
		/// <param name="paymentTermsTable">table that contains payment terms</param>
		/// <param name="customerMessageTable">table that contains customer messages</param>
		/// <param name="salesTaxTable">table that contains sales taxes</param>
		private void MapData(
			CreditMemosDataSet.TranDocsRow drDoc,
			PaymentTermsDataSet.PaymentTermsDataTable paymentTermsTable,
			CustomerMessageDataSet.CustomerMessageDataTable customerMessageTable,
			SalesTaxDataSet.SalesTaxDataTable salesTaxTable )
		{
			//create a new client credit memo object: jrnlcm
			CustomerCreditMemo customerCreditMemo = new CustomerCreditMemo();
			customerCreditMemo.SkipPropertyLevelValidation = true;	
			customerCreditMemo.LoadDefaults();

			// Restart the detail row counter for every memo. MapSalesTaxRow and MapNormalRow copy
			// it into RowNumber, and it only goes up after a detail is added to the memo.
			m_rowNum = 0;

			//find period for date
			customerCreditMemo.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate( drDoc.Date );
			
            customerCreditMemo.TrxIsPosted = 0;

            // Set the addresses to be the header address (4) and ship-to (9).
			SetAddresses( customerCreditMemo.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3,
				drDoc.Address4, drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode );
			// The name lengths are 50 for the main address and 39 for the ship-to. Text is trimmed
			// before and after cutting, so no padding is left at the cut point.
			customerCreditMemo.MainAddress.Name = StringUtilities.Head( drDoc.Address1.Trim(), 50 ).Trim();

			SetAddresses( customerCreditMemo.ShipTo, drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3,
				drDoc.CompanyAddress4, drDoc.CompanyAddress5, drDoc.CompanyCity, drDoc.CompanyState, drDoc.CompanyPostalCode );
			customerCreditMemo.ShipTo.Name = StringUtilities.Head( drDoc.CompanyAddress1.Trim(), 39 ).Trim();

			//LedgerKey properties: JrnlCM.CusNum lookup customer so data can be confirmed.
			customerCreditMemo.LedgerKey.Date = drDoc.Date;

			customerCreditMemo.LastActivityDate = drDoc.Date;
			customerCreditMemo.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.
				GenerateUniqueReferenceAndLog( drDoc.DocumentNumber, drDoc.TransactionType, TransactionTypeName,
				drDoc.Date );

			customerCreditMemo.PurchOrder = StringUtilities.Head( drDoc.DocumentNumber2.Trim(), 20 ).Trim();

            // see if we have terms information.  Since we're creating the terms
            //   table ourselves, this isn't an error.
			DataRow[] rowarray = paymentTermsTable.Select( "Key = " + drDoc.Terms );
			if ( rowarray.Length != 0 )
			{
				PaymentTermsDataSet.PaymentTermsRow row = ( PaymentTermsDataSet.PaymentTermsRow )rowarray[ 0 ];
				customerCreditMemo.TermsDescription = StringUtilities.Head( row.Name.Trim(), 39 ).Trim();
			}

            // see if we have any message text to use
			rowarray = customerMessageTable.Select( "Key = " + drDoc.CustomerMessage );
			if ( rowarray.Length != 0 )
			{
				CustomerMessageDataSet.CustomerMessageRow row = ( CustomerMessageDataSet.CustomerMessageRow )rowarray[ 0 ];
				customerCreditMemo.Comment = StringUtilities.Head( row.Name.Trim(), 2000 ).Trim();
			}
			customerCreditMemo.PrintCommentAtEnd = 1;  //set the comments of the end of the credit memo

			// An unknown sales rep leaves the default employee record number.
			Employee employee = GetEmployeeForKey( drDoc.SalesRepKey );
			if ( employee != null )
				customerCreditMemo.EmpRecordNumber = employee.RecordNumber;

			customerCreditMemo.Comment2 = StringUtilities.Head( drDoc.Memo.Trim(), 2000 ).Trim();

			// the following variables are used when setting up the tax authority for the credit memo row.
			// These variables are used when we get a row that doesn't have a tax authority currency, but does have a salesTaxSubtotal
			// So we need to look ahead one and get the tax rate to pair with the subtotal for an accurate credit memo
			SalesTaxCode salesTaxCode = null;
			// This count is needed to get the next Tax Authority code
			int salesTaxAuthorityRowNumber = 0;

			//find the beginning of the transactions
			int nextTransaction = drDoc.FirstTransaction;
			while ( nextTransaction != 0 )
			{
				// Lines form a linked list through NextTransaction, and 0 ends it. A missing key
				// is logged and stops the walk, which leaves the memo with only the lines mapped
				// so far.
				DataRow[] matchingRows = m_tranLinesTable.Select( "Key = " + nextTransaction );
				if ( matchingRows.Length != 0 )
				{
					CreditMemosDataSet.TranLinesRow drLine = ( CreditMemosDataSet.TranLinesRow )matchingRows[ 0 ];

					// jrnlcmdets
					CustomerCreditMemoDetail detail = new CustomerCreditMemoDetail();
					detail.SkipPropertyLevelValidation = true;	
					detail.LoadDefaults();

					detail.RowDate = drLine.Date;

					//3 possible cases follow, and one not well handled case for existing invoices will not be created
					// 1)Header Row	
					if ( drLine.DocumentMain == "T" )
					{
						// reset the following variables just for good measure.
						salesTaxCode = null;
						// Each header row starts a new tax group, so authority lookups begin again
						// at index 0.
						salesTaxAuthorityRowNumber = 0;

						//JrnlCM.GLAcntNumber lookup Account
						customerCreditMemo.GLAcntNumber = GetAccountRecordNumberForKey( ( int )drLine.Account,
							DefaultQBAccountNumbers.Instance.IncomeAccountNumber );

						//jrnlcm.cusnum
						if ( drLine.EntityType == "CustJob" )
						{
							// A customer found here supplies both the memo description and the
							// header detail's description, taken from the customer's main address.
							Customer customer = GetCustomerForKey( ( int )drLine.Entity, true );
							if ( customer != null )
							{
								customerCreditMemo.LedgerKey.RecordNumber = customer.RecordNumber;
								m_creditMemoCustomer = customer;

								Address mainCustomerAddress = customer.Addresses.GetByTypeCode( CustomerAddressType.MainAddress );
								customerCreditMemo.Description = mainCustomerAddress.Name;
								detail.RowDescription = mainCustomerAddress.Name;  //JrnlCMDets.Desc
							}

						}

						//JrnlCM.MainAmt:
						customerCreditMemo.MainAmount = drLine.Amount;
					}
					// 2)account 0 tax rows.  
					if ( drLine.Account == 0 )
					{
						// TaxGroup rows fall through and get added as a detail. Other account 0
						// rows are skipped entirely and add no detail.
						if ( drLine.ItemType == "TaxGroup" )
						{
							// tax group rows contain the sales tax code that we need to attach to
							//   the transaction.
							MapSalesTaxRow( drLine, detail, customerCreditMemo, ref salesTaxCode, ref salesTaxAuthorityRowNumber );
							// MapSalesTaxRow's return value is not used here. Both branches move
							// to the same next line.
							nextTransaction = drLine.NextTransaction;
						}
						else
						{
							nextTransaction = drLine.NextTransaction;
							continue;
						}
					}

					//3)everything else
					else
					{
						if ( drLine.ItemType == "TaxItem" || drLine.EntityType == "Vendor" )
						{
							//they've a tax group row for this tax, let that row put in the Credit Memo dist lines.
							if ( TransactionHasTaxGroupLineItem( drDoc.Key ) )
							{
								nextTransaction = drLine.NextTransaction;
								continue;
							}

							// if we get here, the invoice is for tax only, with no earlier
							//   grouping row—we can treat it as a normal invoice.
							nextTransaction = MapSalesTaxRow( drLine, detail, customerCreditMemo, ref salesTaxCode, ref salesTaxAuthorityRowNumber );
						}
						else
						{
							//must be a transaction row 
							nextTransaction = MapTrackedRows( drLine, detail, customerCreditMemo, salesTaxTable );
						}
					}

					// 4)Add line item to colleciton and close of row mapping
					customerCreditMemo.CreditMemoDetails.Add( detail );
					m_rowNum++;
				}
				else
				{
					QuickBooksConversionLogFile.Instance.ErrorFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.DetailRowNotMapped.LogErrorText" ), nextTransaction );
					break;
				}
			}

			// The memo goes into the key map before validation, so memos that are rejected or have
			// no customer are still findable by key. Dictionary.Add throws ArgumentException if
			// the same document key is mapped twice.
			m_keyToCreditMemoDictionary.Add( drDoc.Key, customerCreditMemo );
            
			// The details get sorted and renumbered from 0 after the walk is done. RowNumber
			// values given during mapping only set the starting order for the sort.
			RenumberSalesTaxDisbtributions( customerCreditMemo );

			// A memo whose header row never resolved a customer is only logged. It is not
			// validated, saved or added to the list.
			if ( customerCreditMemo.LedgerKey.RecordNumber != 0 )
			{
				ZenvatoEntityAdapter.TruncateStringProperties( customerCreditMemo );
				if ( ValidateTransaction( customerCreditMemo ) )
				{
					QuickBooksConversionLogFile.Instance.InfoFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.HeaderRow.LogInfoText" ), drDoc.Key, customerCreditMemo.LedgerKey.RecordNumber, customerCreditMemo.GLAcntNumber, customerCreditMemo.MainAmount );

					// See if this credit memo has refund links (AKA, the credit memo and the invoice record as two separate invoices) and does not link to an existing invoice
					//This dicitonary contains a list because it is possible that a refund link was applied to two detail rows for the same invoice
					Dictionary<List<SalesInvoice>, decimal> linksToInvoices = new Dictionary<List<SalesInvoice>, decimal>();
					CreditMemosDataSet.TranLinksDataTable drTranLinks = m_tranLinksTable;
					DataRow[] tranLinkRows = drTranLinks.Select( @"DocumentFrom = " + drDoc.Key );
					for ( int j = 0; j < tranLinkRows.Length; j++ )
					{
						CreditMemosDataSet.TranLinksRow tranLinkRow = ( CreditMemosDataSet.TranLinksRow )tranLinkRows[ j ];
						// Sales Invoice: 6
						if ( tranLinkRow.TransactionTypeTo == RepresentativeQBTransactionTypes.Sales_Invoice.ToString() )
						{
							//get all invoices linked to this credit memo check
							List<SalesInvoice> linkedSI = GetSalesInvoicesForKey( tranLinkRow.DocumentTo );
							if ( linkedSI != null )
							{
								// The key is the List instance, so ContainsKey compares
								// references. A link is only dropped as a duplicate when
								// GetSalesInvoicesForKey hands back the same list object. When it
								// is skipped, only the first link's amount for that list is kept.
								if ( !linksToInvoices.ContainsKey( linkedSI ) )
								{
									linksToInvoices.Add( linkedSI, tranLinkRow.Amount );
								}
							}
						}
					}

					//get rid of any truncated trimmed and trailing spaces again just to make sure.
					if ( linksToInvoices.Count > 0 )
					{
						ZenvatoEntityAdapter.TruncateStringProperties( customerCreditMemo );
						customerCreditMemo.Save();
						CreatePlaceholderReceiptLinkingInvoices( customerCreditMemo, linksToInvoices );
					}
					else
					{
						m_customerCreditMemoList.Add( customerCreditMemo );
					}

					#region SalesInvoiceRollUp

					DataRow[] salesinvoice_row;
					//get all sales invoice links
					salesinvoice_row = m_tranLinksTable.Select( @"DocumentFrom = " + drDoc.Key );
					for ( int j = 0; j < salesinvoice_row.Length; j++ )
					{
						CreditMemosDataSet.TranLinksRow tranLinkRow = ( CreditMemosDataSet.TranLinksRow )salesinvoice_row[ j ];
						// Sales Invoice: 6
						if ( tranLinkRow.TransactionTypeTo != RepresentativeQBTransactionTypes.Sales_Invoice.ToString() ||
							GetSalesInvoicesForKey( tranLinkRow.DocumentTo ) == null )
						{
							Dictionary<int, decimal> invoiceRollUp;
							if ( ZenvatoEntityAdapter.SalesInvoiceRollUpDictionary.ContainsKey( customerCreditMemo.LedgerKey.RecordNumber ) )
							{
								invoiceRollUp = ( Dictionary<int, decimal> )ZenvatoEntityAdapter.SalesInvoiceRollUpDictionary[ customerCreditMemo.LedgerKey.RecordNumber ];
								// Per customer, only the first amount seen for a given DocumentTo
								// is kept. Later links to the same document are ignored.
								if ( !invoiceRollUp.ContainsKey( tranLinkRow.DocumentTo ) )
								{
									invoiceRollUp.Add( tranLinkRow.DocumentTo, tranLinkRow.Amount );
								}
							}
							else
							{
								invoiceRollUp = new Dictionary<int, decimal>();
								invoiceRollUp.Add( tranLinkRow.DocumentTo, tranLinkRow.Amount );
								ZenvatoEntityAdapter.SalesInvoiceRollUpDictionary.Add( customerCreditMemo.LedgerKey.RecordNumber, invoiceRollUp );
							}
						}
					} // End Check of SalesInvoice
					#endregion
				}
			}
			else
			{
				QuickBooksConversionLogFile.Instance.ErrorFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.KeyNotMapped.LogErrorText" ), drDoc.Key );
			}
		} // mapdata

		private void RenumberSalesTaxDisbtributions( CustomerCreditMemo creditMemo )
		{
			//First sort it using our localized version of the sort.  This will put us in the proper order to justify the rows per type and then
			// after that the sales tax authority
			creditMemo.CreditMemoDetails.Sort( new SortTransactionDetailByRowNumberAndSalesTax() );

			// Reset the row numbers to the sorted order
			for ( int i = 0; i < creditMemo.CreditMemoDetails.Count; i++ )
			{
				// Row numbers run from 0 up to Count - 1, in the sorted order.
				creditMemo.CreditMemoDetails[ i ].RowNumber = ( uint )i;
			}
		}

		/// <summary>
		/// Method that takes the row and determines how to disburse the value to the line item.  Can manifest itself in either the Taxable or NonTaxable subtotal column
		///  This method needs access to SalesInvoiceDetail, SalesInvoice, and the various URS lookups.
		/// </summary>
		/// <param name="drLine">Row being mapped</param>
		/// <param name="creditMemoDetail">Credit Memo Detail being populated</param>
		/// <param name="creditMemo">CreditMemo header containing the SalesTaxCode</param>
		/// <param name="salesTaxCode">Sales Tax Code for this tax authority</param>
		/// <param name="salesTaxAuthorityRowNumber">This differs from the RowNumber, it is a sequence count used for getting the corresponding tax authority code</param>
		/// <returns>The next row to map, which differs from the current row.</returns>
		private int MapSalesTaxRow( CreditMemosDataSet.TranLinesRow drLine, CustomerCreditMemoDetail creditMemoDetail, CustomerCreditMemo creditMemo, ref SalesTaxCode salesTaxCode, ref int salesTaxAuthorityRowNumber )
		{
			creditMemoDetail.RowDate = drLine.Date;
			creditMemoDetail.RowNumber = m_rowNum;

			if ( drLine.ItemType == "TaxGroup" && drLine.EntityType == "CustJob" )
			{
				salesTaxCode = GetSalesTaxCodeForKey( ( int )drLine.Item );
				if ( salesTaxCode != null )
				{
					creditMemo.SalesTaxCode = salesTaxCode.ID;
				}
			}
			else if ( drLine.ItemType == "TaxItem" )
			{
				//get the sales tax authority from the line item.
				SalesTaxAuthority salesTaxAuthority = GetSalesTaxAuthorityForKey( ( int )drLine.Item );
				if ( salesTaxAuthority != null )
				{
					creditMemo.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID( true );

					creditMemoDetail.TaxAuthorityCode = salesTaxAuthority.ID;
				}
			}
			else if ( salesTaxCode != null )
			{
				//Invoices set the tax authority from this SalesTaxCode object
				creditMemoDetail.TaxAuthorityCode = salesTaxCode.GetTaxAuthorityCode( salesTaxAuthorityRowNumber++ );
			}
			else
			{
				QuickBooksConversionLogFile.Instance.WarnFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText" ), drLine.Key, drLine.Memo );
				//Attempt to find the tax authority to use from the description
				string description = StringUtilities.Head( drLine.Memo.Trim(), 30 ).Trim();
				try
				{
					SalesTaxAuthority authority = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[ description ];

					creditMemo.SalesTaxCode = authority.GetSalesTaxCodeID( true );

					creditMemoDetail.TaxAuthorityCode = authority.ID;
				}
				catch ( KeyNotFoundException ) { };
			}


			creditMemoDetail.GLAcntNumber = GetAccountRecordNumberForKey( ( int )drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber );
			creditMemoDetail.RowType = JrnlRowType.SalesTax;
			creditMemoDetail.RowDescription = StringUtilities.Head( drLine.Memo.Trim(), 160 ).Trim();

			creditMemoDetail.Amount = drLine.Amount;
			QuickBooksConversionLogFile.Instance.WarnFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.MapSalesTaxRow.LogInfoText" ), drLine.Key, drLine.Date, creditMemoDetail.RowType, creditMemoDetail.RowNumber, creditMemoDetail.ItemRecordNumber, creditMemoDetail.GLAcntNumber, drLine.Amount, creditMemoDetail.Amount );

			return drLine.NextTransaction;
		}



		/// <summary>
		/// Normal rows are all the rows that simply involve adding to a GL account, no Job, no invoice. Simple rows.
		/// </summary>
		/// <param name="drLine">Line being mapped</param>
		/// <param name="creditMemoDetail">Credit Memo Detail being populated</param>
		/// <param name="creditMemo">CreditMemo header containing the SalesTaxCode</param>
		/// <param name="salesTaxTable">all sales tax codes</param>
		/// <returns>The next row to map, which differs from the current row.</returns>
		private int MapNormalRow( CreditMemosDataSet.TranLinesRow drLine, CustomerCreditMemoDetail creditMemoDetail,
			CustomerCreditMemo creditMemo, SalesTaxDataSet.SalesTaxDataTable salesTaxTable )
		{
			creditMemoDetail.RowNumber = m_rowNum;

			//debits in zenvato are a increase to the GL Account, debits in qb are debited to countering accounts?
			//lookup account and ensure that this account isn't one of those being ignored.
			creditMemoDetail.GLAcntNumber = GetAccountRecordNumberForKey( ( int )drLine.Account, DefaultQBAccountNumbers.Instance.IncomeAccountNumber );

			//JrnlCMDets.RowType No Sales Tax Info to import.
			creditMemoDetail.RowType = JrnlRowType.Normal;

			//Amount takes care of the sales category locally
			creditMemoDetail.Amount = drLine.Amount;

			//Disburse data from the line into the header object
			creditMemoDetail.DistNumber = drLine.Line;
			// LastUsedDistNumber keeps the highest Line number seen, no matter what order the
			// lines come in.
			if ( creditMemo.LastUsedDistNumber < creditMemoDetail.DistNumber )
			{
				creditMemo.LastUsedDistNumber = creditMemoDetail.DistNumber;
			}

			//JrnlCMDets.JobRnum lookup customer and job for credit memos only set if the account is an income account
			if ( drLine.EntityType == "CustJob" )
			{
				Job job = GetJobForKey( ( int )drLine.Entity );
				if ( job != null )
				{
					creditMemoDetail.JobRecordNumber = job.RecordNumber;
				}
			}

			//JrnlCMDets.Item lookup item
			if ( drLine.Item != 0 )
			{
				InventoryItem item = GetInventoryItemForKey( ( int )drLine.Item );
				if ( item != null )
				{
					creditMemoDetail.ItemRecordNumber = item.RecordNumber;
				}
			}


			//JrnlCMDets.Desc
			creditMemoDetail.RowDescription = StringUtilities.Head( drLine.Memo.Trim(), 160 ).Trim();


			//JrnlCMDets.QtyInStckUnits:
			creditMemoDetail.StockingQuantity = creditMemoDetail.Quantity = -Math.Abs( drLine.ItemCount );

			// Manual unit price conversion because of the pseudo-percentage that QB uses.
			// Mapped unit price even if Item ID isn't found
			string unitPricestring = drLine.UnitPrice;
			// An empty price leaves the default unit price in place.
			if ( unitPricestring != string.Empty )
			{
				// The percent sign is removed so prices such as "10%" convert as 10.
				// Convert.ToDecimal uses the current culture and throws FormatException on text
				// that is not a number.
				unitPricestring = unitPricestring.Replace( "%", string.Empty );
				creditMemoDetail.StockingUnitPrice = creditMemoDetail.UnitPrice = Convert.ToDecimal( unitPricestring );
			}

			//get sales tax row from jrnlcm.checkslstxcd
			DataRow[] rowarray = salesTaxTable.Select( "Key = " + drLine.SalesTaxKey );
			if ( rowarray.Length != 0 )
			{
				//if taxable then the credit memo line item is taxable
				if ( ( ( SalesTaxDataSet.SalesTaxRow )rowarray[ 0 ] ).Taxable == "T" )
				{
					// 0 marks the line as taxable and 1 as non-taxable. If no tax code row is
					// found, the default set by LoadDefaults stays.
					creditMemoDetail.SalesTaxType = 0;
				}
				else
				{
					creditMemoDetail.SalesTaxType = 1;
				}
			}
			//note that tax on the line item will eventually be handled by QB, so it will show up as a tax item row
			//on an invoice, the taxable type should be found as the tax code is found using the other lookup tables


			QuickBooksConversionLogFile.Instance.InfoFormat( LogCategory.Import, ResourceManager.Instance.GetString( @"Conversion.QuickBooks.CreditMemo.DetailRow.LogInfoText" ), drLine.Key, creditMemoDetail.RowNumber, creditMemoDetail.ItemRecordNumber, creditMemoDetail.GLAcntNumber, drLine.Amount, creditMemoDetail.Amount );
			return drLine.NextTransaction;
		}

		/// <summary>
		/// Tracked rows include ones where there are costing numbers tied in with the line.  Kind of like inventory
		/// </summary>
		/// <param name="drLine">Line being mapped</param>
		/// <param name="creditMemoDetail">Credit Memo Detail being populated</param>
		/// <param name="creditMemo">CreditMemo header containing the SalesTaxCode</param>
		/// <param name="salesTaxTable">all sales tax codes</param>
		/// <returns>The next row to map, which is might vary from the current row that was passed in.</returns>
		private int MapTrackedRows( CreditMemosDataSet.TranLinesRow drLine, CustomerCreditMemoDetail creditMemoDetail,
			CustomerCreditMemo creditMemo, SalesTaxDataSet.SalesTaxDataTable salesTaxTable )
		{
			//Map the row like all other normal rows.  There is some code that can be extracted out to a better separate method,
			//but it's only ten to fifteen lines.  Not worth it.
			int nextTransaction = MapNormalRow( drLine, creditMemoDetail, creditMemo, salesTaxTable );
			// if we have a COGS or Asset line here, have to skip this row on the next run through because it will be handled while
			// processing other lines.  This is done because this line would look just like any other line in the zenvato equivalent.
			if ( drLine.AccountAsset == 0 && drLine.AccountCOGS == 0 && drLine.DebitCOGS == 0 )
			{
				return drLine.NextTransaction;
			}
			return GetNextNormalRow( nextTransaction, m_tranLinesTable );
		}

		/// <summary>
		/// For credit memo issues where the credit memo linking process was not followed
		/// 1. Create a credit memo
		/// 2. Create an invoice & record payment
		/// Create a credit memo in Zenvato followed by a Cash Receipt
		/// the net result of this is that the Invoice ends up in a fully Credited State & the credits
		/// already attached are now considered payments
		/// </summary>
		/// <param name="linksToInvoices">Dictionary of lists.  The list is a list of zenvato invoice objects that correspond to 
		/// one and only one Sales Invoice Refund Link.  There is a list of because a refund link might be counted multiple times for
		/// one group of invoice documents</param>
		private void CreatePlaceholderReceiptLinkingInvoices( CustomerCreditMemo creditMemo, Dictionary<List<SalesInvoice>, decimal> linksToInvoices )
		{
			// If the customer is not found, the receipt keeps the memo's address and gets no
			// description.
			Customer cusomter = m_creditMemoCustomer;
			Address mainCustomerAddress = null;
			if ( cusomter != null )
			{
				mainCustomerAddress = cusomter.Addresses.GetByTypeCode( CustomerAddressType.MainAddress );
			}

			CashReceipt cashReceipt = new CashReceipt();
			cashReceipt.SkipPropertyLevelValidation = true;
			cashReceipt.LoadDefaults();

			cashReceipt.JournalKey.Period = creditMemo.JournalKey.Period;
			cashReceipt.LedgerKey.Date = creditMemo.LedgerKey.Date;
			cashReceipt.LedgerKey.RecordNumber = creditMemo.LedgerKey.RecordNumber;

			cashReceipt.MainAddress = creditMemo.MainAddress;
			if ( mainCustomerAddress != null )
			{
				cashReceipt.Description = mainCustomerAddress.Name;
				cashReceipt.MainAddress.Name = mainCustomerAddress.Name;
				cashReceipt.MainAddress.Address1 = mainCustomerAddress.Address1;
				cashReceipt.MainAddress.Address2 = mainCustomerAddress.Address2;
				cashReceipt.MainAddress.City = mainCustomerAddress.City;
				cashReceipt.MainAddress.State = mainCustomerAddress.State;
				cashReceipt.MainAddress.Zip = mainCustomerAddress.Zip;
				cashReceipt.MainAddress.Country = mainCustomerAddress.Country;
			}

			// The reference is generated from the memo's reference, so the receipt and the memo
			// can be matched up.
			cashReceipt.Reference =
				ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog( creditMemo.Reference, TransactionTypeName, "Cash Receipt", creditMemo.LedgerKey.Date );

			cashReceipt.TrxIsPosted = 0;

			cashReceipt.Memo = "";

			CashReceiptDetail toBankDetail = new CashReceiptDetail();
			toBankDetail.SkipPropertyLevelValidation = true;
			toBankDetail.LoadDefaults();

			toBankDetail.RowDate = cashReceipt.LedgerKey.Date;
			// This line has no source account key, so 0 is passed together with the default
			// receivables account number.
			cashReceipt.GLAcntNumber = toBankDetail.GLAcntNumber = GetAccountRecordNumberForKey( 0, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber );
			// The bank row and the receipt main amount are zero. The receipt only moves the credit
			// onto the invoices and records no cash.
			cashReceipt.MainAmount = toBankDetail.Amount = 0;
			toBankDetail.RowNumber = 0;
			if ( mainCustomerAddress != null )
			{
				toBankDetail.RowDescription = mainCustomerAddress.Name;
			}
			cashReceipt.CashReceiptDetails.Add( toBankDetail );

			decimal totalAmount = 0;
			foreach ( KeyValuePair<List<SalesInvoice>, decimal> link in linksToInvoices )
			{
				totalAmount += link.Value;
			}

			uint rowNum = 1;
			// The first applied row carries the credit memo itself, for the negated sum of all
			// link amounts. Row numbers continue from 1, after the bank row.
			CreateReceiptForLinkedInvoice( -totalAmount, cashReceipt, creditMemo, ref rowNum );

			foreach ( KeyValuePair<List<SalesInvoice>, decimal> link in linksToInvoices )
			{
				decimal amount = -link.Value;
				foreach ( SalesInvoice salesInvoice in link.Key )
				{
					// The link amount is negated, so only negative link values leave a positive
					// amount to spread. Once it reaches zero, the remaining invoices in the list
					// get nothing. For example, a link of -100 gives 100 to spread. An invoice of
					// 80 with 30 already applied takes 50, which leaves 50 for the next invoice.
					if ( amount <= 0 )
					{
						break;
					}

					decimal invoiceAmount = salesInvoice.MainAmount;
					// Every invoice except the last one in the list is reduced by credits and
					// payments already recorded against it. The last invoice is measured against
					// its full MainAmount.
					if ( salesInvoice != link.Key[ link.Key.Count - 1 ] )
					{
						invoiceAmount = invoiceAmount - ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[ salesInvoice ];
					}
					// Invoices that are already fully covered are skipped, and no receipt row is
					// written for them.
					if ( invoiceAmount <= 0 )
					{
						continue;
					}
					else if ( invoiceAmount > amount )
					{
						invoiceAmount = amount;
					}

					amount -= invoiceAmount;
					CreateReceiptForLinkedInvoice( -invoiceAmount, cashReceipt, salesInvoice, ref rowNum );
					// Record what was applied, so later links and memos see the lower open balance
					// of this invoice.
					ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[ salesInvoice ] = ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[ salesInvoice ] + invoiceAmount;
				}
			}

			ZenvatoEntityAdapter.TruncateStringProperties( cashReceipt );
			// Sort and renumber the rows so they run from 0 in the sorted order. The zero bank row
			// was added at number 0 before the applied rows.
			RenumberDistributionLines( cashReceipt );
			// A receipt that fails validation is not saved. The memo itself has already been saved
			// by then.
			if ( ValidateTransaction( cashReceipt ) )
			{
				cashReceipt.Save();
			}
		}

		/// <summary>
		/// Renumbers the row numbers based on existing order, used in cases where we insert payments where the link in Quickbooks was invalid.
		/// </summary>
		/// <param name="cashReceipt">The cash receipt containing the row details to renumber</param>
		private void RenumberDistributionLines( CashReceipt cashReceipt )
		{
			//First sort it using our localized version of the sort.  This will put us in the proper order to justify the rows per type and then
			// after that the sales tax authority
			cashReceipt.CashReceiptDetails.Sort( new SortTransactionDetailByRowNumberAndSalesTax() );

			// Reset the row numbers to the sorted order
			for ( int i = 0; i < cashReceipt.CashReceiptDetails.Count; i++ )
			{
				cashReceipt.CashReceiptDetails[ i ].RowNumber = ( uint )i;
			}

		}

		/// <summary>
		/// Creates a receipt row that mimics what the user would to get a credit memo attached to an invoice.  This is used when
		/// QuickBooks has a link between an invoice and a credit memo that is not supported in Zenvato
		/// </summary>
		/// <param name="amount">Amount being attached.  Must be a negative amount per Zenvato's requirements</param>
		/// <param name="cashReceipt">CashRecipt header row</param>
		/// <param name="salesInvoice">Sales Invoice being attached to</param>
		/// <param name="rowNumber">Row Number being used for the row</param>
		private void CreateReceiptForLinkedInvoice( decimal amount, CashReceipt cashReceipt, Invoice salesInvoice, ref uint rowNumber )
		{
			CashReceiptDetail cashReceiptDetails = new CashReceiptDetail();
			cashReceiptDetails.SkipPropertyLevelValidation = true;
			cashReceiptDetails.LoadDefaults();

			cashReceiptDetails.RowDate = cashReceipt.LedgerKey.Date;
			cashReceiptDetails.RowNumber = rowNumber++;
			cashReceiptDetails.GLAcntNumber = salesInvoice.GLAcntNumber;
			cashReceiptDetails.LinkToAnotherTrx = salesInvoice.PostOrder;
			cashReceiptDetails.InvNumForThisTrx = salesInvoice.Reference;
			cashReceiptDetails.Amount = amount;
			cashReceipt.CashReceiptDetails.Add( cashReceiptDetails );
		}
		#endregion
	}
}
