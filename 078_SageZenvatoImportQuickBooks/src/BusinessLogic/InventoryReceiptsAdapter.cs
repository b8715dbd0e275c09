/*
 * Converts QuickBooks inventory receipt documents into Zenvato purchase invoices. The base
 * TransactionImportAdapter drives it: ExtractTables caches the typed TranDocs and TranLines
 * tables, then GetDocRowInfo and MapDoc are called per document index, and SaveEntityList saves
 * the results and publishes them. MapDoc builds one invoice per document by walking that
 * document's lines as a linked chain of keys. Lines tied to purchase orders are deferred, and the
 * split-invoice overrides turn them into extra invoices. Each invoice that passes validation is
 * recorded under its source document key.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;

using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using static Sage.DALRONO.RALNONO.Framework.Common.LogFile;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public class InventoryReceiptsAdapter : TransactionImportAdapter
    {
        /// <summary>
        /// Invoices produced for the document being mapped. MapData replaces it at the start of
        /// each document, and AddSplitInvoice appends to it, so it must exist before any split
        /// invoice is added.
        /// </summary>
        List<PurchaseInvoice> m_keyPurchaseInvoiceList;

        /// <summary>
        /// Maps a TranDocs key to the invoices created from it. Dictionary.Add throws on a repeated
        /// key, so each document key can be mapped only once per instance.
        /// </summary>
        Dictionary<int, List<PurchaseInvoice>> m_keyToPurchaseInvoiceListDictionary;

        /// <summary>
        /// Every invoice to be saved, across all documents. It is created in CreateEntityList,
        /// which must run before MapDoc or AddSplitInvoice add to it.
        /// </summary>
        PurchaseInvoiceList m_pawPurchaseInvoiceList;

        /// <summary>
        /// Static, so it is shared by every instance. MapData resets it to 0 for each document, and
        /// MapNormalRow uses it for RowNumber and DistNumber and then increments it.
        /// </summary>
        static uint s_rowNum = 0;
        /// <summary>
        /// Set by ExtractTables. TransactionCount, GetDocRowInfo and MapDoc dereference these
        /// tables, so ExtractTables has to be called first.
        /// </summary>
        InventoryReceiptsDataSet m_inventoryReceiptsTypedDataSet;
        InventoryReceiptsDataSet.TranDocsDataTable m_inventoryReceiptsTranDocsTable;
        InventoryReceiptsDataSet.TranLinesDataTable m_inventoryReceiptsTranLinesTable;

        public InventoryReceiptsAdapter()
        {
            m_keyToPurchaseInvoiceListDictionary = new Dictionary<int, List<PurchaseInvoice>>();
        }

        public override string ProgressName
        {
            get
            {
                return (ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.ProgressText"));
            }
        }

        public override string TransactionTypeName
        {
            get
            {
                return (ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.TransactionTypeName"));
            }
        }

        /// <summary>
        /// Documents are counted from TranDocs, so valid indices for GetDocRowInfo and MapDoc run
        /// from 0 to Count - 1.
        /// </summary>
        protected override int TransactionCount
        {
            get
            {
                return (m_inventoryReceiptsTranDocsTable.Count);
            }
        }

        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                // Built lazily on first access and then reused, so later reads return the same
                // list instance.
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.InventoryReceipts);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                }

                return (m_dependencies);
            }
        }

        protected override void CreateEntityList()
        {
            m_pawPurchaseInvoiceList = new PurchaseInvoiceList();
        }

        protected override void ExtractTables(DataSet transactionDataset)
        {
            m_inventoryReceiptsTypedDataSet = (InventoryReceiptsDataSet)transactionDataset;
            m_inventoryReceiptsTranDocsTable = m_inventoryReceiptsTypedDataSet.TranDocs;
            m_inventoryReceiptsTranLinesTable = m_inventoryReceiptsTypedDataSet.TranLines;
        }

        /// <summary>
        /// Gives the base class the date, document number and key of the i-th document without
        /// mapping it.
        /// </summary>
        protected override DocRowInfo GetDocRowInfo(int i)
        {
            InventoryReceiptsDataSet.TranDocsRow row = (InventoryReceiptsDataSet.TranDocsRow)m_inventoryReceiptsTranDocsTable.Rows[i];

            return (new DocRowInfo(row.Date, row.DocumentNumber, row.Key));
        }

        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            InventoryReceiptsDataSet.TranDocsRow tranDocsRow = (InventoryReceiptsDataSet.TranDocsRow)m_inventoryReceiptsTranDocsTable.Rows[i];

            // Expects the first associated table to be the payment terms table. An empty array
            // throws, and a table of another type fails the cast.
            MapData(tranDocsRow, (PaymentTermsDataSet.PaymentTermsDataTable)associatedData[0]);
        }

        protected override void SaveEntityList()
        {
            // The list is saved before it is registered. Both registrations use Add with a fixed
            // "InventoryReceipts" key, so a second call in one run would collide with the first.
            m_pawPurchaseInvoiceList.Save();

            ZenvatoEntityAdapter.EntityListHash.Add("InventoryReceipts", m_pawPurchaseInvoiceList);
            ZenvatoEntityAdapter.EntityKeyMappings.Add("InventoryReceipts", m_keyToPurchaseInvoiceListDictionary);
        }

        /// <summary>
        /// Builds one purchase invoice from a TranDocs row and its chain of TranLines. Lines that
        /// AssignToOrderAndCheckForDeferral defers are later split out by
        /// ProcessDeferredDetailLines.
        /// </summary>
        private void MapData(InventoryReceiptsDataSet.TranDocsRow tranDocsRow, PaymentTermsDataSet.PaymentTermsDataTable payTermsTable)
        {
            // Clears distribution-to-line pairs left over from the previous document, so they
            // cannot mix with this one's.
            DistToQBTransRow.Clear();
            m_keyPurchaseInvoiceList = new List<PurchaseInvoice>();

            PurchaseInvoice purchaseInvoice = new PurchaseInvoice();
            purchaseInvoice.SkipPropertyLevelValidation = true;
            // Row numbering restarts for each document, so the first mapped line gets row 0.
            s_rowNum = 0;

            #region Create the Purchase Invoice

            purchaseInvoice.LoadDefaults();
            // The journal period is derived from the document date, not from the current date.
            purchaseInvoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(tranDocsRow.Date);
            purchaseInvoice.TrxIsPosted = 0;

            // The value is trimmed, cut with Head(39), then trimmed again so whitespace exposed by
            // the cut is dropped. A resolved vendor later replaces this name.
            purchaseInvoice.MainAddress.Name = tranDocsRow.Address1.Trim().Head(39).Trim();
            purchaseInvoice.LedgerKey.Date = tranDocsRow.Date;
            purchaseInvoice.LastActivityDate = tranDocsRow.Date;
            purchaseInvoice.IsDropShip = 0;
            purchaseInvoice.WaitingForBill = 0;
            purchaseInvoice.Reference = ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog(
                tranDocsRow.DocumentNumber, tranDocsRow.TransactionType, "Purchase Invoice", tranDocsRow.Date);
            purchaseInvoice.Comment2 = tranDocsRow.Memo.Trim().Head(2000).Trim();

            // Looks up the terms row by the numeric Terms key. If no row matches, TermsDescription
            // keeps its loaded default.
            DataRow[] payTerms = payTermsTable.Select("Key = " + tranDocsRow.Terms.ToString());

            if (payTerms.Length > 0)
            {
                PaymentTermsDataSet.PaymentTermsRow payTermsRow = (PaymentTermsDataSet.PaymentTermsRow)payTerms[0];

                purchaseInvoice.TermsDescription = payTermsRow.Name.Trim().Head(39).Trim();
            }

            // The related order keys must be determined before GetNextPurchaseOrder is called. It
            // may return null, which leaves the order number at its default.
            DetermineRelatedOrderKeys(tranDocsRow.Key, tranDocsRow.TransactionType);
            PurchaseOrder purchaseOrder = GetNextPurchaseOrder();

            if (purchaseOrder != null)
            {
                purchaseInvoice.INV_POSOOrderNumber = purchaseOrder.Reference;
            }

            // Lines form a chain: each row names the key of the next one, and 0 ends the chain.
            int nextLineId = tranDocsRow.FirstTransaction;

            while (nextLineId != 0)
            {
                DataRow[] rows = m_inventoryReceiptsTranLinesTable.Select("Key = " + nextLineId.ToString());

                if (rows.Length > 0)
                {
                    InventoryReceiptsDataSet.TranLinesRow tranLinesRow = (InventoryReceiptsDataSet.TranLinesRow)rows[0];
                    PurchaseInvoiceDetail purchaseInvoiceDetail = new PurchaseInvoiceDetail();
                    purchaseInvoiceDetail.SkipPropertyLevelValidation = true;

                    purchaseInvoiceDetail.LoadDefaults();
                    purchaseInvoiceDetail.RowDate = tranLinesRow.Date;

                    // Check if the line is main (or top) or a detail line.  The main line has main = 'T'
                    if (tranLinesRow.DocumentMain == "T")
                    {
                        //The top line has some cool stuff we need.
                        switch (tranLinesRow.EntityType)
                        {
                            // Only a resolved vendor sets LedgerKey.RecordNumber. The check after
                            // the loop needs it to be nonzero, otherwise the invoice is logged as
                            // unmapped and never added.
                            case "Vendor":
                                Vendor vendor = GetVendorForKey((int)tranLinesRow.Entity);

                                if (vendor != null)
                                {
                                    purchaseInvoice.LedgerKey.RecordNumber = vendor.RecordNumber;
                                    purchaseInvoice.Description = vendor.Description.Trim().Head(30).Trim();

                                    // correct for incorrect recipient - now the vendor address from the QB file is used
                                    NameAndAddress address = vendor.Addresses.GetByTypeCode(VendorAddressType.Primary).AddressData;
                                    // The vendor's primary address fills the main address and its
                                    // name. The vendor-type address fills the ship-to address.
                                    SetAddresses(purchaseInvoice.MainAddress, address.Address1, address.Address2, address.City, address.State, address.Zip);
                                    purchaseInvoice.MainAddress.Name = vendor.Addresses.GetByTypeCode(VendorAddressType.Primary).AddressData.Name;

                                    address = vendor.Addresses.GetByTypeCode(VendorAddressType.Vendor).AddressData;
                                    SetAddresses(purchaseInvoice.ShipTo, address.Address1, address.Address2, address.City, address.State, address.Zip);
                                }

                                break;
                            default:
                                // Some other types of entities (e.g. OtherName) are not used.
                                break;
                        }

                        // An unknown account key falls back to the default expense account number.
                        purchaseInvoice.GLAcntNumber = GetAccountRecordNumberForKey((int)tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
                        // This one is the vendor account
                        purchaseInvoice.MainAmount = tranLinesRow.Amount;
                        // Due can be null in the source table, so it is copied only when present;
                        // otherwise DateDue keeps its loaded default.
                        if (!tranLinesRow.IsDueNull())
                        {
                            purchaseInvoice.DateDue = tranLinesRow.Due;
                        }
                    }

                    // Lines with Account 0 produce no detail and only advance the chain. Any other
                    // line, including the main line, becomes a detail through MapNormalRow, which
                    // also chooses the next key.
                    if (tranLinesRow.Account == 0)
                    {
                        nextLineId = tranLinesRow.NextTransaction;
                    }
                    else
                    {
                        nextLineId = MapNormalRow(tranDocsRow, tranLinesRow, purchaseInvoice, purchaseInvoiceDetail, purchaseOrder);
                    }
                }
                else
                {
                    // If a linked key has no row, the chain stops here. The invoice still goes on
                    // with the lines gathered so far.
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.DetailLineNotMapped.LogErrorText"), new object[] { nextLineId });
                    break;
                }
            }

            // Renumbering must happen after all lines are gathered and before validation, so the
            // saved row numbers have no gaps.
            RenumberLinkedDisbtributions(purchaseInvoice);

            // Invoices without a vendor record are logged and skipped. Deferred-line processing
            // and the dictionary entry below still run for this document.
            if (purchaseInvoice.LedgerKey.RecordNumber != 0)
            {
                ZenvatoEntityAdapter.TruncateStringProperties(purchaseInvoice);

                if (ValidateTransaction(purchaseInvoice))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.HeaderRow.LogInfoText"),
                            tranDocsRow.Key,
                            purchaseInvoice.LedgerKey.RecordNumber,
                            purchaseInvoice.GLAcntNumber,
                            purchaseInvoice.MainAmount);

                    m_pawPurchaseInvoiceList.Add(purchaseInvoice);
                    m_keyPurchaseInvoiceList.Add(purchaseInvoice);
                }
                else
                {
                    // A failed validation drops this document's deferred lines, so the order step
                    // that follows has none of them to split.
                    DeferredDetailLines.Clear();
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.HeaderRowNotMapped.LogErrorText"), new object[] { tranDocsRow.Key });
            }

            #endregion

            #region Create the PO's

            // Runs after the main invoice is complete, because split invoices copy their header
            // and top row from it.
            ProcessDeferredDetailLines(tranDocsRow.Key, tranDocsRow.TransactionType, purchaseInvoice);

            #endregion

            // Records the document key even when its list is empty, for example when no vendor was
            // found.
            m_keyToPurchaseInvoiceListDictionary.Add(tranDocsRow.Key, m_keyPurchaseInvoiceList);
        }

        /// <summary>
        /// The sort places the lines that belong to an item next to it. The loop then rewrites
        /// RowNumber as the position index. For example, kept rows numbered 0, 2 and 3 become 0, 1
        /// and 2. DistNumber is not changed here.
        /// </summary>
        private void RenumberLinkedDisbtributions(PurchaseInvoice purchaseInvoice)
        {
            //QW does not require that sales tax rows be immediately below the item rows they belong to.
            //QW reorders things on the UI, but not in the database.
            //So now we have to resort the transaction details so the lines belonging to the items are in place.
            //Note that we don't have to worry about the miscellaneous rows that may be associated with an item.
            //They're put in the transaction details after the item rows, so we don't have to manage their order.
            purchaseInvoice.PurchaseInvoiceDetails.Sort(new SortTransactionDetailByRowNumberAndSalesTax());

            //Now that they've been resorted, assign their distribution numbers in ascending order
            for (int i = 0; i < purchaseInvoice.PurchaseInvoiceDetails.Count; i++)
            {
                purchaseInvoice.PurchaseInvoiceDetails[i].RowNumber = (uint)i;
            }
        }

        /// <summary>
        /// Maps one accounted line into the detail and decides where it goes. It returns the key of
        /// the next line to read, and 0 ends the walk in MapData.
        /// </summary>
        private int MapNormalRow(InventoryReceiptsDataSet.TranDocsRow tranDocsRow, InventoryReceiptsDataSet.TranLinesRow tranLinesRow,
            PurchaseInvoice purchaseInvoice, PurchaseInvoiceDetail purchaseInvoiceDetail, PurchaseOrder purchaseOrder)
        {
            purchaseInvoiceDetail.RowNumber = s_rowNum;

            purchaseInvoiceDetail.GLAcntNumber = GetAccountRecordNumberForKey((int)tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);

            // Only non-main lines get a distribution number, equal to the current row counter.
            // LastUsedDistNumber tracks the highest one, so on row 2 it rises to 2 if it was
            // lower.
            if (tranLinesRow.DocumentMain != "T")
            {
                purchaseInvoiceDetail.DistNumber = s_rowNum;

                if (purchaseInvoice.LastUsedDistNumber < purchaseInvoiceDetail.DistNumber)
                {
                    purchaseInvoice.LastUsedDistNumber = purchaseInvoiceDetail.DistNumber;
                }
            }

            decimal quantity;
            decimal unitPrice;

            switch (tranLinesRow.EntityType)
            {
                // A customer or job entity links the detail to a job when the key resolves. Other
                // entity types leave JobRecordNumber at its default.
                case "CustJob":
                    Job job = GetJobForKey((int)tranLinesRow.Entity);

                    if (job != null)
                    {
                        purchaseInvoiceDetail.JobRecordNumber = job.RecordNumber;
                    }
                    break;
                default:
                    // Some other types of entities (e.g. OtherName) are not used.
                    break;
            }

            // An Item of 0 means the line has no inventory item, so no lookup is made.
            if (tranLinesRow.Item != 0)
            {
                InventoryItem inventoryItem = GetInventoryItemForKey((int)tranLinesRow.Item);

                if (inventoryItem != null)
                {
                    purchaseInvoiceDetail.ItemRecordNumber = inventoryItem.RecordNumber;
                }
            }

            purchaseInvoiceDetail.RowDescription = tranLinesRow.Memo.Trim().Head(160).Trim();
            // The helper returns the amount and gives back quantity and unit price through out
            // parameters. The same values fill the stocking fields.
            purchaseInvoiceDetail.Amount = AssignQuantityUnitCostAndAmount(tranLinesRow.ItemCount, tranLinesRow.UnitPrice, tranLinesRow.Amount, tranLinesRow.Item, tranLinesRow.Account, out quantity, out unitPrice);
            purchaseInvoiceDetail.Quantity = purchaseInvoiceDetail.StockingQuantity = quantity;
            purchaseInvoiceDetail.UnitPrice = purchaseInvoiceDetail.StockingUnitPrice = unitPrice;

            QuickBooksConversionLogFile.Instance.InfoFormat(LogCategory.Conversion, ResourceManager.Instance.GetString("Conversion.QuickBooks.InventoryReceipt.DetailRow.LogInfoText"),
                    tranLinesRow.Key,
                    purchaseInvoiceDetail.RowNumber,
                    purchaseInvoiceDetail.ItemRecordNumber,
                    purchaseInvoiceDetail.GLAcntNumber,
                    tranLinesRow.Amount,
                    purchaseInvoiceDetail.Amount);

            // A deferred line is not added to this invoice. Its amount is added to MainAmount, and
            // the top detail row is set to the new total, so the main line must already be detail
            // 0. DistToQBTransRow remembers which QuickBooks line the distribution came from.
            if (AssignToOrderAndCheckForDeferral(tranDocsRow.Key, tranDocsRow.TransactionType, (int)tranLinesRow.Line, purchaseInvoiceDetail))
            {
                DeferredDetailLines.Add(purchaseInvoiceDetail);

                DistToQBTransRow.Add(purchaseInvoiceDetail.DistNumber, tranLinesRow.Line);
                purchaseInvoice.MainAmount += purchaseInvoiceDetail.Amount;
                purchaseInvoice.PurchaseInvoiceDetails[0].Amount = purchaseInvoice.MainAmount;
            }
            else
            {
                purchaseInvoice.PurchaseInvoiceDetails.Add(purchaseInvoiceDetail);
            }

            s_rowNum++;

            #region Item with No Associated Account Logic

            // With no asset, COGS or COGS debit value, the chain simply moves on. Otherwise
            // GetNextNormalRow picks the next key, starting from NextTransaction.
            if (tranLinesRow.AccountAsset == 0 && tranLinesRow.AccountCOGS == 0 && tranLinesRow.DebitCOGS == 0)
            {
                // No link to any accounting data so skip any processing for accounting.
                return (tranLinesRow.NextTransaction);
            }
            else
            {
                return (GetNextNormalRow(tranLinesRow.NextTransaction, m_inventoryReceiptsTranLinesTable));
            }

            #endregion
        }

        /// <summary>
        /// Links a deferred invoice line to the purchase order's PostOrder and to its line index
        /// there. The order key must resolve, because the result is used without a null check.
        /// </summary>
        protected override void AssignInvoiceLine(TransactionDetail line, int orderKey, int orderLine)
        {
            PurchaseInvoiceDetail invoiceLine = (PurchaseInvoiceDetail)line;
            PurchaseOrder purchaseOrder = GetPurchaseOrderForKey(orderKey);

            invoiceLine.LinkToAnotherTrx = purchaseOrder.PostOrder;
            invoiceLine.LinkToAnotherTrxIndex = (uint)orderLine;
        }

        /// <summary>
        /// Makes a new invoice for the current order that shares the base invoice's vendor, dates,
        /// texts, addresses and GL account. It gets a fresh unique reference generated from the
        /// base invoice's reference.
        /// </summary>
        protected override Transaction CreateSplitInvoice(Transaction baseTransaction)
        {
            PurchaseInvoice basePurchaseInvoice = (PurchaseInvoice)baseTransaction;
            PurchaseInvoice splitInvoice = new PurchaseInvoice();
            splitInvoice.SkipPropertyLevelValidation = true;

            splitInvoice.LoadDefaults();
            splitInvoice.JournalKey.Period = basePurchaseInvoice.JournalKey.Period;
            splitInvoice.TrxIsPosted = 0;

            splitInvoice.LedgerKey.Date = basePurchaseInvoice.LedgerKey.Date;
            splitInvoice.LedgerKey.RecordNumber = basePurchaseInvoice.LedgerKey.RecordNumber;
            splitInvoice.Description = basePurchaseInvoice.Description;
            splitInvoice.LastActivityDate = basePurchaseInvoice.LastActivityDate;
            splitInvoice.Comment2 = basePurchaseInvoice.Comment2;
            splitInvoice.TermsDescription = basePurchaseInvoice.TermsDescription;
            splitInvoice.IsDropShip = basePurchaseInvoice.IsDropShip;
            splitInvoice.WaitingForBill = basePurchaseInvoice.WaitingForBill;

            splitInvoice.MainAddress = basePurchaseInvoice.MainAddress;
            splitInvoice.ShipTo = basePurchaseInvoice.ShipTo;

            splitInvoice.GLAcntNumber = basePurchaseInvoice.GLAcntNumber;
            splitInvoice.Reference = ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog(
                basePurchaseInvoice.Reference, TransactionTypeName, "Purchase Invoice", basePurchaseInvoice.LedgerKey.Date);

            // The order comes from CurrentOrderKey, so that key must be set before this is called.
            PurchaseOrder purchaseOrder = GetPurchaseOrderForKey(CurrentOrderKey);
            splitInvoice.INV_POSOOrderNumber = purchaseOrder.Reference;

            // The total and the copied top row both start at 0. AddLineToInvoice then adjusts them
            // once per line that is added.
            splitInvoice.MainAmount = 0;

            //Copy the top row from the base invoice, including the distributions number
            PurchaseInvoiceDetail splitPurchaseInvoiceDetail = new PurchaseInvoiceDetail();
            splitPurchaseInvoiceDetail.SkipPropertyLevelValidation = true;

            splitPurchaseInvoiceDetail.LoadDefaults();
            splitPurchaseInvoiceDetail.RowDate = basePurchaseInvoice.PurchaseInvoiceDetails[0].RowDate;
            splitPurchaseInvoiceDetail.RowNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].RowNumber;
            splitPurchaseInvoiceDetail.GLAcntNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].GLAcntNumber;
            splitPurchaseInvoiceDetail.DistNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].DistNumber;
            splitPurchaseInvoiceDetail.JobRecordNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].JobRecordNumber;
            splitPurchaseInvoiceDetail.ItemRecordNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].ItemRecordNumber;
            splitPurchaseInvoiceDetail.RowDescription = basePurchaseInvoice.PurchaseInvoiceDetails[0].RowDescription;
            splitPurchaseInvoiceDetail.Quantity = basePurchaseInvoice.PurchaseInvoiceDetails[0].Quantity;
            splitPurchaseInvoiceDetail.StockingQuantity = basePurchaseInvoice.PurchaseInvoiceDetails[0].StockingQuantity;
            splitPurchaseInvoiceDetail.UnitPrice = basePurchaseInvoice.PurchaseInvoiceDetails[0].UnitPrice;
            splitPurchaseInvoiceDetail.StockingUnitPrice = basePurchaseInvoice.PurchaseInvoiceDetails[0].StockingUnitPrice;
            splitPurchaseInvoiceDetail.ItemRecordNumber = basePurchaseInvoice.PurchaseInvoiceDetails[0].ItemRecordNumber;
            splitPurchaseInvoiceDetail.Amount = 0;
            splitInvoice.PurchaseInvoiceDetails.Add(splitPurchaseInvoiceDetail);

            return (splitInvoice);
        }

        /// <summary>
        /// Each added line is subtracted from both MainAmount and the top row. Lines of 40 and 60
        /// leave both at -100.
        /// </summary>
        protected override void AddLineToInvoice(TransactionDetail line, Transaction splitInvoice)
        {
            PurchaseInvoice purchaseInvoice = (PurchaseInvoice)splitInvoice;
            PurchaseInvoiceDetail purchaseInvoiceDetail = (PurchaseInvoiceDetail)line;

            // Amount of this line is subtracted from the main amount and the top row of the split invoice
            purchaseInvoice.PurchaseInvoiceDetails.Add(purchaseInvoiceDetail);
            purchaseInvoice.MainAmount -= purchaseInvoiceDetail.Amount;
            PurchaseInvoiceDetail firstLine = purchaseInvoice.PurchaseInvoiceDetails[0];
            firstLine.Amount -= purchaseInvoiceDetail.Amount;

            // keep track of the distributions per split invoice
            if (purchaseInvoice.LastUsedDistNumber < purchaseInvoiceDetail.DistNumber)
            {
                purchaseInvoice.LastUsedDistNumber = purchaseInvoiceDetail.DistNumber;
            }
        }

        /// <summary>
        /// String properties are truncated before validation. An invalid split invoice is not added
        /// to either list, so it is neither saved nor recorded under the current document key.
        /// </summary>
        protected override void AddSplitInvoice(Transaction splitInvoice)
        {
            PurchaseInvoice purchaseInvoice = (PurchaseInvoice)splitInvoice;

            ZenvatoEntityAdapter.TruncateStringProperties(purchaseInvoice);

            if (ValidateTransaction(purchaseInvoice))
            {
                // A valid split invoice goes into both the save list and the current document's
                // list, so it ends up under the same key as its base invoice.
                m_pawPurchaseInvoiceList.Add(purchaseInvoice);
                m_keyPurchaseInvoiceList.Add(purchaseInvoice);
            }
        }
    }
}
