/*
 * Converts QuickBooks receipt documents, with their transaction lines and links to invoices, into
 * Zenvato cash receipts. ExtractTables caches the typed tables, and each document index then goes
 * through MapDoc to MapData. MapData builds row zero from the first line, then either applies the
 * amount to linked sales invoices or, with no links, copies the lines as a prepayment receipt.
 * Amounts already applied to each invoice live in the shared InvoiceCreditAndPaymentsDictionary,
 * so earlier receipts reduce what later ones can apply. Roll-up invoices, prepayment receipts and
 * discount credit memos are saved at once, while main receipts collect in a list that
 * SaveEntityList saves at the end.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
   using System;
   using System.Collections.Generic;
   using System.Data;
   using Sage.Zenvato.BusinessLogic;
   using Sage.Zenvato.BusinessLogic.Collections;
   using Sage.Zenvato.Common;
   using Sage.Zenvato.DataTypes;
   using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
   using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
   using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

   /// <summary>
   /// State lives in instance fields set by CreateEntityList and ExtractTables, so both must run
   /// before MapDoc, TransactionCount or SaveEntityList use them.
   /// </summary>
   public class ReceiptsInvoicesAdapter : TransactionImportAdapter
   {
      /// <summary>
      /// Receipts that passed validation in MapData; saved as one batch by SaveEntityList.
      /// </summary>
      private CashReceiptList m_cashReceiptList;
      /// <summary>
      /// Typed dataset cast from the argument of ExtractTables; the three tables below are taken
      /// from it.
      /// </summary>
      private ReceiptsAgainstInvoicesDataSet m_receiptsAgainstInvoicesTypedDataSet;
      /// <summary>
      /// Header documents; its row count is TransactionCount, and its row indexes are what
      /// GetDocRowInfo and MapDoc receive.
      /// </summary>
      private ReceiptsAgainstInvoicesDataSet.TranDocsDataTable m_receiptsAgainstInvoicesTranDocsTable;
      /// <summary>
      /// Transaction lines, chained per document from FirstTransaction through each line's
      /// NextTransaction key.
      /// </summary>
      private ReceiptsAgainstInvoicesDataSet.TranLinesDataTable m_receiptsAgainstInvoicesTranLinesTable;
      /// <summary>
      /// Links from a receipt document (DocumentFrom) to the document it pays (DocumentTo), with
      /// Amount and Balance values that CreateInvoiceRollUpAndReceipt adds to size a roll-up
      /// invoice.
      /// </summary>
      private ReceiptsAgainstInvoicesDataSet.TranLinksDataTable m_receiptsAgainstInvoicesTranLinksTable;
      #region Constructors
      public ReceiptsInvoicesAdapter()
      {
      }
      #endregion Constructors
      #region Public Properties
      /// <summary>
      ///    Gets the name of the import. May be displayed to the user.
      /// </summary>
      public override string ProgressName
      {
         get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.ProgressText"); }
      }

      /// <summary>
      ///    Gets the Transaction Type string constant (with no key) that this adapter is responsible for importing.
      /// </summary>
      public override string TransactionTypeName
      {
         get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.TransactionTypeName"); }
      }
      #endregion Public Properties
      #region Protected Properties
      protected override int TransactionCount
      {
         // Reads the cached TranDocs table, so it only works after ExtractTables.
         get { return m_receiptsAgainstInvoicesTranDocsTable.Count; }
      }

      public override List<QuickBooksEntities> Dependencies
      {
         get
         {
            // Built once on first access and reused after that. MapHeaderAndRowZero reads the
            // PaymentMethods data named here as associatedData[0].
            if (m_dependencies == null)
            {
               m_dependencies = new List<QuickBooksEntities>();

               m_dependencies.Add(QuickBooksEntities.ReceiptsAgainstInvoices);
               m_dependencies.Add(QuickBooksEntities.PaymentMethods);
            }

            return m_dependencies;
         }
      }
      #endregion Protected Properties

      #region Protected Methods

      protected override void CreateEntityList()
      {
         // A fresh list for each run; MapData adds to it and SaveEntityList saves it.
         m_cashReceiptList = new CashReceiptList();
      }

      /// <summary>
      ///    This method will extract main and children tables from the main dataset
      /// </summary>
      /// <param name="transactionDataset">A transaction-specific dataset containing top level and children tables</param>
      protected override void ExtractTables(DataSet transactionDataset)
      {
         // The cast throws InvalidCastException if the dataset is not a
         // ReceiptsAgainstInvoicesDataSet.
         m_receiptsAgainstInvoicesTypedDataSet = (ReceiptsAgainstInvoicesDataSet)transactionDataset;

         m_receiptsAgainstInvoicesTranDocsTable = m_receiptsAgainstInvoicesTypedDataSet.TranDocs;
         m_receiptsAgainstInvoicesTranLinesTable = m_receiptsAgainstInvoicesTypedDataSet.TranLines;
         m_receiptsAgainstInvoicesTranLinksTable = m_receiptsAgainstInvoicesTypedDataSet.TranLinks;
      }

      protected override DocRowInfo GetDocRowInfo(int i)
      {
         ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc =
            (ReceiptsAgainstInvoicesDataSet.TranDocsRow)m_receiptsAgainstInvoicesTranDocsTable.Rows[i];

         // Only header fields are read; lines and links are not touched here.
         return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
      }

      /// <summary>
      ///    This method will map one dataset row from main table and its related children(if any) to
      ///    zenvato object model.
      /// </summary>
      protected override void MapDoc(int i, params DataTable[] associatedData)
      {
         ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc =
            (ReceiptsAgainstInvoicesDataSet.TranDocsRow)m_receiptsAgainstInvoicesTranDocsTable.Rows[i];

         // Only the first associated table is forwarded. MapData passes it on, and
         // MapHeaderAndRowZero casts its rows to payment methods.
         MapData(drDoc, m_receiptsAgainstInvoicesTranLinesTable, m_receiptsAgainstInvoicesTranLinksTable,
                                associatedData[0]);
      }

      /// <summary>
      ///    This method will save all objects of EntityList type to Zenvato database
      /// </summary>
      protected override void SaveEntityList()
      {
         // Main receipts are saved only here, after every document is mapped, whereas roll-up
         // invoices, prepayments and credit memos were saved during mapping. The saved list is
         // then put into the shared EntityListHash under the ReceiptsAgainstInvoices key.
         m_cashReceiptList.Save();
         ZenvatoEntityAdapter.EntityListHash.Add("ReceiptsAgainstInvoices", m_cashReceiptList);
      }
      #endregion Protected Methods

      //Private Methods

      private void MapData(ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable,
         ReceiptsAgainstInvoicesDataSet.TranLinksDataTable tranLinksTable, params DataTable[] associatedData)
      {
         // Stays false if every link is skipped or has a zero amount, which sends the document to
         // the error log instead of the list.
         bool foundInvoiceReceipt = false;
         // Sum of link amounts applied to invoices; later compared with the header amount to find
         // any unapplied remainder.
         decimal totalReceiptsAgainstInvoices = 0;

         CashReceipt cashReceipt = new CashReceipt();
         // Property checks are off while fields are filled in bulk; ValidateTransaction checks the
         // whole receipt at the end instead.
         cashReceipt.SkipPropertyLevelValidation = true;
         cashReceipt.LoadDefaults();
         // The period comes from the QuickBooks document date, and the receipt is imported as
         // unposted.
         cashReceipt.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);
         cashReceipt.TrxIsPosted = 0;
         cashReceipt.LedgerKey.Date = drDoc.Date;
         cashReceipt.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType,
            "Cash Receipt", drDoc.Date);
         cashReceipt.CustomerSONo = StringUtilities.Head(drDoc.DocumentNumber2.Trim(), 20).Trim(); //A Sales Order Number holds up to 20 characters

         MapHeaderAndRowZero(cashReceipt, drDoc, tranLinesTable, associatedData[0]);
         ReceiptsAgainstInvoicesDataSet.TranLinksDataTable invoiceTransaction = tranLinksTable;
         // Links whose DocumentFrom is this document's key; a non-empty result means the receipt
         // pays invoices or charges.
         DataRow[] invoiceDocs = invoiceTransaction.Select("DocumentFrom = " + drDoc.Key);
         if (invoiceDocs.Length > 0) //These are ReceiptsAgainstInvoices
         {
            // Discount lines are fetched first so that links coming from them are not counted as
            // payments.
            List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> discountLinesFromQuickBooks = GetDiscountTranLines(drDoc, tranLinesTable);
            // Numbering starts at 1 because row 0 belongs to MapHeaderAndRowZero; the counter is
            // passed by reference and bumped for each invoice row.
            uint rowNumber = 1;
            foreach (DataRow tmp in invoiceDocs)
            {
               ReceiptsAgainstInvoicesDataSet.TranLinksRow tranLinksRow = (ReceiptsAgainstInvoicesDataSet.TranLinksRow)tmp;
               // Links to any transaction type other than customer invoices and charges are
               // ignored entirely.
               if ((tranLinksRow.TransactionTypeTo == "CustInvc" || tranLinksRow.TransactionTypeTo == "CustChrg") &&
                   // If the "line from" is in the discount line list, it is a discount. QB lists discounts as Tran Links.
                   (tranLinksRow.LineFrom == 0 || (discountLinesFromQuickBooks.Find(d => d.Key == tranLinksRow.LineFrom) == null)))
               {
                  // Zero-amount links add nothing and do not mark the receipt as found.
                  if (tranLinksRow.Amount != 0)
                  {
                     foundInvoiceReceipt = true;
                     totalReceiptsAgainstInvoices = tranLinksRow.Amount + totalReceiptsAgainstInvoices;
                     // Null means the invoice has no Zenvato counterpart, in which case a roll-up
                     // invoice is created to receive the payment.
                     List<SalesInvoice> salesInvoices = GetSalesInvoicesForKey(tranLinksRow.DocumentTo);
                     if (salesInvoices != null)
                     {
                        // The link amount is spread over the invoices in list order, each taking
                        // at most its open amount. Example: a link of 150 with invoice A (100, 30
                        // already applied) and invoice B (200): A takes 70, leaving 80, and B
                        // takes 80.
                        decimal amount = tranLinksRow.Amount;
                        foreach (SalesInvoice salesInvoice in salesInvoices)
                        {
                           if (amount <= 0)
                           {
                              break;
                           }
                           decimal totalForInvoice = salesInvoice.MainAmount;
                           // The last invoice is not reduced by earlier applications, so any
                           // remainder that reaches it is applied up to its full main amount.
                           if (salesInvoice != salesInvoices[salesInvoices.Count - 1])
                           {
                              totalForInvoice = totalForInvoice - ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[salesInvoice];
                           }
                           // Invoices with nothing open are skipped without using any of the
                           // amount.
                           if (totalForInvoice <= 0)
                           {
                              continue;
                           }
                           if (totalForInvoice > amount)
                           {
                              totalForInvoice = amount;
                           }
                           amount = amount - totalForInvoice;
                           CreateReceiptForLinkedInvoice(totalForInvoice, cashReceipt, salesInvoice, ref rowNumber);
                           // Records the application so later receipts see less open on this
                           // invoice.
                           ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[salesInvoice] = ZenvatoEntityAdapter.InvoiceCreditAndPaymentsDictionary[salesInvoice] + totalForInvoice;
                        }
                     }
                     else
                     {
                        CreateInvoiceRollUpAndReceipt(tranLinksRow, cashReceipt, ref rowNumber);
                     }
                  }
               }
            }
            // Any excess of the receipt over what was applied becomes a separate prepayment
            // receipt. Example: header 500 and applied 450, so a 50 prepayment is saved, and this
            // receipt and its row 0 drop to 450.
            if (cashReceipt.MainAmount > (totalReceiptsAgainstInvoices))
            {
               decimal difference = cashReceipt.MainAmount - totalReceiptsAgainstInvoices;
               CreatePrePaymentCashReceipt(difference, cashReceipt, drDoc, tranLinesTable);
               cashReceipt.MainAmount = totalReceiptsAgainstInvoices;
               //This is required as a workaround until fix is made to CRUD that changes the 
               //distribution sum relative to the header main amount.
               cashReceipt.CashReceiptDetails[0].Amount = totalReceiptsAgainstInvoices;
            }

            // Discounts are handled after row 0 and the invoice rows exist, because
            // MapSingleDiscount edits detail index 1.
            MapDiscounts(cashReceipt, drDoc, tranLinesTable, tranLinksTable);
            // Sales tax rows are added last, after all regular and discount rows.
            CreateEmptySalesTaxDistribution(cashReceipt);
         }
         else //Regular Receipt with no links.
         {
            // A receipt with no links always counts as found; its lines are copied as a
            // prepayment.
            foundInvoiceReceipt = true;
            CreateReceiptWithNoLink(cashReceipt, drDoc, tranLinesTable);
         }

         // A receipt whose customer record number is still 0 is logged as not mapped instead of
         // being saved.
         if (foundInvoiceReceipt && (cashReceipt.LedgerKey.RecordNumber != 0))
         {
            SetUnnamedCashReceipt(cashReceipt);
            // String properties are truncated before validation runs.
            ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt);
            if (ValidateTransaction(cashReceipt))
            {
               // Logs the source key, customer, account and amount of the accepted receipt.
               QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                   String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.HeaderRow.LogInfoText"),
                    drDoc.Key, cashReceipt.LedgerKey.RecordNumber, cashReceipt.GLAcntNumber, cashReceipt.MainAmount));

               // Added to the batch that SaveEntityList saves, and handed to
               // DepositsReceiptsLinking.
               m_cashReceiptList.Add(cashReceipt);
               DepositsReceiptsLinking.Instance.AddReceipt(cashReceipt);
            }
         }
         else
         {
            // A document with no applied link or no customer produces only this error entry.
            QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.HeaderRowNotMapped.LogErrorText"),
                 drDoc.Key);
         }
      }

      /// <summary>
      /// Public and static, so it can be applied to any receipt. New rows take RowNumber equal to
      /// the current detail count, so they follow the existing rows in order.
      /// </summary>
      public static void CreateEmptySalesTaxDistribution(CashReceipt cashReceipt)
      {
         // Create an empty Detail Row with zero amount for each Sales Tax Auth in the cashReceiptHeader's Sales TAx Code list (if there is a Sales tax code)
         // We do this to keep Zenvato UI from changing the sales tax jrnl rows when the document is opened a saved.
         if (!String.IsNullOrEmpty(cashReceipt.SalesTaxCode))
         {
            SalesTaxCode salesTaxCode = new SalesTaxCode();
            salesTaxCode.SkipPropertyLevelValidation = true;
            // The tax code is loaded by its stored code to get its list of authorities.
            salesTaxCode.Load(cashReceipt.SalesTaxCode);

            foreach (string salesTaxAuth in salesTaxCode.SalesTaxAuthorities)
            {
               if (String.IsNullOrEmpty(salesTaxAuth))
               {
                  // An empty authority entry ends the method at once, so authorities after it get
                  // no row.
                  return;
               }

               CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
               cashReceiptDetailLine.SkipPropertyLevelValidation = true;
               cashReceiptDetailLine.LoadDefaults();
               SalesTaxAuthority salesTaxAuthority = new SalesTaxAuthority();
               salesTaxAuthority.SkipPropertyLevelValidation = true;
               salesTaxAuthority.Load(salesTaxAuth);
               // Each row posts to the authority's GL account with a zero amount and the sales-tax
               // row type.
               cashReceiptDetailLine.GLAcntNumber = salesTaxAuthority.GLAcntNumber;
               cashReceiptDetailLine.RowDescription = salesTaxAuthority.Description;
               cashReceiptDetailLine.TaxAuthorityCode = salesTaxAuth;
               cashReceiptDetailLine.RowDate = cashReceipt.LedgerKey.Date;
               cashReceiptDetailLine.Amount = 0;
               cashReceiptDetailLine.RowType = JrnlRowType.SalesTax;
               cashReceiptDetailLine.RowNumber = (uint)cashReceipt.CashReceiptDetails.Count;
               cashReceipt.CashReceiptDetails.Add(cashReceiptDetailLine);
            }
         }
      }

      /// <summary>
      /// Builds the header from the document's first line (GL account, customer, address, tax code,
      /// amount, due date and payment method) and adds a matching row 0. If the first line is
      /// missing, nothing is set and no row is added.
      /// </summary>
      private void MapHeaderAndRowZero(CashReceipt cashReceipt, ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable, 
         params DataTable[] associatedData)
      {
         // Row zero is treated as the header Memo so we need to make sure we match it up here.
         DataRow[] tranLineRows = tranLinesTable.Select("Key = " + drDoc.FirstTransaction);
         if (tranLineRows.Length > 0)
         {
            ReceiptsAgainstInvoicesDataSet.TranLinesRow drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)tranLineRows[0];

            CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
            cashReceiptDetailLine.SkipPropertyLevelValidation = true;
            cashReceiptDetailLine.LoadDefaults();

            cashReceiptDetailLine.RowDate = drLine.Date;

            //The initial value of 1.1.0.26 was for asset account. With 2010 R2 changes
            //the group changed to 0. The account will be picked from ID property.
            cashReceipt.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account,
               DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
            // Row 0 posts to the same account as the header.
            cashReceiptDetailLine.GLAcntNumber = cashReceipt.GLAcntNumber;
            // Customer data is read only for CustJob entities; other entity types leave the
            // customer unset.
            if (drLine.EntityType == "CustJob")
            {
               try
               {
                  // Any exception from the customer lookup is logged at debug level, and mapping
                  // continues without customer details.
                  Customer customer = GetCustomerForKey((int)drLine.Entity, true);
                  if (customer != null)
                  {
                     cashReceipt.LedgerKey.RecordNumber = customer.RecordNumber;
                     // Address, name, description and sales tax code all come from the customer's
                     // Main address.
                     NameAndAddress address =
                        customer.Addresses.GetByTypeCode(CustomerAddressType.Main).AddressData;
                     SetAddresses((NameAndAddress)cashReceipt.MainAddress, address.Address1, address.Address2, address.City,
                                  address.State, address.Zip);
                     cashReceipt.MainAddress.Name = address.Name;
                     cashReceipt.SalesTaxCode = customer.Addresses.GetByTypeCode(CustomerAddressType.Main).SalesTaxCode;
                     cashReceipt.Description = address.Name;
                  }
               }
               catch (Exception e)
               {
                  QuickBooksConversionLogFile.Instance.DebugFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                      ResourceManager.Instance.GetString(
                          "Conversion.QuickBooks.ChartOfAccounts.AllAccounts.LogErrorText"),
                          e.Message);
               }
            }

            // The header amount and row 0 both take the first line's amount; MapData may later
            // reduce both when part of it becomes a prepayment.
            cashReceipt.MainAmount = drLine.Amount;
            cashReceiptDetailLine.Amount = drLine.Amount;
            cashReceiptDetailLine.RowNumber = 0;
            cashReceiptDetailLine.RowType = JrnlRowType.Regular;

            if (drLine.EntityType == "CustJob")
            {
               // The same entity key is looked up as a job to tag row 0.
               Job job = GetJobForKey((int)drLine.Entity);
               if (job != null)
               {
                  cashReceiptDetailLine.JobRecordNumber = job.RecordNumber;
               }
            }

            // An Item of 0 means no inventory item.
            if (drLine.Item != 0)
            {
               InventoryItem item = GetInventoryItemForKey((int)drLine.Item);
               if (item != null)
               {
                  cashReceiptDetailLine.ItemRecordNumber = item.RecordNumber;
               }
            }

            // Zero ticks is DateTime.MinValue, which stands for an unset due date, so only a real
            // date is copied.
            DateTime emptyDate = new DateTime(0);
            if (drLine.Due != emptyDate)
            {
               cashReceipt.DateDue = drLine.Due;
            }

            // The line's PaymentMethod is a key into the payment methods table; with no match, the
            // receipt keeps its default method.
            DataRow[] expenseRows = associatedData[0].Select("Key = " + drLine.PaymentMethod);
            if (expenseRows.Length > 0)
            {
               PaymentMethodsDataSet.PaymentMethodsRow paymentMethod =
                  (PaymentMethodsDataSet.PaymentMethodsRow)expenseRows[0];
               // Names are cut to 20 characters, with trimming before and after so cut spaces do
               // not remain.
               cashReceipt.PaymentMethod = StringUtilities.Head(paymentMethod.Name.Trim(), 20).Trim();
            }

            QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.DetailRow.LogInfoText"),
                   drLine.Key, cashReceiptDetailLine.RowNumber, cashReceiptDetailLine.ItemRecordNumber, cashReceiptDetailLine.GLAcntNumber,
                   drLine.Amount, cashReceiptDetailLine.Amount));

            cashReceipt.CashReceiptDetails.Add(cashReceiptDetailLine);
         }
      }

      /// <summary>
      /// Sorts the details with SortTransactionDetailByRowNumberAndSalesTax, then rewrites
      /// RowNumber as 0 to n-1 so that each number matches its list position.
      /// </summary>
      private void RenumberDisbtributionLines(CashReceipt cashReceipt)
      {
         cashReceipt.CashReceiptDetails.Sort(new SortTransactionDetailByRowNumberAndSalesTax());

         for (int index = 0; index < cashReceipt.CashReceiptDetails.Count; index++)
         {
            cashReceipt.CashReceiptDetails[index].RowNumber = (uint)index;
         }
      }

      /// <summary>
      /// Adds one row that applies the amount to an invoice: negative, on the invoice's GL account,
      /// and linked by its PostOrder and reference. Example: an amount of 70 gives a row of -70,
      /// which offsets part of the positive row 0.
      /// </summary>
      private void CreateReceiptForLinkedInvoice(decimal amount, CashReceipt cashReceipt, SalesInvoice salesInvoice, ref uint rowNumber)
      {
         CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
         cashReceiptDetailLine.SkipPropertyLevelValidation = true;
         cashReceiptDetailLine.LoadDefaults();

         cashReceiptDetailLine.RowDate = cashReceipt.LedgerKey.Date;
         cashReceiptDetailLine.RowNumber = rowNumber++;
         cashReceiptDetailLine.GLAcntNumber = salesInvoice.GLAcntNumber;
         cashReceiptDetailLine.LinkToAnotherTrx = salesInvoice.PostOrder;
         cashReceiptDetailLine.InvNumForThisTrx = salesInvoice.Reference;
         cashReceiptDetailLine.Amount = -amount;

         cashReceipt.CashReceiptDetails.Add(cashReceiptDetailLine);
         // Renumbering after each add keeps RowNumber equal to position, so the caller's counter
         // only affects sort order.
         RenumberDisbtributionLines(cashReceipt);
      }

      /// <summary>
      /// Used when the linked QuickBooks invoice has no Zenvato invoice: it saves a roll-up invoice
      /// for the customer and applies the link amount to it. Example: Amount 60 and Balance 40 give
      /// a 100 invoice with rows 100, -60 and -40; with Balance 0 the rows are 60 and -60.
      /// </summary>
      private void CreateInvoiceRollUpAndReceipt(ReceiptsAgainstInvoicesDataSet.TranLinksRow tranLinksRow, CashReceipt cashReceipt, ref uint rowNumber)
      {
         SalesInvoice salesInvoice = new SalesInvoice();
         salesInvoice.SkipPropertyLevelValidation = true;
         salesInvoice.LoadDefaults();
         salesInvoice.LedgerKey.RecordNumber = cashReceipt.LedgerKey.RecordNumber;
         // The invoice total is the link's Amount plus its Balance.
         salesInvoice.MainAmount = tranLinksRow.Amount + tranLinksRow.Balance;
         salesInvoice.LedgerKey.Date = cashReceipt.LedgerKey.Date;
         salesInvoice.Comment = "Roll Up Transaction";
         salesInvoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(tranLinksRow.Date);
         // The reference is generated fresh, not taken from QuickBooks.
         salesInvoice.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReference();

         SalesInvoiceDetail detail = new SalesInvoiceDetail();
         detail.SkipPropertyLevelValidation = true;
         detail.LoadDefaults();
         salesInvoice.GLAcntNumber = cashReceipt.GLAcntNumber;
         detail.GLAcntNumber = cashReceipt.GLAcntNumber;
         detail.RowDate = tranLinksRow.Date;
         detail.RowNumber = 0;
         detail.Amount = tranLinksRow.Amount + tranLinksRow.Balance;
         detail.RowDescription = "Roll Up Transaction";
         salesInvoice.SalesInvoiceDetails.Add(detail);

         detail = new SalesInvoiceDetail();
         detail.SkipPropertyLevelValidation = true;
         detail.LoadDefaults();
         detail.GLAcntNumber = cashReceipt.GLAcntNumber;
         detail.RowDate = tranLinksRow.Date;
         detail.RowNumber = 1;
         detail.Amount = -tranLinksRow.Amount;
         detail.RowDescription = "Roll Up Transaction";
         salesInvoice.SalesInvoiceDetails.Add(detail);
         // The third row is only added when Balance is positive.
         if (tranLinksRow.Balance > 0)
         {
            // Need to add another line with the total amount off the roll up invoice so that 
            // we get a positive balance instead of a credit.
            detail = new SalesInvoiceDetail();
            detail.SkipPropertyLevelValidation = true;
            detail.LoadDefaults();
            detail.GLAcntNumber = cashReceipt.GLAcntNumber;
            detail.RowDate = tranLinksRow.Date;
            detail.RowNumber = 2;
            detail.Amount = -tranLinksRow.Balance;
            detail.RowDescription = "Roll Up Transaction";
            salesInvoice.SalesInvoiceDetails.Add(detail);
         }

         ZenvatoEntityAdapter.TruncateStringProperties(salesInvoice);
         // If validation fails, nothing is saved and no receipt row is added, although the link
         // amount was already added to the caller's total.
         if (ValidateTransaction(salesInvoice))
         {
            salesInvoice.Save();
            CreateReceiptForLinkedInvoice(tranLinksRow.Amount, cashReceipt, salesInvoice, ref rowNumber);
         }
      }

      /// <summary>
      /// Saves a separate prepayment receipt for the unapplied difference. It has a positive row 0
      /// on the receipt's account and a negative offset row on another account taken from the
      /// document's lines.
      /// </summary>
      private void CreatePrePaymentCashReceipt(decimal difference, CashReceipt originalCashReceipt, ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc,
         ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable)
      {
         CashReceipt prepaymentReceipt = new CashReceipt();
         // Only header values are read from the clone; the receipt that is saved is built from
         // defaults below.
         prepaymentReceipt = (CashReceipt)originalCashReceipt.Clone();

         //This will copy everything from the UW cash receipt. 
         //Now we need to change a couple of header fields and create the detail rows relating to the unapplied amount.
         CashReceipt cashReceiptPrepayment = new CashReceipt();
         cashReceiptPrepayment.SkipPropertyLevelValidation = true;
         cashReceiptPrepayment.LoadDefaults();
         // The journal and ledger keys come from the clone, so the period, date and customer
         // number match the original.
         cashReceiptPrepayment.JournalKey = prepaymentReceipt.JournalKey;
         cashReceiptPrepayment.LedgerKey = prepaymentReceipt.LedgerKey;
         cashReceiptPrepayment.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReference();
         cashReceiptPrepayment.Memo = "PrePayment";
         cashReceiptPrepayment.GLAcntNumber = prepaymentReceipt.GLAcntNumber;
         cashReceiptPrepayment.MainAmount = difference;
         cashReceiptPrepayment.IsPrepayment = true;
         // Keep track of which cash receipts are the prepayments and which are attached to single Sales invoices.
         cashReceiptPrepayment.Description = prepaymentReceipt.Description;
         cashReceiptPrepayment.MainAddress.Name = prepaymentReceipt.Description;

         // We need to get the check address from the main customer
         ReceiptsAgainstInvoicesDataSet.TranLinesRow drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)tranLinesTable.Select("Key = " + drDoc.FirstTransaction)[0];
         // The customer is looked up with no entity-type check; if found, its main address
         // replaces the description set above.
         Customer customer = GetCustomerForKey((int)drLine.Entity, true);
         if (customer != null)
         {
            NameAndAddress address =
               customer.Addresses.GetByTypeCode(CustomerAddressType.Main).AddressData;
            SetAddresses((NameAndAddress)cashReceiptPrepayment.MainAddress, address.Address1, address.Address2, address.City,
                         address.State, address.Zip);
            cashReceiptPrepayment.MainAddress.Name = address.Name;
            cashReceiptPrepayment.SalesTaxCode = customer.Addresses.GetByTypeCode(CustomerAddressType.Main).SalesTaxCode;
            cashReceiptPrepayment.Description = address.Name;
         }

         // Start of the line chain that is walked below to find an offset account.
         int currentTransaction = drDoc.FirstTransaction;
         CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
         int detailLineCount = 0;

         cashReceiptDetailLine.SkipPropertyLevelValidation = true;
         cashReceiptDetailLine.LoadDefaults();
         cashReceiptDetailLine.RowDate = cashReceiptPrepayment.LedgerKey.Date;
         cashReceiptDetailLine.RowNumber = 0;
         // Example: a difference of 50 gives row 0 of +50 here and row 1 of -50 below.
         cashReceiptDetailLine.Amount = difference;
         cashReceiptDetailLine.RowDescription = "PrePayment";
         cashReceiptDetailLine.GLAcntNumber = cashReceiptPrepayment.GLAcntNumber;
         cashReceiptPrepayment.CashReceiptDetails.Add(cashReceiptDetailLine);
         detailLineCount++;

         // Get the first Regular rowtype
         while (currentTransaction != 0)
         {
            drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)tranLinesTable.Select("Key = " + currentTransaction)[0];
            cashReceiptDetailLine = CreateReceiptDetailFromdrLine(drLine);
            // Lines on the prepayment's own account are skipped; the first line on any other
            // account supplies the offset account, job and item.
            if (cashReceiptDetailLine.GLAcntNumber == cashReceiptPrepayment.GLAcntNumber)
            {
               currentTransaction = drLine.NextTransaction;
               continue;
            }
            // Keeps the line's account but replaces its amount with the negated difference.
            cashReceiptDetailLine.Amount = -difference;
            cashReceiptDetailLine.RowDescription = "PrePayment";
            cashReceiptDetailLine.RowNumber = 1;
            cashReceiptPrepayment.CashReceiptDetails.Add(cashReceiptDetailLine);
            detailLineCount++;
            break;
         }

         // If no line used another account, the offset row falls back to the receipt's own
         // account, which leaves a balanced pair on one account.
         if (detailLineCount < 2)
         {
            cashReceiptDetailLine = new CashReceiptDetail();
            cashReceiptDetailLine.SkipPropertyLevelValidation = true;
            cashReceiptDetailLine.LoadDefaults();
            cashReceiptDetailLine.RowDate = cashReceiptPrepayment.LedgerKey.Date;
            cashReceiptDetailLine.RowNumber = 1;
            cashReceiptDetailLine.Amount = -difference;
            cashReceiptDetailLine.RowDescription = "PrePayment";
            cashReceiptDetailLine.GLAcntNumber = cashReceiptPrepayment.GLAcntNumber;
            cashReceiptPrepayment.CashReceiptDetails.Add(cashReceiptDetailLine);
         } 

         ZenvatoEntityAdapter.TruncateStringProperties(cashReceiptPrepayment);
         if (ValidateTransaction(cashReceiptPrepayment))
         {
            // Saved immediately, whether or not the main receipt later validates.
            cashReceiptPrepayment.Save();
         }
      }

      /// <summary>
      /// Fills a receipt that pays no invoice: it is marked as a prepayment, and each eligible line
      /// in the document's chain becomes a detail row.
      /// </summary>
      private void CreateReceiptWithNoLink(CashReceipt cashReceipt, ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable)
      {
         //This transaction does not have a Tran link associated to it, possible that it is a receipt with no 
         //relation to any other transactions.
         cashReceipt.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Cash Receipt", drDoc.Date);
         cashReceipt.IsPrepayment = true;

         int currentTransaction = drDoc.FirstTransaction; //Row with transaction Number
         // Walks the chain by NextTransaction until a key of 0 ends it.
         while (currentTransaction != 0)
         {
            DataRow[] tranLineRows = tranLinesTable.Select("Key = " + currentTransaction);
            if (tranLineRows.Length > 0)
            {
               ReceiptsAgainstInvoicesDataSet.TranLinesRow drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)tranLineRows[0];
               CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
               cashReceiptDetailLine.SkipPropertyLevelValidation = true;
               cashReceiptDetailLine.LoadDefaults();

               cashReceiptDetailLine.RowDate = drLine.Date;
               // Lines flagged DocumentMain "T" and lines with no account are skipped without
               // adding a row.
               if (drLine.DocumentMain == "T")
               {
                  currentTransaction = drLine.NextTransaction;
                  continue;
               }
               if (drLine.Account == 0)
               {
                  currentTransaction = drLine.NextTransaction;
                  continue;
               }

               // Row numbers come from the QuickBooks line number, not from a counter.
               cashReceiptDetailLine.RowNumber = drLine.Line;

               //The initial value of 1.1.0.28 was for Expense account. With 2010 R2 changes
               //the group changed to 0. The account will be picked from ID property.
               cashReceiptDetailLine.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account,
                  DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
               if (drLine.EntityType == "CustJob")
               {
                  Job job = GetJobForKey((int)drLine.Entity);
                  if (job != null)
                  {
                     cashReceiptDetailLine.JobRecordNumber = job.RecordNumber;
                  }
               }

               if (drLine.Item != 0)
               {
                  InventoryItem item = GetInventoryItemForKey((int)drLine.Item);
                  if (item != null)
                  {
                     cashReceiptDetailLine.ItemRecordNumber = item.RecordNumber;
                  }
               }
               cashReceiptDetailLine.Amount = drLine.Amount;

               // The memo is trimmed and cut to 160 characters to form the row description.
               cashReceiptDetailLine.RowDescription = 
                  StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();

               QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                   String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.DetailRow.LogInfoText"),
                      drLine.Key, cashReceiptDetailLine.RowNumber, cashReceiptDetailLine.ItemRecordNumber, cashReceiptDetailLine.GLAcntNumber,
                      drLine.Amount, cashReceiptDetailLine.Amount));

               cashReceipt.CashReceiptDetails.Add(cashReceiptDetailLine);
               currentTransaction = drLine.NextTransaction;
            }
            else
            {
               // A missing line key stops the walk; rows already added stay on the receipt.
               QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                   String.Format(ResourceManager.Instance.GetString(
                       "Conversion.QuickBooks.ReceiptsInvoice.DetailRowNotMapped.LogErrorText"),
                        currentTransaction));

               return;
            }
         }
      }

      /// <summary>
      /// Builds a regular detail row from one line, with its account, amount, line number, job and
      /// item, and logs it. The caller adds the row to a receipt and may override its amount and
      /// number.
      /// </summary>
      private CashReceiptDetail CreateReceiptDetailFromdrLine(ReceiptsAgainstInvoicesDataSet.TranLinesRow drLine)
      {
         CashReceiptDetail cashReceiptDetailLine = new CashReceiptDetail();
         cashReceiptDetailLine.SkipPropertyLevelValidation = true;
         cashReceiptDetailLine.LoadDefaults();

         cashReceiptDetailLine.RowDate = drLine.Date;
         cashReceiptDetailLine.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account,
            DefaultQBAccountNumbers.Instance.IncomeAccountNumber);
         cashReceiptDetailLine.Amount = drLine.Amount;

         cashReceiptDetailLine.RowNumber = drLine.Line;
         cashReceiptDetailLine.RowType = JrnlRowType.Regular;
         if (drLine.EntityType == "CustJob")
         {
            Job job = GetJobForKey((int)drLine.Entity);
            if (job != null)
            {
               cashReceiptDetailLine.JobRecordNumber = job.RecordNumber;
            }
         }

         if (drLine.Item != 0)
         {
            InventoryItem item = GetInventoryItemForKey((int)drLine.Item);
            if (item != null)
            {
               cashReceiptDetailLine.ItemRecordNumber = item.RecordNumber;
            }
         }

         QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
             String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.DetailRow.LogInfoText"),
                drLine.Key, cashReceiptDetailLine.RowNumber, cashReceiptDetailLine.ItemRecordNumber, cashReceiptDetailLine.GLAcntNumber,
                drLine.Amount, cashReceiptDetailLine.Amount));

         return cashReceiptDetailLine;
      }

      /// <summary>
      /// Chooses how discounts are booked by their count: with none it returns, with one it goes to
      /// MapSingleDiscount, and with two or more it logs a warning and turns each into a credit
      /// memo.
      /// </summary>
      private void MapDiscounts(CashReceipt cashReceipt, ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable,
         ReceiptsAgainstInvoicesDataSet.TranLinksDataTable tranLinksTable)
      {

         // Discount lines are recomputed here with the same rule MapData used to skip discount
         // links.
         List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> discountLinesFromQuickBooks = GetDiscountTranLines(drDoc, tranLinesTable);
         int discountRowCount = discountLinesFromQuickBooks.Count;

         // If there are no discounts just return.
         if (discountRowCount == 0)
         {
            return;
         }

         //This happens when there is a single invoice with a partial payment and a discount taken.
         //We cannot modify a Zenvato invoice to create a discount. Instead we will apply the partial payment
         //to the invoice and then create a credit memo for that amount with a discounted distribution.
         if (discountRowCount == 1)
         {
            MapSingleDiscount(cashReceipt, drDoc, discountLinesFromQuickBooks, tranLinksTable);
            return;
         }

         LogMultipleDiscountError(cashReceipt, discountLinesFromQuickBooks);
      }

      /// <summary>
      /// If there is exactly one link and its invoice amount equals the receipt plus the discount,
      /// the discount is added to the receipt itself; otherwise a warning is logged and a credit
      /// memo is saved. With no links, nothing happens.
      /// </summary>
      private void MapSingleDiscount(CashReceipt cashReceipt, ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> tranLines, 
         ReceiptsAgainstInvoicesDataSet.TranLinksDataTable tranLinksTable)
      {
         ReceiptsAgainstInvoicesDataSet.TranLinesRow tranLinesRow = tranLines[0];
         DataRow[] invoiceDocs = tranLinksTable.Select("DocumentFrom = " + drDoc.Key );
         // More than one link is handled as the multiple-invoice case, even with a single discount
         // line.
         if (invoiceDocs.Length > 1)
         {
            LogMultipleDiscountError(cashReceipt, tranLines);
            return;
         }
         if (invoiceDocs.Length == 1)
         {
            ReceiptsAgainstInvoicesDataSet.TranLinksRow tranLinksRow = (ReceiptsAgainstInvoicesDataSet.TranLinksRow)invoiceDocs[0];
            List<SalesInvoice> salesInvoices = GetSalesInvoicesForKey(tranLinksRow.DocumentTo);
            // Example: invoice 100, receipt 98 and discount 2 match, since 98 + 2 = 100; an
            // invoice of 120 would not match, and the discount would go to a credit memo.
            if (salesInvoices == null || salesInvoices.Count == 0 || salesInvoices[0].MainAmount != cashReceipt.MainAmount + tranLinesRow.Amount)
            {
               Customer customer = new Customer();
               customer.Load(cashReceipt.LedgerKey.RecordNumber);
               string description = null;
               if (customer != null)
               {
                  description = customer.Description;
               }
               QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                  ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.SingleInvoicePartialPaymentDiscount"),
                  description, cashReceipt.MainAmount, cashReceipt.LedgerKey.Date.ToString("MM/dd/yyyy"), cashReceipt.Reference);

               // Create a credit memo for the discount amount.
               CreateCreditMemoForDiscount(tranLinesRow, customer);

               return;
            }
            // Index 1 is the first invoice row after row 0. Example: -98 becomes -100, so with row
            // 0 at +98 and the discount row at +2, the rows sum to zero.
            CashReceiptDetail cashReceiptDetailLine = cashReceipt.CashReceiptDetails[1];
            cashReceiptDetailLine.Amount = cashReceiptDetailLine.Amount - tranLinesRow.Amount;
            cashReceiptDetailLine = new CashReceiptDetail();
            cashReceiptDetailLine.SkipPropertyLevelValidation = true;
            cashReceiptDetailLine.LoadDefaults();
            cashReceiptDetailLine.RowDate = tranLinesRow.Date;
            // The discount row carries the same invoice link and number as row 1, so it applies to
            // the same invoice.
            cashReceiptDetailLine.RowType = JrnlRowType.Discount;
            cashReceiptDetailLine.LinkToAnotherTrx = cashReceipt.CashReceiptDetails[1].LinkToAnotherTrx;
            cashReceiptDetailLine.InvNumForThisTrx = cashReceipt.CashReceiptDetails[1].InvNumForThisTrx;
            // The GL account based on ID = 92 for asset and 93 for income. With 2010 R2 change, the ID = 0
            // is used for identifying income and expense accounts. 
            cashReceiptDetailLine.GLAcntNumber = GetAccountRecordNumberForKey((int)tranLinesRow.Account,
               DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);
            cashReceiptDetailLine.Amount = tranLinesRow.Amount;
            cashReceiptDetailLine.RowNumber = 1;
            if (tranLinesRow.EntityType == "CustJob")
            {
               Job job = GetJobForKey((int)tranLinesRow.Entity);
               if (job != null)
               {
                  cashReceiptDetailLine.JobRecordNumber = job.RecordNumber;
               }
            }
            QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
                String.Format(ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.DetailRow.LogInfoText"),
                   tranLinesRow.Key, cashReceiptDetailLine.RowNumber, cashReceiptDetailLine.ItemRecordNumber, cashReceiptDetailLine.GLAcntNumber,
                   tranLinesRow.Amount, cashReceiptDetailLine.Amount));

            cashReceipt.CashReceiptDetails.Add(cashReceiptDetailLine);
         }
      }

      /// <summary>
      /// Logs one warning for the receipt, then saves one credit memo per discount line for the
      /// same customer.
      /// </summary>
      private void LogMultipleDiscountError(CashReceipt cashReceipt, List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> tranLines)
      {
         Customer customer = new Customer();
         // The customer is loaded from the receipt's record number, for the warning text and the
         // credit memos.
         customer.Load(cashReceipt.LedgerKey.RecordNumber);
         string description = null;
         if (customer != null)
         {
            description = customer.Description;
         }
         QuickBooksConversionLogFile.Instance.WarnFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Import,
            ResourceManager.Instance.GetString("Conversion.QuickBooks.ReceiptsInvoice.MultipleInvoiceDiscount"),
            description, cashReceipt.MainAmount, cashReceipt.LedgerKey.Date.ToString("MM/dd/yyyy"), cashReceipt.Reference);
        
         //Create Credit Memo
         foreach (ReceiptsAgainstInvoicesDataSet.TranLinesRow tranLine in tranLines)
         {
            CreateCreditMemoForDiscount(tranLine, customer);
         }
      }

      private List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> GetDiscountTranLines(ReceiptsAgainstInvoicesDataSet.TranDocsRow drDoc, ReceiptsAgainstInvoicesDataSet.TranLinesDataTable tranLinesTable)
      {
         List<ReceiptsAgainstInvoicesDataSet.TranLinesRow> tranLines = new List<ReceiptsAgainstInvoicesDataSet.TranLinesRow>();
         ReceiptsAgainstInvoicesDataSet.TranLinesRow drLine = null;
         DataRow[] rows = tranLinesTable.Select("Key = " + drDoc.FirstTransaction);
         if (rows.Length > 0)
         {
            drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)rows[0];

         }
         while (drLine != null)
         {
            // The walk ends when the next key finds no row.
            rows = tranLinesTable.Select("Key = " + drLine.NextTransaction);
            if(rows.Length > 0)
            {
               drLine = (ReceiptsAgainstInvoicesDataSet.TranLinesRow)rows[0];
               if (Math.Sign(drLine.Amount) > -1)
               {
                  tranLines.Add(drLine);
               }
            }else
            {
               drLine = null;
            }
         }
         return tranLines;
      }

      /// <summary>
      /// Saves a credit memo that moves a discount off receivables. Example: a discount line of 5
      /// gives a main amount of -5, row 0 of -5 on the receivables account and row 1 of +5 on the
      /// line's discount account.
      /// </summary>
      private void CreateCreditMemoForDiscount(ReceiptsAgainstInvoicesDataSet.TranLinesRow tranLine, Customer customer)
      {
         CustomerCreditMemo customerCreditMemo = new CustomerCreditMemo();
         customerCreditMemo.SkipPropertyLevelValidation = true;
         customerCreditMemo.LoadDefaults();
         Account receivableAccount = GetAccountForKey(DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);
         Account discountAccount = GetAccountForKey((int)tranLine.Account);
         // The period, dates and reference all come from the discount line, not from the receipt.
         customerCreditMemo.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(tranLine.Date);
         customerCreditMemo.LedgerKey.Date = tranLine.Date;
         customerCreditMemo.LedgerKey.RecordNumber = customer.RecordNumber;
         customerCreditMemo.LastActivityDate = tranLine.Date;
         customerCreditMemo.GLAcntNumber = receivableAccount.GLAccountNumber;
         customerCreditMemo.MainAmount = -tranLine.Amount;
         customerCreditMemo.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(tranLine.DocumentNumber, tranLine.TransactionType, "Credit Memo", tranLine.Date);
         customerCreditMemo.TrxIsPosted = 0;
         customerCreditMemo.PrintCommentAtEnd = 1;
         // LastUsedDistNumber matches the two distributions, numbered 0 and 1, below.
         customerCreditMemo.LastUsedDistNumber = 1;

         CustomerCreditMemoDetail detail = new CustomerCreditMemoDetail();
         detail.SkipPropertyLevelValidation = true;
         detail.LoadDefaults();
         detail.RowNumber = 0;
         detail.RowDate = tranLine.Date;
         detail.GLAcntNumber = receivableAccount.GLAccountNumber;
         detail.Amount = -tranLine.Amount;
         detail.InvNumForThisTrx = customerCreditMemo.Reference;
         detail.RowDescription = customer.ID;
         detail.DistNumber = 0;
         customerCreditMemo.CreditMemoDetails.Add(detail);

         detail = new CustomerCreditMemoDetail();
         detail.SkipPropertyLevelValidation = true;
         detail.LoadDefaults();
         detail.RowNumber = 1;
         detail.RowDate = tranLine.Date;
         detail.GLAcntNumber = discountAccount.GLAccountNumber;
         detail.Amount = tranLine.Amount;
         detail.InvNumForThisTrx = customerCreditMemo.Reference;
         detail.RowDescription = "Discount";
         detail.DistNumber = 1;
         customerCreditMemo.CreditMemoDetails.Add(detail);

         ZenvatoEntityAdapter.TruncateStringProperties(customerCreditMemo);
         // A credit memo that fails validation is not saved.
         if (ValidateTransaction(customerCreditMemo))
         {
            customerCreditMemo.Save();
         }
      }

   }
}
