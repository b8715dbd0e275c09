namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
	using System;
	using System.Collections;
	using System.Data;
	
	using Sage.Zenvato.BusinessLogic;
	using Sage.Zenvato.BusinessLogic.Collections;
	using Sage.Zenvato.Common;
	using Sage.Zenvato.DataTypes;
	
	using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
	using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
	using Sage.DALRONO.RALNONO.Framework.Common;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
	using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

	/// <summary>
	/// Adapter Class for Item Receipts
	/// This is a transaction, so it's derived from TransactionImportAdapter
	/// </summary>
	public class ItemReceiptsAdapter : TransactionImportAdapter
	{
		PurchaseInvoiceList					m_pawPurchaseInvoiceList;			// Zenvato list of purchase invoices
		/// <summary>
		/// Static, so the value is shared by all instances. MapData resets it for each document.
		/// </summary>
		private static UInt32					s_rowNum;							// row number of current row (valid after MapDoc called)
		private 	ItemReceiptsDataSet						m_itemReceiptsTypedDataSet;			// typed dataset for Item Receipts
		private 	ItemReceiptsDataSet.TranDocsDataTable	m_itemReceiptsTranDocsTable;		// pointer to table in typed dataset
		private 	ItemReceiptsDataSet.TranLinesDataTable	m_itemReceiptsTranLinesTable;		// pointer to table in typed dataset

		/// <summary>
		/// The progress bar shows this as its text header
		/// </summary>
		public override string ProgressName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.ProgressText");
			}
		}

		/// <summary>
		/// This defines the transactype name
		/// </summary>
		public override string TransactionTypeName
		{
			get
			{
				return ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.TransactionTypeName");
			}
		}

		/// <summary>
		/// Provides the number of transactions for this adapter
		/// The transaction read in is a dataset with Doc and (maybe) Line tables
		/// TransacionCount is the number of Doc tables
		/// </summary>
		protected override int TransactionCount
		{
			get
			{
				return m_itemReceiptsTranDocsTable.Count;
			}
		}
		
		/// <summary>
		/// Dependencies is a List of QuickBooksEntities which must be imported BEFORE this one
		/// </summary>
		public override System.Collections.Generic.List<QuickBooksEntities> Dependencies
		{
			get
			{
				if (m_dependencies == null)
				{
					m_dependencies = new System.Collections.Generic.List<QuickBooksEntities>();
					m_dependencies.Add(QuickBooksEntities.ItemReceipts);
					// Vendors and items are looked up during mapping, yet only these two are
					// listed here.
					m_dependencies.Add(QuickBooksEntities.PaymentTerms);
				}
				return m_dependencies;
			}
		}

		/// <summary>
		/// Creates the Zenvato List of objects that we're going to create from QuickBooks
		/// </summary>
		override protected void CreateEntityList()
		{
			m_pawPurchaseInvoiceList = new PurchaseInvoiceList();
		}

		/// <summary>
		/// ExtractTables copies out the Transaction Doc and Line tables, needed to process this data 
		/// from the typed dataset
		/// </summary>
		/// <param name="transactionDataset"></param>
		override protected void ExtractTables(DataSet	transactionDataset)
		{
			m_itemReceiptsTypedDataSet = (ItemReceiptsDataSet)transactionDataset;
			m_itemReceiptsTranDocsTable = m_itemReceiptsTypedDataSet.TranDocs;
			m_itemReceiptsTranLinesTable = m_itemReceiptsTypedDataSet.TranLines;
		}

		/// <summary>
		/// Used to return date, document number, and key, in sub-class specific typed fashion
		/// </summary>
		/// <param name="i">index into TranDocs</param>
		/// <returns></returns>
		override protected DocRowInfo GetDocRowInfo(int i)
		{
			ItemReceiptsDataSet.TranDocsRow tranDocsRow = (ItemReceiptsDataSet.TranDocsRow)m_itemReceiptsTranDocsTable.Rows[i];
			return new DocRowInfo(tranDocsRow.Date, tranDocsRow.DocumentNumber, tranDocsRow.Key);
		}

		/// <summary>
		/// MapDoc is called one QuickBooks transaction document at a time,
		/// processing all the lines in that document and mapping QuickBooks to Zenvato values
		/// along the way
		/// </summary>
		override protected void MapDoc(int i, params DataTable[] associatedData)
		{
			ItemReceiptsDataSet.TranDocsRow tranDocsRow = (ItemReceiptsDataSet.TranDocsRow)m_itemReceiptsTranDocsTable.Rows[i];
			MapData(tranDocsRow, (PaymentTermsDataSet.PaymentTermsDataTable)associatedData[0]);
		}

		/// <summary>
		/// Save the list that's been populated in MapData, and store it in the adapter's Hashtable
		/// </summary>
		override protected void SaveEntityList()
		{
			m_pawPurchaseInvoiceList.Save();
			ZenvatoEntityAdapter.EntityListHash.Add("ItemReceipts", m_pawPurchaseInvoiceList);
		}

		/// <summary>
		/// MapData is called once for each QuickBooks transaction document, and does the actual mapping from QuickBooks
		/// to Zenvato
		/// </summary>
		/// <param name="tranDocsRow">one QuickBooks transaction document</param>
		/// <param name="payTermsTable">data table of all payment terms</param>
		private void MapData(ItemReceiptsDataSet.TranDocsRow tranDocsRow, PaymentTermsDataSet.PaymentTermsDataTable payTermsTable)
		{
			DistToQBTransRow.Clear();
			PurchaseInvoice newPurchaseInvoice = new PurchaseInvoice();
			// Validation is skipped while fields are filled in piece by piece. The whole invoice
			// is checked once in ValidateTransaction.
			newPurchaseInvoice.SkipPropertyLevelValidation = true;
			newPurchaseInvoice.LoadDefaults();
			s_rowNum = 0;
			newPurchaseInvoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(tranDocsRow.Date);
			newPurchaseInvoice.TrxIsPosted = 0; // The inventory for Purchase Invoices is not fully implemented in Dev-I, so this Item Receipt can't be 'posted'.
			newPurchaseInvoice.LedgerKey.Date = tranDocsRow.Date;
			newPurchaseInvoice.LastActivityDate = tranDocsRow.Date;
			//handle the char 20 lenghth reference
			newPurchaseInvoice.Reference = ReferenceFactory.PurchaseInvoiceGenerator.GenerateUniqueReferenceAndLog(tranDocsRow.DocumentNumber, tranDocsRow.TransactionType, "Purchase Invoice", tranDocsRow.Date); 

			// Format Memo for SAGE in 2000 char format ignoring leading and trailing whitespaces.
			newPurchaseInvoice.Comment2 = StringUtilities.Head(tranDocsRow.Memo.Trim(), 2000).Trim();

			// Map Terms if any
			DataRow[] rows = payTermsTable.Select("Key = " + tranDocsRow.Terms);
			if (rows.Length > 0)
			{
				PaymentTermsDataSet.PaymentTermsRow trmRow = (PaymentTermsDataSet.PaymentTermsRow)rows[0];
				newPurchaseInvoice.TermsDescription = StringUtilities.Head(trmRow.Name.Trim(), 39).Trim();
			}

			// Check for related POs
			DetermineRelatedOrderKeys(tranDocsRow.Key, tranDocsRow.TransactionType);
			PurchaseOrder purchaseOrder;
			// Only the first related order sets the header order number. Lines for other orders go
			// into split invoices through the deferral path.
			purchaseOrder = GetNextPurchaseOrder();
			if (purchaseOrder != null)
			{
				newPurchaseInvoice.INV_POSOOrderNumber = purchaseOrder.Reference;
			}

			newPurchaseInvoice.IsDropShip = 0;
			newPurchaseInvoice.WaitingForBill = 1;

			// Add all rows to this transaction document
			int rowNum = tranDocsRow.FirstTransaction;
			// Lines form a linked list through NextTransaction that ends at zero. A document whose
			// FirstTransaction is zero gets no lines at all.
			while (rowNum != 0)
			{
				DataRow[] rowRows = m_itemReceiptsTranLinesTable.Select("Key = " + rowNum);
				if (rowRows.Length > 0)
				{
					ItemReceiptsDataSet.TranLinesRow tranLinesRow;
					tranLinesRow = (ItemReceiptsDataSet.TranLinesRow)rowRows[0];

					PurchaseInvoiceDetail newPurchaseInvoiceDetail;
					newPurchaseInvoiceDetail = new PurchaseInvoiceDetail();
					//Ignore validations as properties like UnitPrice will be set only at the end of

					//every row processing (using UnitPrice and Quantity for calculation) and validation fails
					//as values are not set by the time validations performed at the end of MapData method
					newPurchaseInvoiceDetail.SkipPropertyLevelValidation = true;
					newPurchaseInvoiceDetail.LoadDefaults();
					newPurchaseInvoiceDetail.RowDate = tranLinesRow.Date;
					#region Map the main row
					// The main row supplies the header fields. It also falls through to
					// MapNormalRow, which makes it the first detail row, and later code relies on
					// that row being index 0.
					if (tranLinesRow.DocumentMain == "T")
					{
						if (tranLinesRow.EntityType == "Vendor")
						{
							Vendor vendor = GetVendorForKey((int)tranLinesRow.Entity);
							if (vendor != null)
							{
								newPurchaseInvoice.LedgerKey.RecordNumber = vendor.RecordNumber;
								newPurchaseInvoice.Description = StringUtilities.Head(vendor.Description.Trim(), 30).Trim();
                                // Ensure billing and shipping address get assigned
                                NameAndAddress nameAndAddress;
                                // Assumes the vendor has both a primary and a ship-to address.
                                // Only the primary address name is copied to the main address.
                                nameAndAddress = vendor.Addresses.GetByTypeCode(VendorAddressType.Primary).AddressData;
                                SetAddresses(newPurchaseInvoice.MainAddress, nameAndAddress.Address1, nameAndAddress.Address2, nameAndAddress.City, nameAndAddress.State, nameAndAddress.Zip);
								newPurchaseInvoice.MainAddress.Name = nameAndAddress.Name;
                                nameAndAddress = vendor.Addresses.GetByTypeCode(VendorAddressType.ShipTo).AddressData;
                                SetAddresses(newPurchaseInvoice.ShipTo, nameAndAddress.Address1, nameAndAddress.Address2, nameAndAddress.City, nameAndAddress.State, nameAndAddress.Zip);
							}

						}
						newPurchaseInvoice.GLAcntNumber = GetAccountRecordNumberForKey((int)tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
						newPurchaseInvoice.MainAmount = tranLinesRow.Amount;
					}
					#endregion
					#region Filter out Hidden rows
					// An account of zero marks a row that the source does not export. It is
					// skipped but still followed through NextTransaction, so the chain keeps
					// going.
					if (tranLinesRow.Account == 0) 
					{ // this is how QuickBooks does not IIF Export a row
						rowNum = tranLinesRow.NextTransaction;
					}
					#endregion
					else
					{ // process "normal" row
						rowNum = MapNormalRow(tranDocsRow, tranLinesRow, newPurchaseInvoice, newPurchaseInvoiceDetail, purchaseOrder);
					}
				}
				else
				{
					// This row was not found in the lines table
					QuickBooksConversionLogFile.Instance.ErrorFormat
						(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.DetailRowNotMapped.LogErrorText"), rowNum);
					// A missing line breaks the chain, so mapping stops here rather than looping.
					// The header may still be kept if the vendor was already set.
					break;
				}
			}
			// The vendor record number is set only when a main row named a known vendor. Without
			// it the invoice is dropped and logged.
			if (newPurchaseInvoice.LedgerKey.RecordNumber != 0)
			{
				#region Main row found

				ZenvatoEntityAdapter.TruncateStringProperties(newPurchaseInvoice);
				if (ValidateTransaction(newPurchaseInvoice))
				{					
					QuickBooksConversionLogFile.Instance.InfoFormat
						(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.HeaderRow.LogInfoText"),
						tranDocsRow.Key, newPurchaseInvoice.LedgerKey.RecordNumber, newPurchaseInvoice.GLAcntNumber, newPurchaseInvoice.MainAmount);
					m_pawPurchaseInvoiceList.Add(newPurchaseInvoice);
				}
				else
				{
					// A failed invoice's deferred lines are dropped here, so
					// ProcessDeferredDetailLines below has nothing to attach to an invoice that
					// was never saved.
					DeferredDetailLines.Clear();
				}
				#endregion
			}
			else
			{
				#region Main row NOT found - error
				QuickBooksConversionLogFile.Instance.ErrorFormat
					(LogFile.LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.HeaderRowNotMapped.LogErrorText"), tranDocsRow.Key);
				#endregion
			}
			// This runs even when the header was rejected. It then gets whatever deferred lines
			// remain, which is none after a failed validation.
			ProcessDeferredDetailLines(tranDocsRow.Key, tranDocsRow.TransactionType, newPurchaseInvoice);
		}


		/// <summary>
		/// Normal rows are non-main rows, and are mapped in this method
		/// </summary>
		/// <param name="tranDocsRow"></param>
		/// <param name="tranLinesRow"></param>
		/// <param name="purchaseInvoice"></param>
		/// <param name="purchaseInvoiceDetail"></param>
		/// <param name="purchaseOrder"></param>
		/// <returns></returns>
		private int MapNormalRow(ItemReceiptsDataSet.TranDocsRow tranDocsRow, ItemReceiptsDataSet.TranLinesRow tranLinesRow,
			PurchaseInvoice purchaseInvoice, PurchaseInvoiceDetail purchaseInvoiceDetail, PurchaseOrder purchaseOrder)
		{
			purchaseInvoiceDetail.RowNumber = s_rowNum;
			purchaseInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
			if (tranLinesRow.DocumentMain != "T")
			{ // for all except main line
				// The distribution number equals the row number, and LastUsedDistNumber keeps the
				// highest one issued. The main line keeps its default distribution number.
				purchaseInvoiceDetail.DistNumber = s_rowNum; // this links dist to journals
				if (purchaseInvoice.LastUsedDistNumber < purchaseInvoiceDetail.DistNumber)
				{
					purchaseInvoice.LastUsedDistNumber = purchaseInvoiceDetail.DistNumber;
				}
			}
			switch (tranLinesRow.EntityType)
			{
				case "CustJob": // Job for row
					Job job = GetJobForKey((int)tranLinesRow.Entity);
					if (job != null)
					{
						purchaseInvoiceDetail.JobRecordNumber = job.RecordNumber;
					}
					break;
				case "Vendor": // Do nothing for Vendor
					break;
				default: // no type, or unrecognized one
					break;
			}

			if (tranLinesRow.Item != 0)
			{
				InventoryItem inventoryItem = GetInventoryItemForKey((int)tranLinesRow.Item);
				if (inventoryItem != null)
				{
					purchaseInvoiceDetail.ItemRecordNumber = inventoryItem.RecordNumber;
				}
			}
			purchaseInvoiceDetail.RowDescription = StringUtilities.Head(tranLinesRow.Memo.Trim(), 160).Trim();
			decimal quantity;
			decimal unitPrice;
			purchaseInvoiceDetail.Amount = AssignQuantityUnitCostAndAmount(tranLinesRow.ItemCount, tranLinesRow.UnitPrice, tranLinesRow.Amount, tranLinesRow.Item, tranLinesRow.Account
				, out quantity, out unitPrice);
			purchaseInvoiceDetail.Quantity = purchaseInvoiceDetail.StockingQuantity = quantity;
			purchaseInvoiceDetail.UnitPrice = purchaseInvoiceDetail.StockingUnitPrice = unitPrice;

			// Assigned after the row number is set and the amount is computed, so the log line
			// shows the final values, not the raw source amount alone.
			QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.Conversion, 
				ResourceManager.Instance.GetString("Conversion.QuickBooks.ItemReceipt.DetailRow.LogInfoText"),
				tranLinesRow.Key, purchaseInvoiceDetail.RowNumber, purchaseInvoiceDetail.ItemRecordNumber, purchaseInvoiceDetail.GLAcntNumber, tranLinesRow.Amount, purchaseInvoiceDetail.Amount);

			/* Check if the detail row has to be attached to an existing order */
			if (AssignToOrderAndCheckForDeferral(tranDocsRow.Key, tranDocsRow.TransactionType, (int)tranLinesRow.Line, purchaseInvoiceDetail))
			{
				/* YES - Detail row has to be attached to detail row in existing order */
				DeferredDetailLines.Add(purchaseInvoiceDetail);
				// Records which source line a distribution number came from, so deferred lines can
				// be traced back to their order line. The table is cleared at the start of each
				// document.
				DistToQBTransRow.Add(purchaseInvoiceDetail.DistNumber, tranLinesRow.Line);
				purchaseInvoice.MainAmount += purchaseInvoiceDetail.Amount;
				// A deferred line stays off the invoice, so its amount is folded into the main
				// amount and the first detail row. That row mirrors the invoice total, so after
				// two deferred lines of 10 and 15 on a main amount of 100, both hold 125.
				purchaseInvoice.PurchaseInvoiceDetails[0].Amount = purchaseInvoice.MainAmount;
			}
			else
			{
				/* NO - We can directly attach to invoice */
				purchaseInvoice.PurchaseInvoiceDetails.Add(purchaseInvoiceDetail);
			}

			// The row number is shared by every line of the document and is reset to zero in
			// MapData. It advances only for mapped rows, so hidden rows leave no gaps in the
			// numbering.
			++s_rowNum;

			if (tranLinesRow.AccountAsset == 0
				&& tranLinesRow.AccountCOGS == 0
				&& tranLinesRow.DebitCOGS == 0)
			{
				return tranLinesRow.NextTransaction;
			}
			else
			{
				// Rows with asset or COGS accounts are followed by extra posting rows that must
				// not become detail lines, so the walk skips ahead to the next normal row.
				return GetNextNormalRow(tranLinesRow.NextTransaction, m_itemReceiptsTranLinesTable);
			}  
		}

		/// <summary>
		/// Hook for the base class to assign a Transaction Line back into a Purchase Order from this invoice 
		/// </summary>
		/// <param name="line"></param>
		/// <param name="orderKey"></param>
		/// <param name="orderLine"></param>
		override protected void AssignInvoiceLine(TransactionDetail line, int orderKey, int orderLine)
		{
			PurchaseInvoiceDetail newPurchaseInvoiceDetail = (PurchaseInvoiceDetail)line;
			PurchaseOrder newPurchaseOrder = this.GetPurchaseOrderForKey(orderKey);
			// The detail links to the order's posted record, and the index gives the order line it
			// fills. The order must exist for this key.
			newPurchaseInvoiceDetail.LinkToAnotherTrx = newPurchaseOrder.PostOrder;
			newPurchaseInvoiceDetail.LinkToAnotherTrxIndex = (uint)orderLine;
		}

		/// <summary>
		/// This method creates a new PurchaseInvoice which is identical to the one passed to it as a Transaction
		/// </summary>
		/// <param name="baseTransaction"></param>
		/// <returns></returns>
		override protected Transaction CreateSplitInvoice(Transaction baseTransaction)
		{
			PurchaseInvoice baseInvoice = (PurchaseInvoice)baseTransaction;
			PurchaseInvoice splitInvoice = new PurchaseInvoice();
			splitInvoice.SkipPropertyLevelValidation = true;
			splitInvoice.LoadDefaults();
			// Copy all fields from the master except Reference and first detail Amount
			splitInvoice.JournalKey.Period = baseInvoice.JournalKey.Period;
			splitInvoice.TrxIsPosted = 0;
			splitInvoice.LedgerKey.Date = baseInvoice.LedgerKey.Date;
			splitInvoice.LedgerKey.RecordNumber = baseInvoice.LedgerKey.RecordNumber;
			splitInvoice.Description = baseInvoice.Description;
			splitInvoice.LastActivityDate = baseInvoice.LastActivityDate;
			splitInvoice.Comment2 = baseInvoice.Comment2;
			splitInvoice.TermsDescription = baseInvoice.TermsDescription;
			splitInvoice.IsDropShip = baseInvoice.IsDropShip;
			splitInvoice.WaitingForBill = baseInvoice.WaitingForBill;
			splitInvoice.MainAddress = baseInvoice.MainAddress;
			splitInvoice.ShipTo = baseInvoice.ShipTo;
			splitInvoice.GLAcntNumber = baseInvoice.GLAcntNumber;
			// A new unique reference is generated from the master's reference, so the split never
			// reuses the master's number.
			splitInvoice.Reference = ReferenceFactory.PurchaseInvoiceGenerator.GenerateUniqueReferenceAndLog
				(baseInvoice.Reference, TransactionTypeName, "Purchase Invoice", splitInvoice.LedgerKey.Date);
			// The order reference comes from the order currently being split out, not from the
			// master invoice, so each split points at its own order. GetPurchaseOrderForKey must
			// find an order for CurrentOrderKey, or the next line fails on null.
			PurchaseOrder purchaseOrder = GetPurchaseOrderForKey(CurrentOrderKey);
			splitInvoice.INV_POSOOrderNumber = purchaseOrder.Reference;

			// The split starts empty. AddLineToInvoice builds the main amount from the lines it
			// adds.
			splitInvoice.MainAmount = System.Decimal.Zero;
			// Create first detail row as dummy
			PurchaseInvoiceDetail dummyLine		= new PurchaseInvoiceDetail();		// this line is set to zero's
			dummyLine.SkipPropertyLevelValidation = true;
			dummyLine.LoadDefaults();
			// Copy all fields from first line in master except Amount
			dummyLine.RowDate = baseInvoice.PurchaseInvoiceDetails[0].RowDate;
			dummyLine.RowNumber = baseInvoice.PurchaseInvoiceDetails[0].RowNumber;
			dummyLine.GLAcntNumber = baseInvoice.PurchaseInvoiceDetails[0].GLAcntNumber;
			dummyLine.DistNumber =  baseInvoice.PurchaseInvoiceDetails[0].DistNumber;
			dummyLine.JobRecordNumber = baseInvoice.PurchaseInvoiceDetails[0].JobRecordNumber;
			dummyLine.ItemRecordNumber = baseInvoice.PurchaseInvoiceDetails[0].ItemRecordNumber;
			dummyLine.RowDescription = baseInvoice.PurchaseInvoiceDetails[0].RowDescription;
			dummyLine.Quantity = baseInvoice.PurchaseInvoiceDetails[0].Quantity;
			dummyLine.StockingQuantity  = baseInvoice.PurchaseInvoiceDetails[0].StockingQuantity ;
			dummyLine.UnitPrice = baseInvoice.PurchaseInvoiceDetails[0].UnitPrice;
			dummyLine.StockingUnitPrice = baseInvoice.PurchaseInvoiceDetails[0].StockingUnitPrice;
			dummyLine.ItemRecordNumber = baseInvoice.PurchaseInvoiceDetails[0].ItemRecordNumber;
			// The dummy row copies the first master line so it has the same account and row
			// number, but starts at zero. Its amount is then driven only by the lines added to
			// this split.
			dummyLine.Amount = 0;
			splitInvoice.PurchaseInvoiceDetails.Add(dummyLine);

			return splitInvoice;
		}

		/// <summary>
		/// This method adds a Transaction Line to this invoice
		/// </summary>
		/// <param name="line"></param>
		/// <param name="splitInvoice"></param>
		override protected void AddLineToInvoice(TransactionDetail line, Transaction splitInvoice)
		{
			PurchaseInvoice newPurchaseInvoice = (PurchaseInvoice)splitInvoice;
			PurchaseInvoiceDetail newPurchaseInvoiceDetail = (PurchaseInvoiceDetail)line;
			newPurchaseInvoice.PurchaseInvoiceDetails.Add(newPurchaseInvoiceDetail);
			// Split invoices start at zero and the main amount goes down by each line added, so it
			// is the negative of the line total.
			newPurchaseInvoice.MainAmount -= newPurchaseInvoiceDetail.Amount;
			// Subtract a new dummy from dummy
			PurchaseInvoiceDetail dummyNewTransactionDetail = newPurchaseInvoice.PurchaseInvoiceDetails[0];
			// The first detail row of a split carries the negated sum of the lines added after it.
			// After lines of 30 and 20 it holds -50, matching MainAmount, so the invoice still
			// balances.
			dummyNewTransactionDetail.Amount = dummyNewTransactionDetail.Amount - newPurchaseInvoiceDetail.Amount; // get dummy to reflect a (smaller) split
			if (newPurchaseInvoice.LastUsedDistNumber < newPurchaseInvoiceDetail.DistNumber)
			{
				newPurchaseInvoice.LastUsedDistNumber = newPurchaseInvoiceDetail.DistNumber;
			}
		}

		/// <summary>
		/// This method adds a split invoice to the invoice list (after validating)
		/// </summary>
		/// <param name="splitInvoice"></param>
		override protected void AddSplitInvoice(Transaction splitInvoice)
		{
			PurchaseInvoice newPurchaseInvoice = (PurchaseInvoice)splitInvoice;
			ZenvatoEntityAdapter.TruncateStringProperties(newPurchaseInvoice);
			if (ValidateTransaction(newPurchaseInvoice))
			{
				m_pawPurchaseInvoiceList.Add(newPurchaseInvoice);
			}
		}

	}
}
