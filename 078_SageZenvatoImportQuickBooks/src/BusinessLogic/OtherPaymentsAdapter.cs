/*
 * Turns QuickBooks "other payments" documents, held as header rows in TranDocs with their lines in
 * TranLines, into Zenvato cash disbursements. CreateEntityList and ExtractTables set up the lists
 * and tables that every other member reads, so both must run before TransactionCount,
 * GetDocRowInfo or MapDoc. For each header, MapData takes one of three paths. A document that a
 * customer credit link points at is skipped. A document whose first line is a customer or job
 * becomes one saved cross payment, plus a shadow sales invoice, for each offsetting line. Any
 * other document is built by walking its linked lines into one disbursement. Lines tied to
 * purchase orders are deferred, and the split-invoice hooks save purchase invoices into
 * m_placeholderInvoices, which ProcessPlaceholderInvoices then links back to the disbursement as
 * payable rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public class OtherPaymentsAdapter : TransactionImportAdapter
    {
        /// <summary>
        /// Disbursements from the normal path that passed validation; they are saved together by
        /// SaveEntityList. Cross payments are saved one at a time in CreateCrossPayment and are
        /// never added here.
        /// </summary>
        private CashDisbursementList m_pawCashDisbursementList;
        /// <summary>
        /// Purchase invoices saved by AddSplitInvoice for the document being mapped. MapData clears
        /// the list at the start of each normal document, and ProcessPlaceholderInvoices turns each
        /// entry into a payable row on that document's disbursement.
        /// </summary>
        private List<PurchaseInvoice> m_placeholderInvoices;
        /// <summary>
        /// Set by ExtractTables. Until then these are null, and every row lookup in this class
        /// would throw.
        /// </summary>
        private OtherPaymentsDataSet m_paymentsDataSet;
        private OtherPaymentsDataSet.TranDocsDataTable m_paymentTranDocsTable;
        private OtherPaymentsDataSet.TranLinesDataTable m_paymentTranLinesTable;

        #region | Public Methods & Properties |

        /// <summary>
        /// Fields stay unset until CreateEntityList and ExtractTables are called.
        /// </summary>
        public OtherPaymentsAdapter()
        {
        }

        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.TransactionTypeName"); }
        }


        #endregion


        #region | Abstract Methods & Properties Implementation |

        /// <summary>
        /// One transaction per TranDocs header row. Line rows are not counted, so a document with
        /// many lines still counts once.
        /// </summary>
        protected override int TransactionCount
        {
            get { return m_paymentTranDocsTable.Count; }
        }

        /// <summary>
        /// Built on first read and cached in m_dependencies, so later reads return the same
        /// single-entry list.
        /// </summary>
        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                if(m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.OtherPayments);
                }
                return m_dependencies;
            }
        }

        /// <summary>
        /// Replaces both lists with empty ones, dropping anything collected by an earlier run.
        /// </summary>
        protected override void CreateEntityList()
        {
            this.m_pawCashDisbursementList = new CashDisbursementList();
            this.m_placeholderInvoices = new List<PurchaseInvoice>();
            
        }

        /// <summary>
        /// The cast throws if the dataset passed in is not an OtherPaymentsDataSet. TranDocs and
        /// TranLines are then cached for the row lookups below.
        /// </summary>
        protected override void ExtractTables(DataSet transactionDataset)
        {
            this.m_paymentsDataSet = (OtherPaymentsDataSet)transactionDataset;
            this.m_paymentTranDocsTable = this.m_paymentsDataSet.TranDocs;
            this.m_paymentTranLinesTable = this.m_paymentsDataSet.TranLines;
        }

        /// <summary>
        /// i is a row index into TranDocs, the same index that MapDoc receives.
        /// </summary>
        protected override DocRowInfo GetDocRowInfo(int i)
        {
            OtherPaymentsDataSet.TranDocsRow drDoc = (OtherPaymentsDataSet.TranDocsRow)this.m_paymentTranDocsTable.Rows[i];
            return new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key);
        }

        /// <summary>
        /// associatedData is not used; all line data comes from m_paymentTranLinesTable.
        /// </summary>
        protected override void MapDoc(int i, params System.Data.DataTable[] associatedData)
        {
            OtherPaymentsDataSet.TranDocsRow drDoc = (OtherPaymentsDataSet.TranDocsRow)this.m_paymentTranDocsTable.Rows[i];

            MapData(drDoc);
        }

        protected override void SaveEntityList()
        {
            // Saves only the normal-path disbursements, then registers the list under
            // "OtherPayments" in ZenvatoEntityAdapter.EntityListHash.
            this.m_pawCashDisbursementList.Save();
            ZenvatoEntityAdapter.EntityListHash.Add("OtherPayments", this.m_pawCashDisbursementList);
        }
        #endregion

        #region | Private Methods |

        /// <summary>
        /// Maps one header row. Cross payments are saved directly, while normal disbursements are
        /// only added to the list, with their deferred and placeholder rows attached.
        /// </summary>
        private void MapData(OtherPaymentsDataSet.TranDocsRow drDoc)
        {
            DistToQBTransRow.Clear(); //Prevent issues at later invoice imports
            // Only the existence of a CustCred link whose DocumentTo is this document matters;
            // when one exists, the document produces nothing at all.
            if (GetLinkedCreditMemo(drDoc) != null)
            {
                //Cash Receipt Database Issues will not allow issues after the fact, collided transaction to invoice and credit memo as global.
                //If no credit memo is present, then CustCld Transfers Are True Linkages instead. 
                //The results of this problem will be a Mismatched invoiceNo and MemoNo on the same transaction.
                //which the developers claim to have no resolution for (invoicenumber and Memo are transaction level items)
                return;
            }

            // True when the first line in the document's chain names a CustJob entity; see
            // IsPaymentToCustomer.
            if (IsPaymentToCustomer(drDoc))
            {
                //This is a cross document payment, and is exempted from other rules.
                DataRow[] rgDrLine = m_paymentTranLinesTable.Select(string.Format("DocumentMain = 'T' AND Document = {0}", drDoc.Key.ToString()));

                // Only the first 'T' line is used as the customer header. If there is none, the
                // document creates nothing and returns.
                if (rgDrLine.Length != 0)
                {
                    OtherPaymentsDataSet.TranLinesRow drMainLine = (OtherPaymentsDataSet.TranLinesRow)rgDrLine[0];

                    //Otherpayments Intuit-specific structure contains payments to AR or AP as a header
                    //As well as only offsetting entries as the detail for the cash portion of the transaction
                    //These must be materialized into splits of each detail line for cash. (no intuit transaction of type customer payment always has multiple lines)
                    rgDrLine = m_paymentTranLinesTable.Select(string.Format("DocumentMain <> 'T' AND Document = {0}", drDoc.Key.ToString()));
                    
                    // Each non-main line becomes its own disbursement. For example, a main line
                    // plus offset lines of -50 and -30 produce two cross payments, with header
                    // amounts 50 and 30.
                    if(rgDrLine.Length != 0)
                    {
                        foreach (DataRow dr in rgDrLine)
                        {
                            OtherPaymentsDataSet.TranLinesRow drLine = (OtherPaymentsDataSet.TranLinesRow)dr;
                            
                            CashDisbursement cd = CreateCrossPayment(drDoc, drMainLine, drLine);

                            // A null result means the customer could not be resolved or validation
                            // failed, so no shadow invoice is made for that line.
                            if (cd != null)
                            {
                                CreateShadowInvoiceForCrossPayment(cd);
                            }
                        }
                    }
                }

                // The normal path below never runs for customer payments, even when no lines were
                // found.
                return;
            }
            //Do a normal Intuit AP Record
            this.m_placeholderInvoices.Clear();
            // The placeholder list was cleared just above, so invoices saved for an earlier
            // document are not linked to this one.
            CashDisbursement cashDisbursement = new CashDisbursement();
            cashDisbursement.SkipPropertyLevelValidation = true;
            cashDisbursement.LoadDefaults();

            // The GL period comes from the header date; the same date is set as LedgerKey.Date
            // below.
            cashDisbursement.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);

            cashDisbursement.TrxIsPosted = 0;

            SetAddresses(cashDisbursement.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5, drDoc.City,
                                       drDoc.State, drDoc.PostalCode);

            // The payee name is the trimmed Address1, cut by StringUtilities.Head to 39. If it
            // ends up empty, the vendor branch below can supply an address instead.
            cashDisbursement.MainAddress.Name = StringUtilities.Head(drDoc.Address1.Trim(), 39).Trim();
            cashDisbursement.LedgerKey.Date = drDoc.Date;

            // A credit memo with a blank document number gets its reference from
            // SetQBConvReference. Every other document asks the generator, which is given the
            // number, type, label and date.
            if (drDoc.DocumentNumber == string.Empty && drDoc.TransactionType == RepresentativeQBTransactionTypes.RVal_CreditMemo.ToString())
            {
                SetQBConvReference(ref cashDisbursement);
            }
            else
            {
                cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(
                    drDoc.DocumentNumber, drDoc.TransactionType, "Cash Disbursement", drDoc.Date);
            }


            cashDisbursement.Memo = StringUtilities.Head(drDoc.Memo.Trim(), 30).Trim();

            // Runs before the line walk, which looks up order links for this same key and type
            // through FetchOrderInvoiceMapRow.
            DetermineRelatedOrderKeys(drDoc.Key, drDoc.TransactionType);

            // Lines form a singly linked list. FirstTransaction holds the first line's Key, each
            // line's NextTransaction holds the next Key, and 0 ends the chain. For example, 101 →
            // 102 → 0 visits two lines.
            int nextKey = drDoc.FirstTransaction;
            while (nextKey != 0)
            {
                DataRow[] rgDrLine = m_paymentTranLinesTable.Select("Key = " + nextKey.ToString());

                if (rgDrLine.Length != 0)
                {
                    OtherPaymentsDataSet.TranLinesRow drLine = (OtherPaymentsDataSet.TranLinesRow)rgDrLine[0];

                    //create the matching detail lines

                    CashDisbursementDetail cdd = new CashDisbursementDetail();
                    
                    cdd.SkipPropertyLevelValidation = true;
                    cdd.LoadDefaults();

                    cdd.RowDate = drLine.Date;

                    cdd.DistNumber = drLine.Line;

                    // The 'T' line supplies the header account, the vendor, the payee text and
                    // MainAmount. It then carries on below and can also become a detail row.
                    if(drLine.DocumentMain == "T") //Otherpayments store their main payment info in a lines tables and links to a header from children detail transactions. Cash disbursements tables already assume this relationship
                    {
                        // If the QuickBooks account key cannot be resolved, the default expense
                        // account number is used as the fallback.
                        cashDisbursement.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);

                        if(drLine.EntityType == RepresentativeQBTables.Vendor.ToString())
                        {
                            //Other Payments uses the Entity key (customer and vendors) as well as inventory item key
                            //A Vendor of type customer is an entirely different thing.
                            Vendor vendor = GetVendorForKey((int)drLine.Entity);

                            if (vendor != null)
                            {
                                cashDisbursement.LedgerKey.RecordNumber = vendor.RecordNumber;

                                //We check for a special rule: Vendors cannot be a misc 1099 and be paid in other payments
                                if (drLine.TransactionType == RepresentativeQBTransactionTypes.RVal_CheckUnnamedTransaction.ToString() 
                                    && vendor.Typeof1099 == TypeOf1099.Misc1099)
                                {
                                    // This is only logged; the disbursement is still built and may
                                    // still be imported.
                                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.UserLog,
                                        ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.VendorTaxPaymentsMisc1099.LogErrorText"), cashDisbursement.Reference, vendor.ID);
                                }

                                // The vendor's main address is used only when the document gave no
                                // name, so a name from the document's own address fields takes
                                // precedence.
                                if (cashDisbursement.MainAddress.Name == string.Empty)
                                {
                                    //if there was no customer, then address information from the vendor load will serve our purposes
                                    cashDisbursement.MainAddress =
                                        vendor.Addresses.GetByTypeCode(VendorAddressType.MainAddress).AddressData.Clone() as NameAndAddress;
                                }

                            }
                        }
                        else
                            if ( drLine.EntityType == RepresentativeQBTables.ACCOUNT.ToString())
                            {
                                cashDisbursement.IsCheck = true; //we want to print for general entries.
                            }

                        // Taken after the vendor address may have been substituted, so the header
                        // description and this row's text match the final payee name.
                        cashDisbursement.Description = cashDisbursement.MainAddress.Name;

                        cdd.RowDescription = cashDisbursement.MainAddress.Name;
                        cashDisbursement.MainAmount = drLine.Amount;
                    }

                    //This part of the transaction is a null entry created from a feature where otherpayments are created
                    //in order to reserve column space in a check transaction.
                    if (drLine.Account == 0)
                    {
                        // An Account of 0 ends handling of this line, but anything the 'T' branch
                        // set on the header stays in place.
                        nextKey = drLine.NextTransaction;
                        continue;
                    }

                    // Same expense-account fallback as the header account above.
                    cdd.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);

                    // RowNumber mirrors the QuickBooks line number. Row 0 is allowed through the
                    // filter below even when its amount is zero.
                    cdd.RowNumber = drLine.Line;

                    // Only CustJob entities add a job to the row. Vendor lines change nothing
                    // here, because the vendor was already set on the header.
                    switch (drLine.EntityType)
                    {
                        case "CustJob":
                            Job job = GetJobForKey((int)drLine.Entity);
                            if (job != null)
                            {
                                cdd.JobRecordNumber = job.RecordNumber;
                            }
                            break;

                        case "Vendor": //We can Read From RecordNumber Key
                            break;
                    }

                    if (drLine.Item != 0)
                    {
                        InventoryItem item = GetInventoryItemForKey((int)drLine.Item);
                        if (item != null)
                        {
                            cdd.ItemRecordNumber = item.RecordNumber;
                        }
                    }

                    // Row 0 keeps the payee name set in the 'T' branch. Other rows use the line
                    // memo, cut to 160.
                    if (cdd.RowNumber != 0)
                    {
                        cdd.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();
                    }

                    cdd.StockingQuantity = cdd.Quantity = drLine.ItemCount;

                    // UnitPrice arrives as text and may carry a percent sign. It is stripped
                    // before conversion, so "12.5%" becomes 12.5. An empty string leaves the
                    // defaults from LoadDefaults, and text that is not numeric makes
                    // Convert.ToDecimal throw.
                    string strPercentage = drLine.UnitPrice;

                    if (strPercentage != string.Empty)
                    {
                        strPercentage = strPercentage.Replace("%", string.Empty);
                        cdd.StockingUnitPrice = cdd.UnitPrice = Convert.ToDecimal(strPercentage);
                    }
                    cdd.Amount = drLine.Amount;

                    QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.UserLog,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.DetailRow.LogInfoText"),
                        drLine.Key,
                        cdd.RowNumber,
                        cdd.ItemRecordNumber,
                        cdd.GLAcntNumber,
                        drLine.Amount,
                        cdd.Amount);

                    // Looks up whether this document line is linked to a purchase order line,
                    // using the document key, type and line number.
                    TransactionDataSet.OrderTransactionMapRow TranLinksRow = FetchOrderInvoiceMapRow(drDoc.Key, drDoc.TransactionType, (int)drLine.Line);

                    // Deferred lines are not added to the disbursement now. They wait in
                    // DeferredDetailLines, with a DistNumber-to-line entry and a link to the
                    // order's PostOrder and order line index.
                    if (TranLinksRow != null) //we will process this line later
                    {
                        this.DeferredDetailLines.Add(cdd);
                        DistToQBTransRow.Add(cdd.DistNumber, drLine.Line);

                        PurchaseOrder po = GetPurchaseOrderForKey(TranLinksRow.OrderKey);

                        cdd.LinkToAnotherTrx = po.PostOrder;
                        cdd.LinkToOtherTrxIndex = (uint)TranLinksRow.OrderLine;
                    }
                    else if (cdd.RowNumber == 0 || cdd.Amount != 0 || cdd.RowType != JrnlRowType.prjrtDebit || cdd.LinkToAnotherTrx != 0)
                    {
                        // Reached for row 0, nonzero amounts, non-debit rows or already-linked
                        // rows. For example, row 3 with amount 0, a debit type and no link is
                        // dropped.
                        cashDisbursement.CashDisbursementDetails.Add(cdd);
                    }

                    // Advances the chain. Skipped lines advance through the continue above
                    // instead.
                    nextKey = drLine.NextTransaction;
                }
                else
                {
                    // A Key missing from TranLines stops the walk. The lines gathered so far are
                    // kept, and the disbursement is still validated below.
                    QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.UserLog,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.DetailRowNotMapped.LogErrorText"),
                        nextKey);
                    break;
                }
            }

            QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.UserLog,
                ResourceManager.Instance.GetString("Conversion.QuickBooks.OtherPayment.HeaderRow.LogInfoText"),
                drDoc.Key,
                cashDisbursement.LedgerKey.RecordNumber,
                cashDisbursement.GLAcntNumber,
                cashDisbursement.MainAmount);

            if (drDoc.TransactionType == "Check")
            {
                // Only documents of type "Check" go through SetUnnamedCashDisbursement, after all
                // of their lines have been mapped.
                SetUnnamedCashDisbursement(cashDisbursement);
            }

            // Renumbers after filtering and deferral, which can leave gaps in the line numbers
            // taken from QuickBooks.
            VendorPaymentsAdapter.RenumberDistributionLines(cashDisbursement);

            ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);

            // Adding to the list does not save yet. ProcessPlaceholderInvoices runs after
            // ProcessDeferredDetailLines so that any invoices AddSplitInvoice saved for this
            // document get linked to it.
            if (TransactionImportAdapter.ValidateTransaction(cashDisbursement))
            {
                this.m_pawCashDisbursementList.Add(cashDisbursement);
                ProcessDeferredDetailLines(drDoc.Key, drDoc.TransactionType, cashDisbursement);
                ProcessPlaceholderInvoices(cashDisbursement);
            }
            else
            {
                // A rejected document's deferred lines are discarded so they cannot attach to the
                // next document.
                DeferredDetailLines.Clear();

            }
        }

        /// <summary>
        /// Builds the purchase invoice that deferred lines are split onto. It copies period, date,
        /// vendor, description, address and account from the disbursement, and takes the order
        /// number from the order at CurrentOrderKey. It needs at least one disbursement detail,
        /// because row 0 is copied from CashDisbursementDetails[0].
        /// </summary>
        protected override Transaction CreateSplitInvoice(Transaction baseTransaction)
        {
            CashDisbursement cashDisbursement = (CashDisbursement)baseTransaction;
            
            PurchaseInvoice si = new PurchaseInvoice();
            si.SkipPropertyLevelValidation = true;
            si.LoadDefaults();

            si.JournalKey.Period = cashDisbursement.JournalKey.Period;

            si.TrxIsPosted = 0;

            si.LedgerKey.Date = cashDisbursement.LedgerKey.Date;
            si.LedgerKey.RecordNumber = cashDisbursement.LedgerKey.RecordNumber;

            si.Description = cashDisbursement.Description;


            si.LastActivityDate = cashDisbursement.LedgerKey.Date;
            si.IsDropShip = 0;
            si.WaitingForBill = 0;

            si.MainAddress = cashDisbursement.MainAddress;
            si.GLAcntNumber = cashDisbursement.GLAcntNumber;

            si.TermsDescription = "";
            si.ShipTo = cashDisbursement.MainAddress;

            si.Comment2 = "Intuit-conversion generated Invoice";


            // The new reference is generated from the disbursement's reference and this adapter's
            // transaction type name.
            si.Reference =  ReferenceFactory.InvRecAndVendCreditGenerator.GenerateUniqueReferenceAndLog( cashDisbursement.Reference, this.TransactionTypeName, "Purchase Invoice",si.LedgerKey.Date);
            PurchaseOrder purchaseOrder = GetPurchaseOrderForKey(CurrentOrderKey);
            si.INV_POSOOrderNumber = purchaseOrder.Reference;

            // MainAmount and row 0 start at zero, and AddLineToInvoice subtracts each added line
            // from both.
            si.MainAmount = 0.0M;

            PurchaseInvoiceDetail inst = new PurchaseInvoiceDetail();
            inst.SkipPropertyLevelValidation = true;
            inst.LoadDefaults();

            inst.RowDate = cashDisbursement.CashDisbursementDetails[0].RowDate;
            inst.RowNumber = cashDisbursement.CashDisbursementDetails[0].RowNumber;
            inst.GLAcntNumber = cashDisbursement.CashDisbursementDetails[0].GLAcntNumber;
            inst.DistNumber = cashDisbursement.CashDisbursementDetails[0].DistNumber;
            inst.JobRecordNumber = cashDisbursement.CashDisbursementDetails[0].JobRecordNumber;
            inst.ItemRecordNumber = cashDisbursement.CashDisbursementDetails[0].ItemRecordNumber;
            inst.RowDescription = cashDisbursement.CashDisbursementDetails[0].RowDescription;

            inst.Quantity = cashDisbursement.CashDisbursementDetails[0].Quantity;
            inst.StockingQuantity = cashDisbursement.CashDisbursementDetails[0].StockingQuantity;

            inst.UnitPrice = cashDisbursement.CashDisbursementDetails[0].UnitPrice;
            inst.StockingUnitPrice = cashDisbursement.CashDisbursementDetails[0].StockingUnitPrice;

            inst.ItemRecordNumber = cashDisbursement.CashDisbursementDetails[0].ItemRecordNumber;

            // Row 0 keeps every field of the first disbursement detail except its amount, which is
            // reset so it can act as the running offset.
            inst.Amount = 0.0M;

            si.PurchaseInvoiceDetails.Add(inst);
            
            return si;
        
        
        }

        /// <summary>
        /// Copies one deferred line, including its order link, into the split invoice. It then
        /// subtracts the line's amount from MainAmount and row 0, so the rows always net to zero.
        /// For example, lines of 40 and 60 leave MainAmount and row 0 at -100.
        /// </summary>
        protected override void AddLineToInvoice(TransactionDetail line, Transaction splitInvoice)
        {
            PurchaseInvoice pi = (PurchaseInvoice)splitInvoice; //Addition lines will be Splits That are classified as invoices, but really only purchases
            CashDisbursementDetail cdd = (CashDisbursementDetail)line;

            PurchaseInvoiceDetail inst = new PurchaseInvoiceDetail();
            inst.SkipPropertyLevelValidation = true;
            inst.LoadDefaults();

            inst.RowDate = cdd.RowDate;
            inst.GLAcntNumber = cdd.GLAcntNumber;
            inst.JobRecordNumber = cdd.JobRecordNumber;
            inst.ItemRecordNumber = cdd.ItemRecordNumber;
            inst.RowDescription = cdd.RowDescription;

            inst.StockingQuantity = cdd.StockingQuantity;
            inst.Quantity = cdd.Quantity;


            inst.Amount = cdd.Amount;

            inst.UnitPrice = cdd.UnitPrice;
            inst.StockingUnitPrice = cdd.StockingUnitPrice;

            inst.LinkToAnotherTrx = cdd.LinkToAnotherTrx;
            inst.LinkToAnotherTrxIndex = cdd.LinkToOtherTrxIndex;


            pi.PurchaseInvoiceDetails.Add(inst);

            pi.MainAmount -= inst.Amount;
            PurchaseInvoiceDetail row0 = pi.PurchaseInvoiceDetails[0];
            row0.Amount -= inst.Amount;

            // Row and distribution numbers are taken from LastUsedDistNumber, pre-incremented; if
            // it is 0, the first added line gets 1.
            inst.RowNumber = ++pi.LastUsedDistNumber;
            inst.DistNumber = inst.RowNumber; //Split transactions must shadow their distribution number to the rows.
            
        }


        /// <summary>
        /// Truncates and validates the invoice, then saves it at once. Only invoices that were
        /// saved are tracked for ProcessPlaceholderInvoices; invalid ones are dropped without being
        /// recorded.
        /// </summary>
        protected override void AddSplitInvoice(Transaction splitInvoice)
        {
            ZenvatoEntityAdapter.TruncateStringProperties(splitInvoice);

            if (TransactionImportAdapter.ValidateTransaction(splitInvoice))
            {
                splitInvoice.Save();
                PurchaseInvoice pi = (PurchaseInvoice) splitInvoice;
                m_placeholderInvoices.Add(pi); //track the one invoice as a further placeholder for future data collision
            }
        }


        
        /*
         Cash Receipts only checks against itself, not other transactions that the detail lines link to
         Either Zenvato did not consider Intuit not doing this a possibility, or simply and error in general
         we need placeholders to normalize the cash flow for the transaction as a whole
        */
        protected void ProcessPlaceholderInvoices(CashDisbursement cashDisbursement)
        {

            // Finds the highest RowNumber among the details so far. For example, rows 0, 1 and 2
            // give 2, so two placeholders would get rows 3 and 4.
            uint lastRowNumber = 0;
            //Get the last row number including the header.
            foreach (CashDisbursementDetail detail in (DataList)cashDisbursement.CashDisbursementDetails)
            {
                if(lastRowNumber < detail.RowNumber)
                {
                    lastRowNumber = detail.RowNumber;
                }
            }

            // One payables row per saved split invoice, linked by PostOrder and reference. Because
            // MainAmount is the negated sum of the split lines, the row is positive; -100 gives
            // 100.
            foreach (PurchaseInvoice pi in m_placeholderInvoices)
            {
                // add a row to the receipt linking this transaction
                // to the invoice to affect the appropriate ledgers
                CashDisbursementDetail newDetail = new CashDisbursementDetail();
                newDetail.SkipPropertyLevelValidation = true;
                newDetail.LoadDefaults();

                newDetail.RowDate = cashDisbursement.LedgerKey.Date;
                newDetail.RowNumber = ++lastRowNumber;
                newDetail.GLAcntNumber =
                    GetAccountRecordNumberForKey(0, DefaultQBAccountNumbers.Instance.PayablesAccountNumber);
                newDetail.LinkToAnotherTrx = pi.PostOrder;
                newDetail.InvNumForThisTrx = pi.Reference;
                newDetail.Amount = -pi.MainAmount;

                cashDisbursement.CashDisbursementDetails.Add(newDetail);
            }
        }
        #endregion


        #region | Payments To Customer Construction |

        /// <summary>
        /// Returns the credit memo behind the first CustCred link whose DocumentTo is this
        /// document, or null when there is no link or the memo cannot be found. MapData only tests
        /// it for null.
        /// </summary>
        private CustomerCreditMemo GetLinkedCreditMemo(OtherPaymentsDataSet.TranDocsRow drDoc)
        {
            DataRow[] rgDrLinkLine =
                TransactionAdapter.s_transDataSet.TranLinks.Select(string.Format("TransactionType = '{0}' AND DocumentTo = {1}", RepresentativeQBTransactionTypes.CustCred.ToString(), drDoc.Key));
            if (rgDrLinkLine.Length == 0)
            {
                return null;
            }
            TransactionDataSet.TranLinksRow drLink = (TransactionDataSet.TranLinksRow)rgDrLinkLine[0];
            CustomerCreditMemo cm = GetCreditMemoForKey(drLink.DocumentFrom);
            if (cm == null)
            {
                return null;
            }

            return cm;

        }

        /// <summary>
        /// Looks up the first line of the chain by its Key. A missing line, or a FirstTransaction
        /// with no match, gives false, and the normal path is taken.
        /// </summary>
        private bool IsPaymentToCustomer(OtherPaymentsDataSet.TranDocsRow drDoc)
        {
            DataRow[] rgDrMainLine = m_paymentTranLinesTable.Select("Key = " + drDoc.FirstTransaction.ToString());
            return rgDrMainLine.Length != 0 && ((OtherPaymentsDataSet.TranLinesRow)rgDrMainLine[0]).EntityType == RepresentativeQBTables.CustJob.ToString();
        }

        /// <summary>
        /// Builds and saves one customer cross payment. Row 0 comes from the main line and row 1
        /// from the offset line, with a receivables fallback account. It returns null unless a
        /// customer was resolved and validation passed.
        /// </summary>
        private CashDisbursement CreateCrossPayment(OtherPaymentsDataSet.TranDocsRow drDoc, OtherPaymentsDataSet.TranLinesRow drMainLine, OtherPaymentsDataSet.TranLinesRow drLine)
        {


            CashDisbursement cashDisbursement = new CashDisbursement();
            cashDisbursement.SkipPropertyLevelValidation = true;
            cashDisbursement.LoadDefaults();

            MapCrossPayHeaderAndRowZero(cashDisbursement, drDoc, drMainLine, drLine);

            CashDisbursementDetail detail = new CashDisbursementDetail();
            detail.SkipPropertyLevelValidation = true;
            detail.LoadDefaults();

            detail.RowDate = drLine.Date;

            detail.GLAcntNumber = GetAccountRecordNumberForKey((int)drLine.Account, DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);

            detail.Amount = drLine.Amount;

            // Fixed at 1 next to row 0; RenumberDistributionLines runs below before validation.
            detail.RowNumber = 1;

            detail.RowDescription = StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();


            QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.UserLog,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText"),
                    drLine.Key,
                    detail.RowNumber,
                    detail.ItemRecordNumber,
                    detail.GLAcntNumber,
                    drLine.Amount,
                    detail.Amount);

            cashDisbursement.CashDisbursementDetails.Add(detail);
            // Both conditions are set by MapCrossPayHeaderAndRowZero only when the customer lookup
            // succeeds.
            if (cashDisbursement.PayCustOrRecVend && cashDisbursement.CustVendRecNumber != 0)
            {
                QuickBooksConversionLogFile.Instance.InfoFormat(LogFile.LogCategory.UserLog,
                   ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorPayment.HeaderRow.LogInfoText"),
                   drDoc.Key,
                   cashDisbursement.LedgerKey.RecordNumber,
                   cashDisbursement.GLAcntNumber,
                   cashDisbursement.MainAmount);


                ZenvatoEntityAdapter.TruncateStringProperties(cashDisbursement);
                VendorPaymentsAdapter.RenumberDistributionLines(cashDisbursement);

                if (TransactionImportAdapter.ValidateTransaction(cashDisbursement))
                {
                    cashDisbursement.Save();
                    return cashDisbursement;
                }
            }
            else
            {
                QuickBooksConversionLogFile.Instance.ErrorFormat(LogFile.LogCategory.UserLog,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorPayment.HeaderRowNotMapped.LogErrorText"),
                    drDoc.Key);
            }
            return null;
        }


        /// <summary>
        /// Fills the header and row 0 for a cross payment. The header amount is the negated offset
        /// amount, so with drLine.Amount of -50 the header and row 0 are 50 and row 1 is -50.
        /// </summary>
        private void MapCrossPayHeaderAndRowZero(CashDisbursement cashDisbursement, OtherPaymentsDataSet.TranDocsRow drDoc, OtherPaymentsDataSet.TranLinesRow drMainLine, OtherPaymentsDataSet.TranLinesRow drLine)
        {

            cashDisbursement.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);

            cashDisbursement.TrxIsPosted = 0;

            cashDisbursement.LedgerKey.Date = drDoc.Date;

            if (drDoc.DocumentNumber == string.Empty && drDoc.TransactionType == RepresentativeQBTransactionTypes.RVal_CreditMemo.ToString())
            {
                SetQBConvReference(ref cashDisbursement);
            }
            else
            {
                cashDisbursement.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(
                    drDoc.DocumentNumber, drDoc.TransactionType, "Cash Disbursement", drDoc.Date);
            }
            cashDisbursement.Memo = StringUtilities.Head(drDoc.Memo.Trim(), 30).Trim();

            CashDisbursementDetail detail = new CashDisbursementDetail();
            detail.SkipPropertyLevelValidation = true;
            detail.LoadDefaults();
            
            detail.RowDate = drMainLine.Date;

            detail.DistNumber = drMainLine.Line;

            cashDisbursement.GLAcntNumber = GetAccountRecordNumberForKey((int)drMainLine.Account, DefaultQBAccountNumbers.Instance.ExpenseAccountNumber);

            detail.GLAcntNumber = cashDisbursement.GLAcntNumber;

            cashDisbursement.MainAmount = -drLine.Amount;
            detail.Amount = -drLine.Amount;
            detail.RowNumber = 0;

            // If no customer is found, CustVendRecNumber and PayCustOrRecVend stay as LoadDefaults
            // left them, and the address name is not replaced.
            Customer cust = GetCustomerForKey((int)drMainLine.Entity, true);

            if (cust != null)
            {
                cashDisbursement.CustVendRecNumber = (uint)cust.RecordNumber;
                cashDisbursement.PayCustOrRecVend = true;
                
                SetAddresses(cashDisbursement.MainAddress, cust.Address1, cust.Address2, cust.City,
                                       cust.State, cust.Zip);

                cashDisbursement.MainAddress.Name = StringUtilities.Head(cust.Description.Trim(), 39).Trim();
            }

            // The description is cut to 30 and row 0's text to 160, both from the same customer
            // name.
            cashDisbursement.Description = StringUtilities.Head(cashDisbursement.MainAddress.Name, 30).Trim();

            detail.RowDescription = StringUtilities.Head(cashDisbursement.MainAddress.Name, 160).Trim();

            QuickBooksConversionLogFile.Instance.InfoFormat(
                    LogFile.LogCategory.UserLog,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.VendorPayment.DetailRow.LogInfoText"),
                    drMainLine.Key,
                    detail.RowNumber,
                    detail.ItemRecordNumber,
                    detail.GLAcntNumber,
                    drMainLine.Amount,
                    detail.Amount);

            cashDisbursement.CashDisbursementDetails.Add(detail);
            
        }


        /// <summary>
        /// Makes a sales invoice that mirrors a saved cross payment. It shares the journal number,
        /// period, date and reference, and sets Shadow to 2. It needs at least two details, because
        /// the account is taken from row 1. MapData ignores the returned invoice.
        /// </summary>
        private SalesInvoice CreateShadowInvoiceForCrossPayment(CashDisbursement crossPayment)
        {
            SalesInvoice si = new SalesInvoice();
            si.SkipPropertyLevelValidation = true;
            si.LoadDefaults();
            
            si.JournalKey.TrxNumber = crossPayment.JournalKey.TrxNumber;
            si.JournalKey.Period = crossPayment.JournalKey.Period;
            si.JournalKey.Shadow = 2;

            si.LedgerKey.Date = crossPayment.LedgerKey.Date;
            si.LedgerKey.RecordNumber = (int)crossPayment.CustVendRecNumber;
            si.DateDue = crossPayment.LedgerKey.Date;
            si.PurchOrder = "Payment";

            si.INV_POSOOrderNumber = "Payment";

            si.Reference = crossPayment.Reference;
            si.TrxIsPosted = 0;
            // For a cross payment of 50, the invoice total is -50, row 0 is -50 and row 1 is 50.
            si.MainAmount = -crossPayment.MainAmount;
            si.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;

            //Not Including Details on the Row Zero Header would push a price amount change by the db detail saver. 

            SalesInvoiceDetail inst = new SalesInvoiceDetail();
            inst.SkipPropertyLevelValidation = true;
            inst.LoadDefaults();

            inst.RowDate = crossPayment.LedgerKey.Date;
            inst.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;
            inst.Amount = -crossPayment.MainAmount;
            inst.RowNumber = 0;
            inst.InvNumForThisTrx = crossPayment.Reference;

            si.SalesInvoiceDetails.Add(inst);

            inst = new SalesInvoiceDetail();
            inst.SkipPropertyLevelValidation = true;
            inst.LoadDefaults();

            inst.RowDate = crossPayment.LedgerKey.Date;
            inst.GLAcntNumber = crossPayment.CashDisbursementDetails[1].GLAcntNumber;
            inst.Amount = crossPayment.MainAmount;
            inst.RowNumber = 1;
            inst.InvNumForThisTrx = crossPayment.Reference;

            si.SalesInvoiceDetails.Add(inst);

            ZenvatoEntityAdapter.TruncateStringProperties(si);

            // An invoice that fails validation is still returned, but it is not saved.
            if (TransactionImportAdapter.ValidateTransaction(si))
            {
                si.Save();
            }
            return si;
        }
        #endregion
    }
}
