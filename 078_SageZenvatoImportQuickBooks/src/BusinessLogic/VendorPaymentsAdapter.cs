/*
 * Turns vendor-payment documents from an imported typed dataset into cash disbursements, plus the
 * purchase invoices, prepayments, vendor credit memos, shadow sales invoices and cash receipts
 * those payments need. ExtractTables caches the document, line and link tables that every other
 * method reads, so it must run before any row-indexed call. Each document is mapped on its own. A
 * payment that a customer credit memo links to becomes a saved cross payment, a shadow invoice and
 * a linking receipt. Any other payment that is not a check becomes a disbursement built from its
 * header line, its bill links or its free-standing lines, plus its discounts. Side records are
 * saved as they are built, while main disbursements that pass validation collect in one list that
 * SaveEntityList saves together.
 */
namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Text;

  using Sage.Zenvato.BusinessLogic;
  using Sage.Zenvato.BusinessLogic.Collections;
  using Sage.Zenvato.Common;
  using Sage.Zenvato.DataTypes;
  using Sage.DALRONO.RALNONO.Framework.BusinessLogic;

  using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
  using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;

  public class VendorPaymentsAdapter : TransactionImportAdapter
  {
    #region Class Data Members
    /// <summary>
    /// Holds only the disbursements that passed validation in MapData; SaveEntityList saves the
    /// list as a whole.
    /// </summary>
    private CashDisbursementList m_cashDisbursementList;
    /// <summary>
    /// Set by ExtractTables; the three tables below are cached from this same dataset.
    /// </summary>
    private VendorPaymentsDataSet m_vendorPaymentsTypedDataSet;
    /// <summary>
    /// One row per payment document. Its row count is TransactionCount, and its row index is the i
    /// passed to GetDocRowInfo and MapDoc.
    /// </summary>
    private VendorPaymentsDataSet.TranDocsDataTable m_vendorPaymentsTranDocsTable;
    /// <summary>
    /// Payment lines are chained per document: a document's FirstTransaction holds the key of its
    /// first line, and each line's NextTransaction holds the key of the next. Lines are looked up
    /// with Select on Key.
    /// </summary>
    private VendorPaymentsDataSet.TranLinesDataTable m_vendorPaymentsTranLinesTable;
    /// <summary>
    /// Links from a payment (DocumentFrom) to other transactions such as bills, carrying the linked
    /// amount, the remaining balance and the paying line (LineFrom).
    /// </summary>
    private VendorPaymentsDataSet.TranLinksDataTable m_vendorPaymentsTranLinksTable;
    #endregion

    #region Properties
    /// <summary>
    /// Both names are resource lookups, so their text comes from the resource file and not from
    /// this class.
    /// </summary>
    public override string ProgressName
    {
      get { return ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.ProgressText" ); }
    }

    public override string TransactionTypeName
    {
      get { return ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.TransactionTypeName" ); }
    }

    /// <summary>
    /// Counts document rows, so it only works after ExtractTables has set the table; reading it
    /// earlier throws NullReferenceException.
    /// </summary>
    protected override int TransactionCount
    {
      get { return m_vendorPaymentsTranDocsTable.Count; }
    }

    public override List<QuickBooksEntities> Dependencies
    {
      get
      {
        // Built lazily on first read and kept in the inherited field; the list holds a single
        // entry, VendorPayment itself.
        if ( ( m_dependencies == null ) )
        {
          m_dependencies = new List<QuickBooksEntities>();
          m_dependencies.Add( QuickBooksEntities.VendorPayment );
        }

        return m_dependencies;
      }
    }

    #endregion

    #region Constructor

    public VendorPaymentsAdapter()
      : base()
    {
    }

    #endregion

    #region Base Adapter overrides
    /// <summary>
    /// MapData adds to this list, so it must exist before the first MapDoc call.
    /// </summary>
    protected override void CreateEntityList()
    {
      m_cashDisbursementList = new CashDisbursementList();
    }

    protected override void ExtractTables( DataSet transactionDataset )
    {
      // The cast throws InvalidCastException unless the dataset handed over is a
      // VendorPaymentsDataSet.
      m_vendorPaymentsTypedDataSet = ( VendorPaymentsDataSet )transactionDataset;
      m_vendorPaymentsTranDocsTable = m_vendorPaymentsTypedDataSet.TranDocs;
      m_vendorPaymentsTranLinesTable = m_vendorPaymentsTypedDataSet.TranLines;
      m_vendorPaymentsTranLinksTable = m_vendorPaymentsTypedDataSet.TranLinks;
    }

    protected override TransactionImportAdapter.DocRowInfo GetDocRowInfo( int i )
    {
      // Reads document row i by position and returns its date, number and key; no mapping happens
      // here.
      VendorPaymentsDataSet.TranDocsRow drDoc = ( VendorPaymentsDataSet.TranDocsRow )m_vendorPaymentsTranDocsTable.Rows[i];
      return new DocRowInfo( drDoc.Date, drDoc.DocumentNumber, drDoc.Key );
    }

    protected override void MapDoc( int i,
                                    params DataTable[] associatedData )
    {
      // The extra tables passed in are not read; all data comes from the cached tables.
      VendorPaymentsDataSet.TranDocsRow drDoc = ( VendorPaymentsDataSet.TranDocsRow )m_vendorPaymentsTranDocsTable.Rows[i];
      MapData( drDoc );
    }

    protected override void SaveEntityList()
    {
      // Saves every disbursement collected by MapData, then publishes the list in the shared
      // EntityListHash under the key VendorPayment.
      m_cashDisbursementList.Save();
      ZenvatoEntityAdapter.EntityListHash.Add( "VendorPayment", m_cashDisbursementList );
    }
    #endregion

    #region Support Functions
    /// <summary>
    /// Maps one payment document. The credit-memo test comes first, so a document linked from a
    /// customer credit memo never reaches the check filter or the ordinary path, even if its type
    /// is Check.
    /// </summary>
    private void MapData( VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      CustomerCreditMemo creditMemo = GetLinkedCreditMemo( drDoc );
      if ( creditMemo != null ) // Attempt to create a Cross Payment from a Customer Credit Memo
      {
        // CreateCrossPayment saves its disbursement itself. It returns null when no customer was
        // found, and in that case neither the shadow invoice nor the receipt is made.
        CashDisbursement cashDisbursement = CreateCrossPayment( drDoc );
        if ( cashDisbursement != null ) // This will be a payment and a receipt linked together with a shadow invoice.
        {
          // The receipt links to this shadow invoice and to the credit memo, so the invoice is
          // created and saved first.
          SalesInvoice salesInvoice = CreateShadowInvoiceForCrossPayment( cashDisbursement );
          // the last thing is to create a receipt linking it all together
          CreateReceiptLinkingCashDisbursementToInvoice( drDoc, salesInvoice, creditMemo );
        }
      }
      else   // Default processing if no credit memo is linked
      {
        // Checks without a linked credit memo are skipped entirely: nothing is mapped, logged or
        // added.
        if ( drDoc.TransactionType == RepresentativeQBTransactionTypes.Check.ToString() )
        {
          return;
        }
        CashDisbursement cashDisbursement = new CashDisbursement();

        // Property-level validation is switched off while fields are filled; the whole transaction
        // is checked by ValidateTransaction before it is kept.
        cashDisbursement.SkipPropertyLevelValidation = true;
        cashDisbursement.LoadDefaults();

        // The posting period comes from the document date.
        cashDisbursement.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate( drDoc.Date );
        cashDisbursement.TrxIsPosted = BooleanFlag.No;             // QB only booked posted transactions

        SetAddresses( cashDisbursement.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode );
        // The payee name is the first 39 characters of the first address line, trimmed.
        // MapHeaderAndRowZero uses it for the description.
        cashDisbursement.MainAddress.Name = StringUtilities.Head( drDoc.Address1.Trim(), 39 ).Trim();
        cashDisbursement.LedgerKey.Date = drDoc.Date;
        // A credit card credit with no document number gets its reference from SetQBConvReference.
        // Every other document gets a unique reference generated and logged from its number, type
        // and date.
        if ((drDoc.DocumentNumber == string.Empty) &&
            (drDoc.TransactionType == RepresentativeQBTransactionTypes.CreditCardCredit.ToString()))
        {
          SetQBConvReference(ref cashDisbursement);
        }
        else
        {
          cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog( drDoc.DocumentNumber, drDoc.TransactionType, "Cash Disbursement", drDoc.Date );
        }
        cashDisbursement.Memo = StringUtilities.Head( drDoc.Memo.Trim(), 30 ).Trim();

        // Row zero, the header GL account, the amount and the payee come from the document's first
        // line. Later steps expect row zero to be CashDisbursementDetails[0].
        MapHeaderAndRowZero( cashDisbursement, drDoc );

        // Sum of the bill links actually mapped; it is compared with the header amount to find any
        // prepaid excess.
        decimal linkAmount = 0;

        // Selects only links from this document to bills or bill credits; other link types are not
        // mapped by this loop.
        DataRow[] dataRows = m_vendorPaymentsTranLinksTable.Select( string.Format( "DocumentFrom = {0} AND (TransactionTypeTo = \'{1}\' OR TransactionTypeTo = \'{2}\')",
                                                                                    drDoc.Key,
                                                                                    RepresentativeQBTransactionTypes.Bill.ToString(),
                                                                                    RepresentativeQBTransactionTypes.BillCredit.ToString()) );

        // With no bill links, the whole payment becomes a prepayment of its own lines.
        if ( dataRows.Length > 0 )
        {
          //  for each of the linked to Transactions
          //      Create a pair of Details for linking the disbursement to the TranLinksRow.DocumentTo
          //        rows one and two
          //      Create a Roll Up Purchase Invoice for that document
          //        row zero datewith an outstanding invoice
          //        row one debits the discounted amount taken
          //        row two credits any transacations given after the current payment"
          List<VendorPaymentsDataSet.TranLinesRow> tranLines = GetDiscountTranLines( drDoc );
          // Row zero is the header detail, so linked rows are numbered from 1, and every helper
          // shares this counter through ref.
          uint rowNumber = 1;
          foreach ( DataRow dataRow in dataRows )
          {
            VendorPaymentsDataSet.TranLinksRow tranLinksRow = ( VendorPaymentsDataSet.TranLinksRow )dataRow;
            // don't double map a DocumentNumber to a Transaction Link
            if ( tranLinksRow.LineFrom != 0 )
            {
              bool found = false;
              foreach ( VendorPaymentsDataSet.TranLinesRow tranLine in tranLines )
              {
                if ( tranLine.Key == tranLinksRow.LineFrom )
                {
                  found = true;
                  break;
                }
              }
              if ( found == true )
              {
                continue;
              }
            }

            // Counted before the lookup, so the link adds to linkAmount whether it meets imported
            // invoices or gets a roll-up invoice.
            linkAmount += tranLinksRow.Amount;
            // A null list means no imported purchase invoice matches the linked document, and a
            // roll-up invoice is built instead.
            List<PurchaseInvoice> purchaseInvoices = GetPurchaseInvoicesForKey( tranLinksRow.DocumentTo );
            if (purchaseInvoices != null)
            {
              decimal combinedAmount = tranLinksRow.Amount;
              foreach ( PurchaseInvoice invoice in purchaseInvoices )
              {
                // The link amount is spread over the invoices in list order, each taking at most
                // its open amount (the negated MainAmount). Example: a link of 150 over invoices
                // of -100 and -80 gives rows of 100 and 50, leaving 0. Once the amount is used up,
                // later invoices still get a row, with amount 0.
                decimal amount = -invoice.MainAmount;
                if ( amount > combinedAmount )
                {
                  amount = combinedAmount;
                }
                combinedAmount -= amount;
                CreateDisbursementForLinkedInvoice( amount, cashDisbursement, invoice, ref rowNumber );
              }
            }
            else
            {
              // Builds and saves a roll-up purchase invoice for the bill, then adds the row that
              // pays it.
              CreateInvoiceRollUpAndDisbursement(tranLinksRow, cashDisbursement, ref rowNumber);
            }
          }
          // When the payment exceeds what the links cover, the excess moves to a separate saved
          // prepayment. The header amount is negative here, so adding linkAmount gives the excess:
          // a MainAmount of -500 with links of 300 makes a prepayment of -200 and sets the header
          // and row zero to -300.
          if (Math.Abs(cashDisbursement.MainAmount) > linkAmount)
          {
            CreatePrePaymentCashDisbustment(cashDisbursement.MainAmount + linkAmount, cashDisbursement);
            cashDisbursement.MainAmount = Decimal.MinusOne * linkAmount;
            cashDisbursement.CashDisbursementDetails[0].Amount = Decimal.MinusOne * linkAmount;
          }
          // Discounts are mapped after the prepayment split, so MapSingleDiscount compares
          // invoices with the reduced header amount.
          MapDiscounts( cashDisbursement, drDoc );
        }
        else
        {
          CreateDisbursementWithNoLink( cashDisbursement, drDoc );
        }

        // A zero ledger record number means no vendor was resolved for the header or discount
        // line; the disbursement is then logged as not mapped and dropped. Records already saved
        // above (roll-up invoices, prepayments, vendor credits) stay saved either way.
        if ( cashDisbursement.LedgerKey.RecordNumber != 0 )
        {
          // String properties are truncated before validation runs.
          ZenvatoEntityAdapter.TruncateStringProperties( cashDisbursement );
          // When validation fails, the disbursement is not added; this method writes no log line
          // for that case.
          if ( TransactionImportAdapter.ValidateTransaction( cashDisbursement ) )
          {
            QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
            string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.HeaderRow.LogInfoText" ), drDoc.Key, cashDisbursement.LedgerKey.RecordNumber, cashDisbursement.GLAcntNumber, cashDisbursement.MainAmount ) );
            // resort the TransactionDetail records by row number for a valid October 2010 import
            RenumberDistributionLines( cashDisbursement );
            // Only disbursements added here are saved later by SaveEntityList.
            m_cashDisbursementList.Add( cashDisbursement );
            return;
          }
        }
        else
        {
          QuickBooksConversionLogFile.Instance.ErrorFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
              ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.HeaderRowNotMapped.LogErrorText" ), drDoc.Key );
        }
      }
    }

    /// <summary>
    /// Once the transaction has been built and saved, call this to verify that the row-numbers are correct for each CashDisbursmentDetail
    /// </summary>
    /// <param name="cashDisbursement">The pre-filled cash disbursement object</param>
    public static void RenumberDistributionLines( CashDisbursement cashDisbursement )
    {
      // Sorts with SortTransactionDetailByRowNumberAndSalesTax, then rewrites each RowNumber as
      // its position 0..n-1. Example: rows numbered 0, 1 and 1 (a link row and the discount row
      // that MapSingleDiscount also puts at 1) come out as 0, 1 and 2, and gaps such as 0, 3, 7
      // close up to 0, 1, 2.
      cashDisbursement.CashDisbursementDetails.Sort( new SortTransactionDetailByRowNumberAndSalesTax() );
      for ( int i = 0;
            i < cashDisbursement.CashDisbursementDetails.Count;
            i++ )
      {
        cashDisbursement.CashDisbursementDetails[i].RowNumber = ( uint )i;
      }

    }

    /// <summary>
    /// Fills the header and row zero from the document's first line. If that line's key is not
    /// found, nothing is set or added, and the callers that follow have no row zero.
    /// </summary>
    private void MapHeaderAndRowZero( CashDisbursement cashDisbursement, VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      DataRow[] tranLines = m_vendorPaymentsTranLinesTable.Select( "Key = " + drDoc.FirstTransaction );
      if ( tranLines.Length > 0 )
      {
        VendorPaymentsDataSet.TranLinesRow tranLinesRow = ( VendorPaymentsDataSet.TranLinesRow )tranLines[0];

        CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
        cashDisbursementDetail.SkipPropertyLevelValidation = true;
        cashDisbursementDetail.LoadDefaults();

        cashDisbursementDetail.RowDate = tranLinesRow.Date;

        // The line's account is turned into a GL record number, with the default expense account
        // number as the second argument.
        cashDisbursement.GLAcntNumber = GetAccountRecordNumberForKey( ( int )tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber );
        cashDisbursementDetail.GLAcntNumber = cashDisbursement.GLAcntNumber;
        // Header and row zero carry the same amount; MapData's prepayment split later changes both
        // together.
        cashDisbursement.MainAmount = tranLinesRow.Amount;
        cashDisbursementDetail.Amount = tranLinesRow.Amount;

        cashDisbursementDetail.RowNumber = 0;

        // A CustJob entity marks the payment as paid to a customer. A Vendor entity sets the
        // ledger record number that MapData checks before keeping the disbursement. Any other
        // entity type sets neither.
        switch ( tranLinesRow.EntityType )
        {
          case "CustJob":
            {
              Customer customer = GetCustomerForKey( ( int )tranLinesRow.Entity, true );
              if ( customer != null )
              {
                cashDisbursement.CustVendRecNumber = ( uint )customer.RecordNumber;
                cashDisbursement.PayCustOrRecVend = true;
              }
            }
            break;

          case "Vendor":
            {
              Vendor vendor = GetVendorForKey( ( int )tranLinesRow.Entity );
              if ( vendor != null )
              {
                cashDisbursement.LedgerKey.RecordNumber = vendor.RecordNumber;
              }
            }
            break;
        }

        // An item key of 0 means no item; an unknown item leaves ItemRecordNumber at its default.
        if ( tranLinesRow.Item != 0 )
        {
          InventoryItem inventoryItem = GetInventoryItemForKey( ( int )tranLinesRow.Item );
          if ( inventoryItem != null )
          {
            cashDisbursementDetail.ItemRecordNumber = inventoryItem.RecordNumber;
          }
        }

        // Description (30 characters) and row description (160 characters) come from the payee
        // name. Only when that name is empty and the entity is a vendor are all three filled from
        // the vendor's description instead.
        cashDisbursement.Description = StringUtilities.Head( cashDisbursement.MainAddress.Name, 30 ).Trim();
        cashDisbursementDetail.RowDescription = StringUtilities.Head( cashDisbursement.MainAddress.Name, 160 ).Trim();
        if ( cashDisbursement.Description == "" )
        {
          if ( tranLinesRow.EntityType == "Vendor" )
          {
            Vendor vendor = GetVendorForKey( ( int )tranLinesRow.Entity );

            if ( vendor != null )
            {
              cashDisbursement.Description = StringUtilities.Head( vendor.Description, 30 ).Trim();
              cashDisbursementDetail.RowDescription = StringUtilities.Head( vendor.Description, 160 ).Trim();
              cashDisbursement.MainAddress.Name = StringUtilities.Head( vendor.Description, 39 ).Trim();
            }
          }
        }

        // Quantity and stocking quantity are set together, as are the two unit prices below.
        cashDisbursementDetail.StockingQuantity = cashDisbursementDetail.Quantity = tranLinesRow.ItemCount;

        string unitPrice = tranLinesRow.UnitPrice;
        if ( unitPrice != string.Empty )
        {
          // A percent sign is stripped, so a value such as 2% converts to 2. Convert.ToDecimal
          // still throws FormatException on any other text that is not a number.
          unitPrice = unitPrice.Replace( "%", string.Empty );
          cashDisbursementDetail.StockingUnitPrice = cashDisbursementDetail.UnitPrice = Convert.ToDecimal( unitPrice );
        }
        QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
                   string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText" ), tranLinesRow.Key, cashDisbursementDetail.RowNumber, cashDisbursementDetail.ItemRecordNumber, cashDisbursementDetail.GLAcntNumber, tranLinesRow.Amount, cashDisbursementDetail.Amount ) );

        // Added last, so row zero is the first detail in the list.
        cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
      }
    }

    /// <summary>
    /// Adds one row paying an existing purchase invoice. The row takes the invoice's GL account,
    /// links by its PostOrder and records its Reference, then advances the shared row counter.
    /// </summary>
    private void CreateDisbursementForLinkedInvoice( decimal amount, CashDisbursement cashDisbursement, PurchaseInvoice purchaseInvoice, ref uint rowNumber )
    {
      CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
      cashDisbursementDetail.SkipPropertyLevelValidation = true;
      cashDisbursementDetail.LoadDefaults();

      // The row is dated with the payment date, not the invoice date.
      cashDisbursementDetail.RowDate = cashDisbursement.LedgerKey.Date;
      cashDisbursementDetail.RowNumber = rowNumber;
      rowNumber++;

      cashDisbursementDetail.GLAcntNumber = purchaseInvoice.GLAcntNumber;
      cashDisbursementDetail.LinkToAnotherTrx = purchaseInvoice.PostOrder;
      cashDisbursementDetail.InvNumForThisTrx = purchaseInvoice.Reference;
      cashDisbursementDetail.Amount = amount;
      cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
    }

    private void CreateInvoiceRollUpAndDisbursement(VendorPaymentsDataSet.TranLinksRow tranLinksRow, CashDisbursement cashDisbursement,
                                                    ref uint rowNumber)
    {
      // Create a Roll Up Purchase Invoice for that document
      // row zero datewith an outstanding invoice
      // row one debits the discounted amount taken
      // row two credits any transacations given after the current payment"

      PurchaseInvoice purchaseInvoice = new PurchaseInvoice();
      // Used when a bill link matches no imported invoice. It saves a roll-up purchase invoice
      // whose open amount is what was paid plus what remains, then pays it with the linked amount.
      purchaseInvoice.SkipPropertyLevelValidation = true;
      purchaseInvoice.LoadDefaults();

      // The invoice belongs to the payment's vendor, so MapHeaderAndRowZero must already have set
      // the ledger record number.
      purchaseInvoice.LedgerKey.RecordNumber = cashDisbursement.LedgerKey.RecordNumber;
      // Example: paid 200 with 50 still owed gives a MainAmount of -250 and rows of -250, 200 and
      // 50, which sum to zero. With no balance, the third row is left out, and rows of -200 and
      // 200 balance.
      purchaseInvoice.MainAmount = -(tranLinksRow.Amount + tranLinksRow.Balance);
      purchaseInvoice.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate( tranLinksRow.Date );
      purchaseInvoice.WaitingForBill = BooleanFlag.No;
      purchaseInvoice.Comment2 = "Roll Up Transaction";

      purchaseInvoice.LedgerKey.Date = tranLinksRow.Date;
      // The reference is newly generated, not taken from the source document.
      purchaseInvoice.Reference = ReferenceFactory.PurchaseInvoiceGenerator.GenerateUniqueReference();

      PurchaseInvoiceDetail purchaseInvoiceDetail = new PurchaseInvoiceDetail();
      purchaseInvoiceDetail.SkipPropertyLevelValidation = true;
      purchaseInvoiceDetail.LoadDefaults();

      // Every row of the roll-up invoice uses the payment's GL account.
      purchaseInvoice.GLAcntNumber = cashDisbursement.GLAcntNumber;
      purchaseInvoiceDetail.GLAcntNumber = cashDisbursement.GLAcntNumber;
      purchaseInvoiceDetail.RowDate = tranLinksRow.Date;
      purchaseInvoiceDetail.RowNumber = 0;
      purchaseInvoiceDetail.Amount = -( tranLinksRow.Amount + tranLinksRow.Balance );
      purchaseInvoiceDetail.RowDescription = "Roll Up Transaction";
      purchaseInvoice.PurchaseInvoiceDetails.Add( purchaseInvoiceDetail );

      purchaseInvoiceDetail = new PurchaseInvoiceDetail();
      purchaseInvoiceDetail.SkipPropertyLevelValidation = true;
      purchaseInvoiceDetail.LoadDefaults();

      purchaseInvoiceDetail.GLAcntNumber = cashDisbursement.GLAcntNumber;
      purchaseInvoiceDetail.RowDate = tranLinksRow.Date;
      purchaseInvoiceDetail.RowNumber = 1;
      purchaseInvoiceDetail.Amount = tranLinksRow.Amount;
      purchaseInvoiceDetail.RowDescription = "Roll Up Transaction";
      purchaseInvoice.PurchaseInvoiceDetails.Add( purchaseInvoiceDetail );

      // A row for the remaining balance is added only when the balance is positive.
      if ( tranLinksRow.Balance > 0 )
      {
        purchaseInvoiceDetail = new PurchaseInvoiceDetail();
        purchaseInvoiceDetail.SkipPropertyLevelValidation = true;
        purchaseInvoiceDetail.LoadDefaults();

        purchaseInvoiceDetail.GLAcntNumber = cashDisbursement.GLAcntNumber;
        purchaseInvoiceDetail.RowDate = tranLinksRow.Date;
        purchaseInvoiceDetail.RowNumber = 2;
        purchaseInvoiceDetail.Amount = tranLinksRow.Balance;
        purchaseInvoiceDetail.RowDescription = "Roll Up Transaction";
        purchaseInvoice.PurchaseInvoiceDetails.Add( purchaseInvoiceDetail );

      }
      ZenvatoEntityAdapter.TruncateStringProperties( purchaseInvoice );
      // Saved before the payment row that links to it is built.
      purchaseInvoice.Save();

      // Pays only the linked amount, leaving the balance open on the roll-up invoice.
      CreateDisbursementForLinkedInvoice(tranLinksRow.Amount, cashDisbursement, purchaseInvoice, ref rowNumber);

    }

    private void CreatePrePaymentCashDisbustment( decimal difference, CashDisbursement originalCashDisbursement )
    {
      // Builds and saves a separate prepayment disbursement for the excess of a payment over its
      // links. It copies period, date, vendor and GL account from the original, and the original
      // itself is not changed here.
      CashDisbursement cashDisbursement = new CashDisbursement();
      cashDisbursement.SkipPropertyLevelValidation = true;
      cashDisbursement.LoadDefaults();

      cashDisbursement.JournalKey.Period = originalCashDisbursement.JournalKey.Period;
      cashDisbursement.LedgerKey.Date = originalCashDisbursement.LedgerKey.Date;
      cashDisbursement.LedgerKey.RecordNumber = originalCashDisbursement.LedgerKey.RecordNumber;
      
      // A fresh unique reference is generated; no source document number is passed.
      cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReference();
      cashDisbursement.Memo = "PrePayment";
      cashDisbursement.GLAcntNumber = originalCashDisbursement.GLAcntNumber;

      cashDisbursement.MainAmount = difference;
      cashDisbursement.IsPrepayment = true;
      cashDisbursement.Description = originalCashDisbursement.MainAddress.Name;

      CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
      cashDisbursementDetail.SkipPropertyLevelValidation = true;
      cashDisbursementDetail.LoadDefaults();

      cashDisbursementDetail.RowDate = originalCashDisbursement.LedgerKey.Date;
      cashDisbursementDetail.RowNumber = 0;
      // Row zero carries the excess and row one the opposite amount, so the two rows sum to zero.
      cashDisbursementDetail.Amount = difference;
      cashDisbursementDetail.RowDescription = originalCashDisbursement.MainAddress.Name;
      cashDisbursementDetail.GLAcntNumber = originalCashDisbursement.GLAcntNumber;

      cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );

      cashDisbursementDetail = new CashDisbursementDetail();
      cashDisbursementDetail.SkipPropertyLevelValidation = true;
      cashDisbursementDetail.LoadDefaults();

      cashDisbursementDetail.RowDate = originalCashDisbursement.LedgerKey.Date;
      cashDisbursementDetail.RowNumber = 1;
      cashDisbursementDetail.Amount = -difference;
      cashDisbursementDetail.RowDescription = "PrePayment";
      // Row one goes to the default payables account when that resolves to a nonzero GL number,
      // and otherwise to the original's GL account.
      Account payableAccount = GetAccountForKey( DefaultQBAccountNumbers.Instance.PayablesAccountNumber );
      if ( payableAccount.GLAccountNumber != 0 )
      {
        cashDisbursementDetail.GLAcntNumber = payableAccount.GLAccountNumber;
      }
      else
      {
        cashDisbursementDetail.GLAcntNumber = originalCashDisbursement.GLAcntNumber;
      }
      // Same keep rule as other detail rows: a row is kept if it is row zero, has a nonzero
      // amount, is not a plain entry or links to another transaction.
      if ( ( cashDisbursementDetail.RowNumber == 0 ) ||
          ( cashDisbursementDetail.Amount != 0 ) ||
          ( cashDisbursementDetail.RowType != JrnlRowType.Entry ) ||
          ( cashDisbursementDetail.LinkToAnotherTrx != 0 ) )
      {
        cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
      }
      ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);
      // Renumbered and saved at once, whether or not the main disbursement later passes
      // validation.
      RenumberDistributionLines( cashDisbursement );
      cashDisbursement.Save();
    }

    private void CreateDisbursementWithNoLink( CashDisbursement cashDisbursement, VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Maps every line of a payment with no bill links as a detail row and flags the disbursement
      // as a prepayment. The walk follows the line chain from FirstTransaction until a key of 0. A
      // key with no matching row logs an error and stops, keeping the rows already added.
      cashDisbursement.IsPrepayment = true;
      int transactionKey = drDoc.FirstTransaction;
      while ( transactionKey != 0 )
      {
        DataRow[] tranLines = m_vendorPaymentsTranLinesTable.Select( "Key = " + transactionKey );
        if ( tranLines.Length > 0 )
        {
          VendorPaymentsDataSet.TranLinesRow tranLinesRow = ( VendorPaymentsDataSet.TranLinesRow )tranLines[0];

          CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
          cashDisbursementDetail.SkipPropertyLevelValidation = true;
          cashDisbursementDetail.LoadDefaults();

          cashDisbursementDetail.RowDate = tranLinesRow.Date;

          // Lines flagged DocumentMain T and lines with no account are skipped. The key must still
          // advance before continue, or the loop would read the same line forever.
          if ( tranLinesRow.DocumentMain == "T" )
          {
            transactionKey = tranLinesRow.NextTransaction;
            continue;
          }
          if ( tranLinesRow.Account == 0 )
          {
            transactionKey = tranLinesRow.NextTransaction;
            continue;
          }
          cashDisbursementDetail.GLAcntNumber = GetAccountRecordNumberForKey( ( int )tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber );
          // Row numbers come from the source line number and may repeat or skip values;
          // RenumberDistributionLines in MapData later makes them 0..n-1.
          cashDisbursementDetail.RowNumber = tranLinesRow.Line;

          // Unlike row zero, a CustJob or Vendor line here only sets CustVendRecNumber. The ledger
          // record number that MapData checks still comes from MapHeaderAndRowZero.
          switch ( tranLinesRow.EntityType )
          {
            case "CustJob":
              cashDisbursement.CustVendRecNumber = ( uint )GetCustomerRecordNumberForKey( ( int )tranLinesRow.Entity );
              break;

            case "Vendor":
              {
                Vendor vendor = GetVendorForKey( ( int )tranLinesRow.Entity );
                if ( vendor != null )
                {
                  cashDisbursement.CustVendRecNumber = ( uint )vendor.RecordNumber;
                }
              }
              break;
          }

          if ( tranLinesRow.Item != 0 )
          {
            InventoryItem inventoryItem = GetInventoryItemForKey( ( int )tranLinesRow.Item );
            if ( inventoryItem != null )
            {
              cashDisbursementDetail.ItemRecordNumber = inventoryItem.RecordNumber;
            }
          }

          cashDisbursementDetail.RowDescription = StringUtilities.Head( tranLinesRow.Memo.Trim(), 160 ).Trim();

          cashDisbursementDetail.StockingQuantity = cashDisbursementDetail.Quantity = tranLinesRow.ItemCount;

          string unitPrice = tranLinesRow.UnitPrice;
          if ( unitPrice != string.Empty )
          {
            unitPrice = unitPrice.Replace( "%", string.Empty );
            // Unlike row zero, only UnitPrice is set here, not StockingUnitPrice.
            cashDisbursementDetail.UnitPrice = Convert.ToDecimal( unitPrice );
          }

          cashDisbursementDetail.Amount = tranLinesRow.Amount;

          QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
                     string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText" ), tranLinesRow.Key, cashDisbursementDetail.RowNumber, cashDisbursementDetail.ItemRecordNumber, cashDisbursementDetail.GLAcntNumber, tranLinesRow.Amount, cashDisbursementDetail.Amount ) );

          // Zero-amount entry rows that are neither row zero nor linked are dropped.
          if ( ( cashDisbursementDetail.RowNumber == 0 ) ||
              ( cashDisbursementDetail.Amount != 0 ) ||
              ( cashDisbursementDetail.RowType != JrnlRowType.Entry ) ||
              ( cashDisbursementDetail.LinkToAnotherTrx != 0 ) )
          {
            cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
          }
          transactionKey = tranLinesRow.NextTransaction;
        }
        else
        {
          QuickBooksConversionLogFile.Instance.ErrorFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
              ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.DetailRowNotMapped.LogErrorText" ), transactionKey );
          return;
        }
      }
    }

    private void MapDiscounts( CashDisbursement cashDisbursement, VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Handles the discount lines of a payment with bill links. None means nothing to do, one may
      // become a discount row on the payment, and several each become a vendor credit memo with a
      // warning.
      List<VendorPaymentsDataSet.TranLinesRow> tranLines = GetDiscountTranLines( drDoc );
      int discountCount = tranLines.Count;
      if ( discountCount == 0 )
      {
        return;
      }
      if ( discountCount > 1 )
      {
        LogMultipleDiscountError( cashDisbursement, tranLines );
      }
      else
      {
        MapSingleDiscount( cashDisbursement, drDoc, tranLines );
      }

    }

    private void MapSingleDiscount( CashDisbursement cashDisbursement, VendorPaymentsDataSet.TranDocsRow drDoc, List<VendorPaymentsDataSet.TranLinesRow> tranLines )
    {
      // Applies a single discount. More than one link from the document, counted over all link
      // types and not only bills, falls back to LogMultipleDiscountError. No link does nothing.
      // Exactly one link is checked against the first imported invoice for the linked document.
      VendorPaymentsDataSet.TranLinesRow tranLine = tranLines[0];
      DataRow[] dataRows = m_vendorPaymentsTranLinksTable.Select( "DocumentFrom = " + drDoc.Key );
      if ( dataRows.Length > 1 )
      {
        LogMultipleDiscountError(cashDisbursement, tranLines);
        return;
      }
      else if ( dataRows.Length == 1 )
      {
        VendorPaymentsDataSet.TranLinksRow tranLinksRow = ( VendorPaymentsDataSet.TranLinksRow )dataRows[0];

        List<PurchaseInvoice> purchaseInvoices = GetPurchaseInvoicesForKey( tranLinksRow.DocumentTo );
        // The discount goes on the payment only when the first invoice's MainAmount equals the
        // post-split header amount plus the discount; a header of -98 and a discount line of -2
        // match an invoice of -100. Otherwise a warning is logged, and if the line's entity is a
        // known vendor, a vendor credit memo is made for the discount.
        if (( purchaseInvoices == null )
            || (purchaseInvoices.Count == 0)
            || (purchaseInvoices[0].MainAmount != (cashDisbursement.MainAmount + tranLine.Amount)))
        {
          Vendor vendor = GetVendorForKey( ( int )tranLine.Entity );
          string vendorName = null;
          if ( vendor != null )
          {
            vendorName = vendor.Description;
          }
          QuickBooksConversionLogFile.Instance.WarnFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
              ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.SingleInvoicePartialPaymentDiscount" ), vendorName,
              cashDisbursement.MainAmount, cashDisbursement.LedgerKey.Date.ToString( "MM/dd/yyyy" ), cashDisbursement.Reference );

          if ( vendor != null )
          {
            CreateVendorCreditForDiscount( tranLine, vendor );
          }
        }
        else
        {
          // Index 1 is the first link row added after row zero. Its amount grows by the discount
          // (98 - (-2) = 100 in the example), so it covers the invoice in full, and a discount row
          // linked to the same invoice carries -2.
          CashDisbursementDetail cashDisbursementDetail1 = cashDisbursement.CashDisbursementDetails[1];
          cashDisbursementDetail1.Amount = cashDisbursementDetail1.Amount - tranLine.Amount;

          CashDisbursementDetail cashDisbursementDetail2 = new CashDisbursementDetail();
          cashDisbursementDetail2.SkipPropertyLevelValidation = true;
          cashDisbursementDetail2.LoadDefaults();
          cashDisbursementDetail2.RowDate = tranLine.Date;
          cashDisbursementDetail2.RowType = JrnlRowType.Discount;
          cashDisbursementDetail2.LinkToAnotherTrx = cashDisbursement.CashDisbursementDetails[1].LinkToAnotherTrx;
          cashDisbursementDetail2.InvNumForThisTrx = cashDisbursement.CashDisbursementDetails[1].InvNumForThisTrx;

          cashDisbursementDetail2.GLAcntNumber = GetAccountRecordNumberForKey( ( int )tranLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber );
          cashDisbursementDetail2.Amount = tranLine.Amount;
          // It shares row number 1 with the link row; RenumberDistributionLines later gives each a
          // distinct number.
          cashDisbursementDetail2.RowNumber = 1;  /// row 1 not 2

          // The discount line's entity can also reset the payee: a customer sets CustVendRecNumber
          // and PayCustOrRecVend, and a vendor sets the ledger record number.
          switch ( tranLine.EntityType )
          {
            case "CustJob":
              {
                Customer customer = GetCustomerForKey( ( int )tranLine.Entity, true );
                if ( customer != null )
                {
                  cashDisbursement.CustVendRecNumber = ( uint )customer.RecordNumber;
                  cashDisbursement.PayCustOrRecVend = true;
                }
              }
              break;

            case "Vendor":
              {
                Vendor vendor = GetVendorForKey( ( int )tranLine.Entity );
                if ( vendor != null )
                {
                  cashDisbursement.LedgerKey.RecordNumber = vendor.RecordNumber;
                }
              }
              break;
          }

          // The log text uses the receipts-invoice resource key, not a vendor-payment one.
          QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
              string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.ReceiptsInvoice.DetailRow.LogInfoText" ), tranLine.Key, cashDisbursementDetail2.RowNumber, cashDisbursementDetail2.ItemRecordNumber, cashDisbursementDetail2.GLAcntNumber, tranLine.Amount, cashDisbursementDetail2.Amount ) );

          cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail2 );
        }
      }
   }

    private void LogMultipleDiscountError( CashDisbursement cashDisbursement, List<VendorPaymentsDataSet.TranLinesRow> tranLines )
    {
      // Warns that a payment has discounts it cannot place, naming the vendor loaded from the
      // payment's ledger record number, then makes one vendor credit memo per discount line.
      Vendor vendor = new Vendor();
      vendor.Load(cashDisbursement.LedgerKey.RecordNumber);
      string vendorName = null;
      if (vendor != null)
      {
        vendorName = vendor.Description;
      }
      QuickBooksConversionLogFile.Instance.WarnFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
          ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.MultipleInvoiceDiscount" ), vendorName,
          cashDisbursement.MainAmount, cashDisbursement.LedgerKey.Date.ToString( "MM/dd/yyyy" ), cashDisbursement.Reference );

      foreach(VendorPaymentsDataSet.TranLinesRow tranLine in tranLines)
      {
        CreateVendorCreditForDiscount(tranLine, vendor);
      }
    }

    private List<VendorPaymentsDataSet.TranLinesRow> GetDiscountTranLines( VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Collects a payment's discount lines by walking the chain from FirstTransaction. The first
      // line itself is skipped, and every later line whose amount is zero or negative is kept. The
      // walk ends when the next key matches no row, and an unknown first key yields an empty list.
      List<VendorPaymentsDataSet.TranLinesRow> tranLines = new List<VendorPaymentsDataSet.TranLinesRow>();

      VendorPaymentsDataSet.TranLinesRow tranLine = null;
      DataRow[] dataRows = m_vendorPaymentsTranLinesTable.Select( "Key = " + drDoc.FirstTransaction );
      if ( dataRows.Length > 0 )
      {
        tranLine = ( VendorPaymentsDataSet.TranLinesRow )dataRows[0];
      }

      while ( tranLine != null )
      {
        dataRows = m_vendorPaymentsTranLinesTable.Select( "Key = " + tranLine.NextTransaction );
        if ( dataRows.Length > 0 )
        {
          tranLine = ( VendorPaymentsDataSet.TranLinesRow )dataRows[0];
          // Math.Sign below 1 accepts 0 as well as negative amounts.
          if ( Math.Sign(tranLine.Amount) < 1 )
          {
            tranLines.Add(tranLine);
          }
        }
        else
        {
          tranLine = null;
        }
      }
      return tranLines;
    }

    private void CreateVendorCreditForDiscount( VendorPaymentsDataSet.TranLinesRow tranLine, Vendor vendor )
    {
      // Turns one discount line into a saved vendor credit memo. Example: a discount of -2 gives a
      // MainAmount of 2, row zero of 2 on the payables account and row one of -2 on the line's
      // account, summing to zero.
      VendorCreditMemo vendorCreditMemo = new VendorCreditMemo();
      vendorCreditMemo.SkipPropertyLevelValidation = true;
      vendorCreditMemo.LoadDefaults();

      Account payableAccount = GetAccountForKey( DefaultQBAccountNumbers.Instance.PayablesAccountNumber );
      Account accountAccount = GetAccountForKey( ( int )tranLine.Account );
      // The description and row zero's text come from the vendor's business address name.
      Address vendorAddress = vendor.Addresses.GetByTypeCode( VendorAddressType.Business );


      vendorCreditMemo.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate( tranLine.Date );
      vendorCreditMemo.LedgerKey.Date = tranLine.Date;
      vendorCreditMemo.LedgerKey.RecordNumber = vendor.RecordNumber;
      vendorCreditMemo.LastActivityDate = tranLine.Date;

      vendorCreditMemo.GLAcntNumber = payableAccount.GLAccountNumber;
      vendorCreditMemo.MainAmount = -tranLine.Amount;

      // The reference is generated and logged from the line's own document number, type and date.
      vendorCreditMemo.Reference = ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog(tranLine.DocumentNumber, tranLine.TransactionType, "Credit Memo", tranLine.Date);
      vendorCreditMemo.TrxIsPosted = BooleanFlag.No;             // QB only booked posted transactions

      vendorCreditMemo.PrintCommentAtEnd = BooleanFlag.Yes;
      vendorCreditMemo.Description = vendorAddress.Name;
      // The discount row is distribution 1, matching LastUsedDistNumber.
      vendorCreditMemo.LastUsedDistNumber = 1;

      VendorCreditMemoDetail vendorCreditMemoDetail = new VendorCreditMemoDetail();
      vendorCreditMemoDetail.SkipPropertyLevelValidation = true;
      vendorCreditMemoDetail.LoadDefaults();

      vendorCreditMemoDetail.RowNumber = 0;
      vendorCreditMemoDetail.RowDate = tranLine.Date;
      vendorCreditMemoDetail.GLAcntNumber = payableAccount.GLAccountNumber;
      vendorCreditMemoDetail.Amount = -tranLine.Amount;
      vendorCreditMemoDetail.InvNumForThisTrx = vendorCreditMemo.Reference;
      vendorCreditMemoDetail.RowDescription = vendorAddress.Name;
      vendorCreditMemo.VendorCreditMemoDetails.Add( vendorCreditMemoDetail );

      vendorCreditMemoDetail = new VendorCreditMemoDetail();
      vendorCreditMemoDetail.SkipPropertyLevelValidation = true;
      vendorCreditMemoDetail.LoadDefaults();

      vendorCreditMemoDetail.RowNumber = 1;
      vendorCreditMemoDetail.RowDate = tranLine.Date;
      vendorCreditMemoDetail.GLAcntNumber = accountAccount.GLAccountNumber;
      vendorCreditMemoDetail.Amount = tranLine.Amount;
      vendorCreditMemoDetail.InvNumForThisTrx = vendorCreditMemo.Reference;
      vendorCreditMemoDetail.RowDescription = "Discount";
      vendorCreditMemoDetail.DistNumber = 1;
      vendorCreditMemo.VendorCreditMemoDetails.Add( vendorCreditMemoDetail );

      ZenvatoEntityAdapter.TruncateStringProperties( vendorCreditMemo );
      vendorCreditMemo.Save();
    }

    private Sage.Zenvato.BusinessLogic.CashDisbursement CreateCrossPayment( VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Builds and saves the cash disbursement half of a cross payment. Row zero comes from the
      // first line and row one from the line after it; no later lines are read. Returns null when
      // no customer was resolved.
      CashDisbursement cashDisbursement = new CashDisbursement();

      cashDisbursement.SkipPropertyLevelValidation = true;
      cashDisbursement.LoadDefaults();

      SalesInvoice salesInvoice = new SalesInvoice();
      salesInvoice.SkipPropertyLevelValidation = true;
      salesInvoice.LoadDefaults();

      int returnedKey = MapCrossPayHeaderAndRowZero( cashDisbursement, drDoc );

      // MapCrossPayHeaderAndRowZero returns the next row after row zero
      // there is only ever one row in a cross payment
      if ( returnedKey > 0 )
      {
        DataRow[] tranLines = m_vendorPaymentsTranLinesTable.Select( "Key = " + returnedKey );
        if ( tranLines.Length > 0 )
        {
          VendorPaymentsDataSet.TranLinesRow tranLinesRow = ( VendorPaymentsDataSet.TranLinesRow )tranLines[0];

          CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
          cashDisbursementDetail.SkipPropertyLevelValidation = true;
          cashDisbursementDetail.LoadDefaults();

          cashDisbursementDetail.RowDate = tranLinesRow.Date;

          // Row one is given the receivables default account number as the second argument, unlike
          // the expense default used for row zero.
          cashDisbursementDetail.GLAcntNumber = GetAccountRecordNumberForKey( ( int )tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber );
          cashDisbursementDetail.Amount = tranLinesRow.Amount;
          cashDisbursementDetail.RowNumber = 1;
          cashDisbursementDetail.RowDescription = StringUtilities.Head( tranLinesRow.Memo.Trim(), 160 ).Trim();

          QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
                     ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText" ), tranLinesRow.Key, cashDisbursementDetail.RowNumber, cashDisbursementDetail.ItemRecordNumber, cashDisbursementDetail.GLAcntNumber, tranLinesRow.Amount, cashDisbursementDetail.Amount );

          if ( ( cashDisbursementDetail.RowNumber == 0 ) ||
              ( cashDisbursementDetail.Amount != 0 ) ||
              ( cashDisbursementDetail.RowType != JrnlRowType.Entry ) ||
              ( cashDisbursementDetail.LinkToAnotherTrx != 0 ) )
          {
            cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
          }
        }
      }

      // Only a payment resolved to a customer is saved and returned. Otherwise an error is logged,
      // nothing is saved, and MapData makes no invoice or receipt.
      if ( ( cashDisbursement.PayCustOrRecVend == true ) &&
           ( cashDisbursement.CustVendRecNumber != 0 ) )
      {
        QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
          string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.HeaderRow.LogInfoText" ), drDoc.Key, cashDisbursement.LedgerKey.RecordNumber, cashDisbursement.GLAcntNumber, cashDisbursement.MainAmount ) );
        // resort the TransactionDetail records by row number for a valid October 2010 import
        ZenvatoEntityAdapter.TruncateStringProperties( cashDisbursement );
        // Saved here and not through m_cashDisbursementList, so it never goes through
        // ValidateTransaction or SaveEntityList.
        RenumberDistributionLines( cashDisbursement );
        cashDisbursement.Save();
        return cashDisbursement;
      }
      else
      {
        QuickBooksConversionLogFile.Instance.ErrorFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
            ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.HeaderRowNotMapped.LogErrorText" ), drDoc.Key );
      }
      return null;
    }

    private int MapCrossPayHeaderAndRowZero( CashDisbursement cashDisbursement, VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Fills the header and row zero of a cross payment from the first line. It returns that
      // line's NextTransaction key, or 0 when the first key has no row.
      cashDisbursement.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate( drDoc.Date );
      cashDisbursement.TrxIsPosted = BooleanFlag.No;             // QB only booked posted transactions

      cashDisbursement.LedgerKey.Date = drDoc.Date;
      cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, "Cash Disbursement", drDoc.Date);
      cashDisbursement.Memo = StringUtilities.Head( drDoc.Memo.Trim(), 30 ).Trim();

      DataRow[] tranLines = m_vendorPaymentsTranLinesTable.Select( "Key = " + drDoc.FirstTransaction );
      if ( tranLines.Length > 0 )
      {
        VendorPaymentsDataSet.TranLinesRow tranLinesRow = ( VendorPaymentsDataSet.TranLinesRow )tranLines[0];

        CashDisbursementDetail cashDisbursementDetail = new CashDisbursementDetail();
        cashDisbursementDetail.SkipPropertyLevelValidation = true;
        cashDisbursementDetail.LoadDefaults();

        cashDisbursementDetail.RowDate = tranLinesRow.Date;

        cashDisbursement.GLAcntNumber = GetAccountRecordNumberForKey( ( int )tranLinesRow.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber );
        cashDisbursementDetail.GLAcntNumber = cashDisbursement.GLAcntNumber;
        cashDisbursement.MainAmount = tranLinesRow.Amount;
        cashDisbursementDetail.Amount = tranLinesRow.Amount;

        cashDisbursementDetail.RowNumber = 0;

        // The entity is always looked up as a customer here, whatever its EntityType. When found,
        // the payee address is set from Clone() of the customer's business address data.
        Customer customer = GetCustomerForKey( ( int )tranLinesRow.Entity, true );
        if ( customer != null )
        {
          cashDisbursement.CustVendRecNumber = ( uint )customer.RecordNumber;
          cashDisbursement.PayCustOrRecVend = true;
          cashDisbursement.MainAddress = customer.Addresses.GetByTypeCode( CustomerAddressType.Business ).AddressData.Clone() as NameAndAddress;
        }

        cashDisbursement.Description = StringUtilities.Head( cashDisbursement.MainAddress.Name, 30 ).Trim();
        cashDisbursementDetail.RowDescription = StringUtilities.Head( cashDisbursement.MainAddress.Name, 160 ).Trim();
        // Same vendor-description fallback as in MapHeaderAndRowZero, used when the payee name is
        // empty.
        if ( cashDisbursement.Description == "" )
        {
          if ( tranLinesRow.EntityType == "Vendor" )
          {
            Vendor vendor = GetVendorForKey( ( int )tranLinesRow.Entity );

            if ( vendor != null )
            {
              cashDisbursement.Description = StringUtilities.Head( vendor.Description, 30 ).Trim();
              cashDisbursementDetail.RowDescription = StringUtilities.Head( vendor.Description, 160 ).Trim();
              cashDisbursement.MainAddress.Name = StringUtilities.Head( vendor.Description, 39 ).Trim();
            }
          }
        }

        QuickBooksConversionLogFile.Instance.InfoFormat( Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.VENDORPAYMENT,
                   string.Format( ResourceManager.Instance.GetString( "Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText" ), tranLinesRow.Key, cashDisbursementDetail.RowNumber, cashDisbursementDetail.ItemRecordNumber, cashDisbursementDetail.GLAcntNumber, tranLinesRow.Amount, cashDisbursementDetail.Amount ) );

        cashDisbursement.CashDisbursementDetails.Add( cashDisbursementDetail );
        return tranLinesRow.NextTransaction;
      }
      return 0;
    }

    private SalesInvoice CreateShadowInvoiceForCrossPayment( CashDisbursement crossPayment )
    {
      // Creates and saves a shadow sales invoice for the cross payment's customer, sharing its
      // transaction number, period, date and reference. A payment of -100 gives an invoice of 100,
      // with rows of 100 and -100 on the account of payment row one.
      SalesInvoice salesInvoice = new SalesInvoice();
      salesInvoice.SkipPropertyLevelValidation = true;
      salesInvoice.LoadDefaults();

      salesInvoice.JournalKey.TrxNumber = crossPayment.JournalKey.TrxNumber;
      salesInvoice.JournalKey.Period = crossPayment.JournalKey.Period;
      salesInvoice.JournalKey.Shadow = ShadowTransaction.Yes;
      salesInvoice.LedgerKey.Date = crossPayment.LedgerKey.Date;

      salesInvoice.LedgerKey.RecordNumber = ( int )crossPayment.CustVendRecNumber;
      salesInvoice.DateDue = crossPayment.LedgerKey.Date;

      salesInvoice.PurchOrder = "Payment";
      salesInvoice.INV_POSOOrderNumber = "Payment";

      salesInvoice.Reference = crossPayment.Reference;
      salesInvoice.TrxIsPosted = BooleanFlag.No;             // QB only booked posted transactions
      salesInvoice.MainAmount = -crossPayment.MainAmount;   // because this is entered as a payment
      // Index 1 is the payment's row one after renumbering, the line mapped in CreateCrossPayment.
      salesInvoice.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;

      // replicate the single line item in the payment
      SalesInvoiceDetail salesInvoiceDetail = new SalesInvoiceDetail();
      salesInvoiceDetail.SkipPropertyLevelValidation = true;
      salesInvoiceDetail.LoadDefaults();

      salesInvoiceDetail.RowDate = crossPayment.LedgerKey.Date;
      salesInvoiceDetail.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;
      salesInvoiceDetail.Amount = -crossPayment.MainAmount;
      salesInvoiceDetail.RowNumber = 0;
      salesInvoiceDetail.InvNumForThisTrx = crossPayment.Reference;
      salesInvoice.SalesInvoiceDetails.Add( salesInvoiceDetail );

      salesInvoiceDetail = new SalesInvoiceDetail();
      salesInvoiceDetail.SkipPropertyLevelValidation = true;
      salesInvoiceDetail.LoadDefaults();

      salesInvoiceDetail.RowDate = crossPayment.LedgerKey.Date;
      salesInvoiceDetail.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;
      salesInvoiceDetail.Amount = crossPayment.MainAmount;
      salesInvoiceDetail.RowNumber = 1;
      salesInvoiceDetail.InvNumForThisTrx = crossPayment.Reference;
      salesInvoice.SalesInvoiceDetails.Add( salesInvoiceDetail );

      ZenvatoEntityAdapter.TruncateStringProperties( salesInvoice );
      salesInvoice.Save();
      return salesInvoice;
    }

    private void CreateReceiptLinkingCashDisbursementToInvoice( VendorPaymentsDataSet.TranDocsRow drDoc, SalesInvoice salesInvoice, CustomerCreditMemo creditMemo )
    {
      // Creates and saves a receipt for the credit memo's customer that ties the credit memo and
      // the shadow invoice together. Header and row zero are 0; row one applies the credit memo
      // and row two the shadow invoice, each with its negated MainAmount. A credit memo of -100
      // and an invoice of 100 give rows of 100 and -100.
      CashReceipt cashReceipt = new CashReceipt();
      cashReceipt.SkipPropertyLevelValidation = true;
      cashReceipt.LoadDefaults();

      cashReceipt.JournalKey.Period = creditMemo.JournalKey.Period;
      cashReceipt.LedgerKey.Date = creditMemo.LedgerKey.Date;
      cashReceipt.LedgerKey.RecordNumber = creditMemo.LedgerKey.RecordNumber;

      // A record number of 0 leaves the address, sales tax code and description at their defaults.
      if ( cashReceipt.LedgerKey.RecordNumber != 0 )
      {
        Customer customer = new Customer();
        customer.Load(cashReceipt.LedgerKey.RecordNumber);
        NameAndAddress nameAndAddress = customer.Addresses.GetByTypeCode(CustomerAddressType.Business).AddressData;
        SetAddresses( cashReceipt.MainAddress,
                      nameAndAddress.Address1,
                      nameAndAddress.Address2,
                      nameAndAddress.City,
                      nameAndAddress.State,
                      nameAndAddress.Zip);

        cashReceipt.MainAddress.Name = nameAndAddress.Name;
        cashReceipt.SalesTaxCode = customer.Addresses.GetByTypeCode(CustomerAddressType.Business).SalesTaxCode;
        cashReceipt.Description = nameAndAddress.Name;
      }

      // The reference is generated and logged from the credit memo's reference, with the payment's
      // type and date.
      cashReceipt.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(creditMemo.Reference, drDoc.TransactionType, "Cash Receipt", drDoc.Date);
      cashReceipt.TrxIsPosted = BooleanFlag.No;             // QB only booked posted transactions

      cashReceipt.Memo = "";

      CashReceiptDetail cashReceiptDetail = new CashReceiptDetail();
      cashReceiptDetail.SkipPropertyLevelValidation = true;
      cashReceiptDetail.LoadDefaults();

      cashReceiptDetail.RowDate = cashReceipt.LedgerKey.Date;
      cashReceipt.GLAcntNumber = cashReceiptDetail.GLAcntNumber = GetAccountRecordNumberForKey( 0, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber );
      cashReceipt.MainAmount = 0;
      cashReceiptDetail.Amount = 0;
      cashReceiptDetail.RowNumber = 0;
      // Row zero's text comes from the credit memo's first detail, so the credit memo needs at
      // least one detail.
      cashReceiptDetail.RowDescription = creditMemo.CreditMemoDetails[0].RowDescription;
      cashReceipt.CashReceiptDetails.Add( cashReceiptDetail );

      cashReceiptDetail = new CashReceiptDetail();
      cashReceiptDetail.SkipPropertyLevelValidation = true;
      cashReceiptDetail.LoadDefaults();

      cashReceiptDetail.RowDate = cashReceipt.LedgerKey.Date;
      cashReceiptDetail.RowNumber = 1;
      cashReceiptDetail.GLAcntNumber = creditMemo.GLAcntNumber;
      cashReceiptDetail.LinkToAnotherTrx = creditMemo.PostOrder;
      cashReceiptDetail.InvNumForThisTrx = creditMemo.Reference;
      cashReceiptDetail.Amount = -creditMemo.MainAmount;
      cashReceipt.CashReceiptDetails.Add( cashReceiptDetail );

      cashReceiptDetail = new CashReceiptDetail();
      cashReceiptDetail.SkipPropertyLevelValidation = true;
      cashReceiptDetail.LoadDefaults();

      cashReceiptDetail.RowDate = cashReceipt.LedgerKey.Date;
      cashReceiptDetail.RowNumber = 2;
      cashReceiptDetail.GLAcntNumber = salesInvoice.GLAcntNumber;
      cashReceiptDetail.LinkToAnotherTrx = salesInvoice.PostOrder;
      cashReceiptDetail.InvNumForThisTrx = salesInvoice.Reference;
      cashReceiptDetail.Amount = -salesInvoice.MainAmount;
      cashReceipt.CashReceiptDetails.Add( cashReceiptDetail );

      // The empty sales tax distribution is added through ReceiptsInvoicesAdapter before the
      // receipt is saved.
      ReceiptsInvoicesAdapter.CreateEmptySalesTaxDistribution( cashReceipt );

      ZenvatoEntityAdapter.TruncateStringProperties(cashReceipt);
      cashReceipt.Save();
    }

    private CustomerCreditMemo GetLinkedCreditMemo( VendorPaymentsDataSet.TranDocsRow drDoc )
    {
      // Searches the shared TransactionAdapter.s_transDataSet, not this adapter's dataset, for
      // CustCred links whose DocumentTo is the payment's key. Only the first match is used; no
      // match or an unknown credit memo returns null, and MapData then takes the ordinary path.
      DataRow[] rows = TransactionAdapter.s_transDataSet.TranLinks.Select( string.Format( "TransactionType = \'{0}\' AND DocumentTo = {1}", "CustCred", drDoc.Key ) );
      if ( rows.Length == 0 )
      {
        return null;
      }
      Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.TranLinksRow tranLinksRow = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.TransactionDataSet.TranLinksRow)rows[0];
      CustomerCreditMemo creditMemo = GetCreditMemoForKey(tranLinksRow.DocumentFrom);
      if (creditMemo == null)
      {
        return null;
      }
      return creditMemo;
    }
    #endregion
  }
}
