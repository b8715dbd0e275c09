/*
 * Turns unbilled ticket detail rows into one sales invoice per customer and posts each invoice
 * through the native interop layer. The detail table is grouped into a per-customer invoice table
 * that a grid can bind to. Changing the invoice date reloads customer balances, reruns the
 * validators, rebuilds warnings and selection, and recalculates the selected totals. Generation
 * pauses smart posting if it is running, then walks the selected customers in table order. For
 * each customer it builds an invoice from that customer's detail rows in journal order, serializes
 * it and records the posting result. ValidateToInvoice is the gate a caller checks before
 * generating: it reports permission, date and empty-selection problems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Sage.Framework.KMS;
using Sage.Framework.KMS.Interfaces;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.XSD.Transactions;
using Sage.Zenvato.DataAccess.Query;
using Sage.Zenvato.DataTypes;
using QueryEnums = Sage.Zenvato.DataTypes.QueryEnums;
using Sage.Zenvato.Licensing;
using Sage.Zenvato.BusinessLogic.SmartPosting;

using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.InterOp.Managed;
using Sage.Zenvato.DataAccess.QLO;

namespace Sage.Zenvato.BusinessLogic.Tasks.Billing
{
    /// <summary>
    /// Holds two tables that stay linked by customer ID: the detail table as supplied, with an
    /// added JournalOrder column, and a generated invoice table with one row per customer. The
    /// constructor and the InvoiceDetails setter both run Initialize, which rebuilds the invoice
    /// table and then sets InvoiceDate. That setter runs RefreshGrid, so once construction ends the
    /// balances, warnings, selection, totals and InvoiceCreationInfoList are all in place.
    /// </summary>
    public class BillingCreateInvoicesModel
    {
        /// <summary>
        /// Name of the boolean checkbox column in the invoice table. CalculateTotals, the selection
        /// helpers and the post filter in GenerateInvoicesInternal all read it.
        /// </summary>
        public static readonly string SELECTED_COLUMN_NAME = "Selected";
        /// <summary>
        /// Name of the per-customer decimal total in the invoice table, built in Initialize as the
        /// sum of that customer's billable item amounts; it is also parsed into each invoice's
        /// MainAmount.
        /// </summary>
        public static readonly string INVOICE_AMOUNT_COLUMN_NAME = "EstimatedInvoiceAmount";
        /// <summary>
        /// Name of the invoice table column that holds the comma-joined validation link texts for a
        /// customer; SetGridWarningColumn also sorts on it.
        /// </summary>
        public static readonly string WARNING_COLUMN_NAME = "Warnings";
        /// <summary>
        /// Resolved once, during static initialization, from the unbilled-ticket query's result
        /// column mapping, so the same customer ID column name is used to filter both the detail
        /// table and the invoice table.
        /// </summary>
        public static readonly string CUSTOMER_ID_COLUMN_NAME = BillingCreateInvoicesModel.UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID);
        /// <summary>
        /// Name of the integer column that Initialize adds to the detail table; it holds each
        /// detail row's position in date, line type and sequence order, and invoice lines are
        /// fetched sorted by it.
        /// </summary>
        public static readonly string JOURNALORDER_COLUMN_NAME = "JournalOrder";
        /// <summary>
        /// Property name put on date validation problems, so a consumer can tie an invoice date
        /// problem back to the InvoiceDate field.
        /// </summary>
        public const string INVOICE_DATE_PROPERTY = "InvoiceDate";
        public const string SELECTED_COUNT_PROPERTY = "SelectedCount";


        //constructor(head only)
        public BillingCreateInvoicesModel(DataTable invoiceDetails)
        {
            //init
            m_invoiceDetails = invoiceDetails;

            //Setup main temp invoice table that is used to generate Invoices from tickets
            Initialize();
        }

        /// <summary>
        /// Raised from CalculateTotals after SelectedCount and SelectedAmount have been recomputed.
        /// </summary>
        public event EventHandler TotalsUpdated
        {
            // Handlers are stored in a SafeDelegate instead of a plain event field, and
            // OnTotalsUpdated invokes them through InvokeSafe.
            add { m_totalsUpdatedEventHandlers = SafeDelegate.CombineUnique(m_totalsUpdatedEventHandlers, value); }
            remove { m_totalsUpdatedEventHandlers = SafeDelegate.Remove(m_totalsUpdatedEventHandlers, value); }
        }
        private SafeDelegate m_totalsUpdatedEventHandlers;

        /// <summary>
        /// Raised once the InvoiceDetails setter has swapped in a new detail table and Initialize
        /// has rebuilt everything that depends on it.
        /// </summary>
        public event EventHandler InvoiceDetailChanged
        {
            add { m_invoiceDetailChangedEventHandlers = SafeDelegate.CombineUnique(m_invoiceDetailChangedEventHandlers, value); }
            remove { m_invoiceDetailChangedEventHandlers = SafeDelegate.Remove(m_invoiceDetailChangedEventHandlers, value); }
        }
        private SafeDelegate m_invoiceDetailChangedEventHandlers;

        /// <summary>
        /// Raised by ValidateToInvoice only when the problem list holds warnings but no errors, so
        /// a subscriber can show those warnings before invoices are created.
        /// </summary>
        public event ValidatingEventHandler Validated
        {
            add
            {
                // Adding or removing a null handler is rejected here by the argument check, unlike
                // the other two events.
                Helpers.CheckForNullReference(value, "value");
                m_validatedEventHandler = SafeDelegate.CombineUnique(m_validatedEventHandler, value);
            }
            remove
            {
                Helpers.CheckForNullReference(value, "value");
                m_validatedEventHandler = SafeDelegate.Remove(m_validatedEventHandler, value);
            }
        }

        private SafeDelegate m_validatedEventHandler;

        /// <summary>
        /// Invoice table: one row per distinct customer ID and name pair, with Selected,
        /// EstimatedInvoiceAmount and Warnings columns. It is replaced and disposed each time
        /// Initialize runs.
        /// </summary>
        private DataTable m_dtInvoices;
        /// <summary>
        /// Detail table: one row per billable ticket or expense line. This class adds the
        /// JournalOrder column to it and disposes it when a new table is assigned through
        /// InvoiceDetails.
        /// </summary>
        private DataTable m_invoiceDetails;
        /// <summary>
        /// Result of the last ValidateData run; SetGridWarningColumn clears it before validating
        /// again and then walks the fresh list.
        /// </summary>
        private List<BillingError> m_ValidateErrorList;
        private SmartPostingClient _spClient;
        /// <summary>
        /// Customer record number mapped to the balance as of the invoice date, filled by
        /// GetCustomerBalanceTotals and read by the two credit limit validators.
        /// </summary>
        private Dictionary<long, decimal> m_customerBalances;

        //getters and setters
        //=======================

        public List<InvoiceCreationInfo> InvoiceCreationInfoList { get; set; }

        /// <summary>
        /// The getter drops the time of day, while the setter compares the full value, including
        /// time.
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return m_invoicedate.Date; }
            set
            {
                // Only a real change triggers RefreshGrid, which requeries balances and reruns
                // every validator. Setting the same day with a different time of day still counts
                // as a change, because the stored value keeps its time.
                if (DateTime.Compare(m_invoicedate, value) != 0)
                {
                    m_invoicedate = value;
                    RefreshGrid();
                }
            }
        }
        private DateTime m_invoicedate;

        public DataTable InvoicesTbl
        {
            get { return m_dtInvoices; }
            set { m_dtInvoices = value; }
        }

        /// <summary>
        /// Number of invoice table rows whose Selected flag is true, as of the last CalculateTotals
        /// call.
        /// </summary>
        public uint SelectedCount { get; private set; }

        /// <summary>
        /// Sum of EstimatedInvoiceAmount over the selected rows, as of the last CalculateTotals
        /// call.
        /// </summary>
        public decimal SelectedAmount { get; private set; }

        public BillingValidation BillingValidator
        {
            get { return m_Validate; }
        }

        public List<BillingError> ValidateErrorList
        {
            get { return m_ValidateErrorList; }
        }

        /// <summary>
        /// Created with the instance and kept for its whole life; its BillingInvoiceErrorStatus map
        /// records the customers whose rows must stay unselected.
        /// </summary>
        private BillingValidation m_Validate = new BillingValidation();

        /// <summary>
        /// The smart posting client is created on first use only, so company setups without smart
        /// posting never construct one.
        /// </summary>
        protected SmartPostingClient SMClient
        {
            get
            {
                if (_spClient == null)
                {
                    _spClient = new SmartPostingClient();
                }

                return _spClient;
            }
        }

        /// <summary>
        /// Reading this never yields null: a null field is replaced with an empty dictionary on
        /// access. Assigning null therefore clears the map, and the next read starts with an empty
        /// one.
        /// </summary>
        private Dictionary<long, decimal> CustomerBalances
        {
            get
            {
                if (m_customerBalances == null)
                {
                    m_customerBalances = new Dictionary<long, decimal>();
                }
                return m_customerBalances;
            }
            set
            {
                m_customerBalances = value;
            }
        }

        public DataTable InvoiceDetails
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_invoiceDetails;
            }
            // The old detail table is cleared and disposed before the new one is stored, so the
            // value passed in must be a different table instance from the current one.
            set
            {
                if (m_invoiceDetails != null)
                {
                    m_invoiceDetails.Clear();
                    m_invoiceDetails.Dispose();
                }

                m_invoiceDetails = value;

                // Initialize adds the JournalOrder column to the new table and rebuilds the
                // invoice table. It also resets the invoice date, so validation and totals are
                // redone before listeners hear of the change.
                Initialize();
                OnInvoiceDetailChanged(EventArgs.Empty);
            }
        }

        //event stuff
        //========================================

        //status bar progress dialog
        public delegate int BillingProgressStart(int Max);
        /// <summary>
        /// The start, advance and end callbacks return an int, but GenerateInvoicesInternal ignores
        /// what they return.
        /// </summary>
        public delegate int BillingProgressAdvance(int Pos);
        public delegate int BillingProgressEnd(bool Cancel);

        /// <summary>
        /// Called once before the loop with the number of selected rows, then Advance is called
        /// with the running counter after each row, and End is called with the cancel flag after
        /// the loop stops.
        /// </summary>
        public event BillingProgressStart OnBillingCreationStart;
        public event BillingProgressAdvance OnBillingCreationAdvance;
        public event BillingProgressEnd OnBillingCreationEnd;

        private static string UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty columnID)
        {
            // Maps a query property enum to the column name that the unbilled-ticket result set
            // uses for it. Every column access in this class goes through this lookup.
            return UnbilledTicketBaseQLO.Instance.ResultColumnNameFromEnum(columnID);
        }
        
        /// <summary>
        /// Returns the raw cell, which may be DBNull; callers test for DBNull themselves before
        /// casting.
        /// </summary>
        private object UnbilledTicketColumn(DataRow row, QueryEnums.UnbilledTicketQueryProperty columnID)
        {
            return row[BillingCreateInvoicesModel.UnbilledTicketResultColumnName(columnID)];
        }

        private object UnbilledTicketColumn(DataRowView row, QueryEnums.UnbilledTicketQueryProperty columnID)
        {
            return row[BillingCreateInvoicesModel.UnbilledTicketResultColumnName(columnID)];
        }

        //safer ways of grabbing data from a DataRow (not cast w/ a DateTime)
        private string UnbilledTicketColumnStr(DataRow row, QueryEnums.UnbilledTicketQueryProperty columnID)
        {
            // A DBNull cell becomes an empty string, and a trace line is written. Callers that
            // pass the result straight to int.Parse or decimal.Parse therefore need that column to
            // be non-null, or a FormatException is thrown.
            if (!DBNull.Value.Equals(UnbilledTicketColumn(row, columnID)))
            {
                return UnbilledTicketColumn(row, columnID).ToString();
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Found null column: " + columnID);
                return string.Empty;
            }
        }

        //selected all 
        //--------------------
        public void SelectAll()
        {
            // Customers that the last validation marked as errors keep their stored value rather
            // than being selected; see SelectUnselectAllInternal.
            SelectUnselectAllInternal(true);
        }
        //selected none
        //--------------------
        public void UnselectAll()
        {
            SelectUnselectAllInternal(false);
        }
        //update selection for invoice count
        //--------------------
        public void UpdateSelection()
        {
            // Recomputes the totals only; a caller invokes this after the user toggles Selected
            // flags in the bound table.
            CalculateTotals();
        }

        /// <summary>
        /// Returns false only when smart posting is on, was running and did not stop in time. The
        /// out flag is true only when this call stopped a running company, so the caller restarts
        /// exactly what it paused.
        /// </summary>
        private bool StopSmartPosting(out bool needToRestart)
        {
            needToRestart = false;

            //See if smart posting is needed..if so do what's needed to run smart posting
            if (Sage.Zenvato.Common.Company.Instance.PostingType == PostingType.SmartPosting)
            {
                // The state before the stop request is kept, so a company that was already stopped
                // is not restarted afterwards.
                bool beforeTime = SMClient.CompanyIsStopped(true);          
                if (!beforeTime)
                {
                    SMClient.RequestSoftStop();

                    // Polls up to 10 times at 500 ms, about five seconds in all.
                    // Application.DoEvents keeps the window pumping messages while the UI thread
                    // waits.
                    for (int i = 0; !SMClient.CompanyIsStopped(true) && i < 10; i++)
                    {
                        System.Threading.Thread.Sleep(500);
                        Application.DoEvents();
                    }
                    
                    // If the company is still running after the last poll, generation is abandoned
                    // and nothing is restarted, because needToRestart is still false.
                    if (!SMClient.CompanyIsStopped(true))
                    {
                        return false;
                    }
                }

                needToRestart = !beforeTime;
            }

            return true;
        }
        /// <summary>
        /// Rolling back the soft stop request lets smart posting resume; this does nothing when
        /// StopSmartPosting did not stop anything.
        /// </summary>
        private void StartSmartPosting(bool needToRestart)
        {
            //See we had to do what's needed to run smart posting through...perform those actions
            if (needToRestart)
            {
                SMClient.RollbackSoftStopRequest();
            }
        }
        /// <summary>
        /// Public entry point for posting the selected invoices: it wraps GenerateInvoicesInternal
        /// between the smart posting stop and its restart.
        /// </summary>
        public SummarizedCreationResult GenerateInvoices()
        {
            bool needToRestart;

            // When smart posting cannot be paused, the call reports that nothing was generated
            // without touching any invoice.
            if(!this.StopSmartPosting(out needToRestart))
            {
                return SummarizedCreationResult.NoInvoicesWereGenerated;
            }

            SummarizedCreationResult retRes;
            try
            {
                retRes = this.GenerateInvoicesInternal();
            }
            finally
            {
                // The restart runs after generation no matter how it ended.
                this.StartSmartPosting(needToRestart);
            }

            return retRes;
        }

        public bool CancelInvoiceCreation { get; set; }
        public int InvoicesCreated
        {
            get
            {
                return m_InvoiceCounter;
            }
        }
        private int m_InvoiceCounter;

        /// <summary>
        /// Posts one invoice per selected invoice-table row. It stops early when an invoice fails
        /// to save or when CancelInvoiceCreation is set during the loop. The result is All when no
        /// save failed, even after a cancel. After a failed save it is Some if
        /// InvoiceCreationInfoList holds any entry and None otherwise.
        /// </summary>
        public SummarizedCreationResult GenerateInvoicesInternal()
        {

            bool needsIntegrityCheck = false;
            bool saveFailed = false;

            //Setup the callback for the engine to pass serialized transactions back from Transactions
            PayLoadData _sendSplitData = new PayLoadData();

            // A GCHandle gives the native SaveInvoiceFromTickets call an IntPtr to the PayLoadData
            // object and keeps that object alive across every call in the loop; the handle is
            // freed after the loop.
            GCHandle _sendSplitDataHandle = GCHandle.Alloc(_sendSplitData);

            // Only rows whose Selected flag is true are posted, in the invoice table's row order,
            // because no sort is set on this view.
            DataView rowsToPost = new DataView(this.InvoicesTbl);
            rowsToPost.RowFilter = BillingCreateInvoicesModel.SELECTED_COLUMN_NAME + " = true";

            // Index of the last invoice to post. With 3 selected rows it is 2, so the counter
            // values 0 and 1 pass false and the third invoice passes needsIntegrityCheck = true.
            // With no rows it is -1 and the loop body never runs.
            int maxInvoiceBillingCreationCount = (rowsToPost.Count - 1);

            //Fire status bar event
            if (OnBillingCreationStart != null)
                OnBillingCreationStart(rowsToPost.Count);

            // The cancel flag is cleared before the loop, so an event handler has to set it again
            // during this run to stop it.
            CancelInvoiceCreation = false;
            m_InvoiceCounter = 0;

            //iterate through all invoices
            //------------------------
            foreach (DataRowView salesInvoice in rowsToPost)
            {
                //If this is the last Invoice that is going to be created, need flag saying so
                if (m_InvoiceCounter == maxInvoiceBillingCreationCount)
                {
                    // Once set, the flag stays true; it only switches at the last selected row
                    // because the counter rises by one for each row.
                    needsIntegrityCheck = true;
                }

                // The view already filters on this flag; the check repeats it for each row before
                // an invoice is built.
                if ((Boolean)salesInvoice[SELECTED_COLUMN_NAME] == true)
                {
                    //make the invoice
                    //------------------------
                    SalesInvoice invoice = new SalesInvoice();

                    // Property-level validation is switched off while values are loaded from the
                    // detail rows.
                    invoice.SkipPropertyLevelValidation = true;

                    // Load base invoice properties sucha as invoice type, terms, sales representative, etc
                    invoice.LoadDefaults();

                    //Establish defaults as set in the Business Invoicing Window Preference Toolbar defaults
                    invoice.LedgerKey.Date = this.InvoiceDate;

                    // The estimated customer total is converted through its string form into the
                    // invoice's main amount.
                    invoice.MainAmount = decimal.Parse(salesInvoice[INVOICE_AMOUNT_COLUMN_NAME].ToString());

                    string customerID = salesInvoice[CUSTOMER_ID_COLUMN_NAME].ToString();
                    // Single quotes are doubled so the ID is a valid string literal in the
                    // DataTable.Select filter: an ID of AB'C becomes the literal 'AB''C'.
                    customerID = customerID.Replace("'", "''");
                    string rowFilter = CUSTOMER_ID_COLUMN_NAME + " = '" + customerID + "'";
                    string sortOrder = JOURNALORDER_COLUMN_NAME + " asc";
                    // Sorting by JournalOrder puts this customer's lines in ticket date, line type
                    // and line sequence order, as numbered by Initialize.
                    DataRow[] detailRows = m_invoiceDetails.Select(rowFilter, sortOrder);

                    List<UnbilledTicketInfo> tickets = new List<UnbilledTicketInfo>();
                    List<InventoryItemExtraInfo> items = new List<InventoryItemExtraInfo>();
                    List<ReimbursableExpenseInfo> reimbursableExpenses = new List<ReimbursableExpenseInfo>();

                    // Customer, tax code and address data are taken from the first detail row in
                    // journal order; the grouping in Initialize gives each invoice row at least
                    // one detail row.
                    SetupCustomerAndContactData(invoice, detailRows[0]);
                    CustomerExtraInfo customerInfo = SetupCustomerExtraInfo(detailRows[0]);

                    // Each detail row becomes one invoice line and one inventory extra info entry.
                    // It also becomes either a ticket entry or a reimbursable expense entry,
                    // depending on its line type.
                    foreach (DataRow detailRow in detailRows)
                    {
                        SetupSalesInvoiceDetails(invoice, detailRow);
                        SetupUnbilledTicketInfo(tickets, detailRow);
                        SetupReimbursableExpenseInfo(reimbursableExpenses, detailRow);
                        SetupInventoryItemExtraInfo(items, detailRow);
                    }

                    // Create adapter, transfer detail (within entity graph) into adapter
                    var adapter = new InvoiceAdapter();
                    // The invoice object and the four side collections are loaded into the
                    // adapter, and the adapter serializes them into the payload sent to the native
                    // save call.
                    adapter.FillInvoiceCollection(invoice);

                    adapter.StoreRelatedTicketData(tickets);

                    adapter.StoreInventoryItemExtraInfo(items);

                    adapter.StoreCustomerExtraInfo(customerInfo);

                    adapter.StoreReimbursableExpenseData(reimbursableExpenses);

                    string retVal = string.Empty;

                    // The native call writes its result document into retVal. The last argument
                    // tells it whether this is the last invoice of the run.
                    GeneralInterop.SaveInvoiceFromTickets(adapter.SerializeInvoice(), ref retVal, (IntPtr)_sendSplitDataHandle, needsIntegrityCheck);
                    
                    // Only an Error result ends the run; FoundErrors and other codes let the loop
                    // go on to the next customer.
                    if (ProcessInvoiceCreationResult(retVal) == PostingResultCodes.Error)
                    {
                        saveFailed = true;
                        break;
                    }
                }

                // The counter is advanced only when the row did not fail, so after a failure
                // InvoicesCreated reports the rows handled before it.
                m_InvoiceCounter += 1;

                //Advance progess bar
                if (OnBillingCreationAdvance != null)
                {
                    OnBillingCreationAdvance(m_InvoiceCounter);
                }
                
                // Cancellation is checked after the current invoice is saved and reported, so an
                // invoice in progress is never cut short.
                if (CancelInvoiceCreation)
                {
                    break;
                }
            }

            //Fire report of status bar
            if (OnBillingCreationEnd != null)
                OnBillingCreationEnd(CancelInvoiceCreation);

            // The handle is released only after the End callback has run.
            _sendSplitDataHandle.Free();

            if (!saveFailed)
            {
                return SummarizedCreationResult.AllInvoicesWereGenerated;
            }

            // A failed save can still follow earlier successes; any entry in the creation list
            // counts as a partial result.
            if (this.InvoiceCreationInfoList.Count != 0)
            {
                return SummarizedCreationResult.SomeInvoicesWereGenerated;
            }

            return SummarizedCreationResult.NoInvoicesWereGenerated;
        }

        /// <summary>
        /// Returns the journal keys of the recorded invoices in creation order, serialized as one
        /// collection, or an empty string when none were recorded.
        /// </summary>
        public string GetSerializedInvoiceJournalKeys()
        {
            if (InvoiceCreationInfoList.Count == 0)
            {
                return string.Empty;
            }

            List<JournalKey1> jkList = new List<JournalKey1>();

            foreach (InvoiceCreationInfo info in InvoiceCreationInfoList)
            {
                jkList.Add(info.JournalKey);
            }

            return InvoicePostingReturnAdapter.SerializeJournalKeyCollection(jkList);
        }

        //need full name to strip and format properly invoice Addresses
        internal string GetFullContactName(string Prefix, string FirstName,
            string MiddleInitial, string LastName, string Suffix)
        {
            // A throwaway Contact object is built only so its FullName property can format the
            // five name parts.
            Contact tmp = new Contact(); //Use the helper method
            tmp.Prefix = Prefix;
            tmp.FirstName = FirstName;
            tmp.MiddleInitial = MiddleInitial;
            tmp.LastName = LastName;
            tmp.Suffix = Suffix;

            return tmp.FullName;
        }

        //process the invoice creation result to see if a posting error
        private PostingResultCodes ProcessInvoiceCreationResult(string serializedResult)
        {
            // Get Transaction Result from the Result XML from Transactions
            //---------------------------------------------
            var rs = new InvoicePostingReturnAdapter(serializedResult);

            // The native result document is parsed into an InvoiceCreationInfo that carries the
            // posting result code and the journal key.
            InvoiceCreationInfo info = rs.FillInvoiceCreationInfo();

            // Success and PostedWithSomeErrors are recorded; Error, FoundErrors and any other code
            // are not recorded. The code is returned unchanged, so the caller decides whether to
            // stop.
            switch (info.PostingResult)
            {
                case PostingResultCodes.Success:
                case PostingResultCodes.PostedWithSomeErrors:

                    InvoiceCreationInfoList.Add(info);

                    break;

                case PostingResultCodes.Error:

                    break;

                case PostingResultCodes.FoundErrors:

                    break;

                default:

                    break;
            }

            return info.PostingResult;
        }

        // Set Up Invoice Detail Row and add to invoice
        //---------------------------------------------
        private void SetupSalesInvoiceDetails(SalesInvoice salesInvoice, DataRow Row)
        {
            //make sure invoice is valid
            if (salesInvoice == null || null == Row)
                return;

            //item
            //----
            SalesInvoiceDetail invoiceLine = new SalesInvoiceDetail();
            invoiceLine.SkipPropertyLevelValidation = true;
            // Quantity, GL account, unit price, tax type and amount are parsed without a null
            // check, so each of these columns must hold a value on every detail row.
            invoiceLine.Quantity = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableQuantity));

            invoiceLine.RowDescription = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableItemDescription);
            invoiceLine.RowDescription = invoiceLine.RowDescription.Trim();

            invoiceLine.GLAcntNumber = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.SalesAcctRecordNumber));
            invoiceLine.UnitPrice = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.SalesPrice));
            invoiceLine.SalesTaxType = uint.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.TaxStatus));

            invoiceLine.Amount = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableItemAmount));

            // Item and job record numbers are optional; an empty string from a DBNull cell leaves
            // the line's default value in place.
            string ItemRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryItemRecordNumber);
            if (!string.IsNullOrEmpty(ItemRecordNumber))
            {
                invoiceLine.ItemRecordNumber = int.Parse(ItemRecordNumber);
            }

            //Other Job extra info
            //--------------------------------
            string JobRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.JobRecordNumber);
            if (!string.IsNullOrEmpty(JobRecordNumber))
            {
                invoiceLine.JobRecordNumber = int.Parse(JobRecordNumber);
            }

            // The unit of measure is stored as raw bytes and converted to a Guid only when
            // present; Guid(byte[]) needs exactly 16 bytes.
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.ServiceSalesUnitCode)) )
            {
                invoiceLine.UnitMeasureGuID = new Guid((byte[])this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.ServiceSalesUnitCode));
            }

            //--------------------------------

            // Add temp invoice detail row to temp invoice
            salesInvoice.SalesInvoiceDetails.Add(invoiceLine);
        }

        //Set up invoice Customer & invoice Contact Info
        //-------------------------------
        private void SetupCustomerAndContactData(SalesInvoice salesInvoice, DataRow Row)
        {
            //basic invoice detail
            //---------------------
            //make sure invoice is valid
            if (salesInvoice == null || null == Row)
                return;

            // The customer record number becomes the invoice ledger key and must be present and
            // numeric.
            salesInvoice.LedgerKey.RecordNumber = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerRecordNumber));
            
            // The service tax code on the detail row wins; when it is null or empty, the
            // customer's own tax code is used instead.
            salesInvoice.SalesTaxCode = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ServiceTaxCode);

            if(string.IsNullOrEmpty(salesInvoice.SalesTaxCode))
            {
                salesInvoice.SalesTaxCode = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTaxCode);
            }

            //Main Address (bill to)
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoUseName)))
            {
                // The bill-to block is filled only when its use-name flag is not DBNull. A flag of
                // 1 puts the company name on the address; any other value builds a person's name
                // from the five bill-to name parts.
                if (((int)Convert.ChangeType(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoUseName), typeof(int))) == 1)
                {
                    salesInvoice.MainAddress.Name = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CompanyName);
                }
                else
                {
                    salesInvoice.MainAddress.Name = this.GetFullContactName(
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoPrefix),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoFirstName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoMiddleName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoLastName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoSuffix));
                }
                
                salesInvoice.MainAddress.Address1 = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoAddress1);
                salesInvoice.MainAddress.Address2 = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoAddress2);
                salesInvoice.MainAddress.City = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoCity);
                salesInvoice.MainAddress.State = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoState);
                salesInvoice.MainAddress.Zip = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoZip);
                salesInvoice.MainAddress.Country = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BilltoCountry);
            }

            //Ship To Address
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoUseName)))
            {
                // Same rule as the bill-to block, using the ship-to columns: flag 1 uses the
                // company-or-person name column, otherwise the name is composed from the ship-to
                // name parts.
                if (((int)Convert.ChangeType(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoUseName), typeof(int))) == 1)
                {
                    salesInvoice.ShipTo.Name = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoCompanyOrPersonName);
                }
                else
                {
                    salesInvoice.ShipTo.Name = this.GetFullContactName(
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoPrefix),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoFirstName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoMiddleName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoLastName),
                        this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoSuffix));
                }

                salesInvoice.ShipTo.Address1 = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoAddress1);
                salesInvoice.ShipTo.Address2 = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoAddress2);
                salesInvoice.ShipTo.City = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoCity);
                salesInvoice.ShipTo.State = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoState);
                salesInvoice.ShipTo.Zip = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoZip);
                salesInvoice.ShipTo.Country = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShiptoCountry);
            }
        }

        private CustomerExtraInfo SetupCustomerExtraInfo(DataRow Row)
        {
            // Every numeric field here goes through int.Parse or decimal.Parse without a null
            // check, so the first detail row for a customer needs values in all of those credit
            // and terms columns.
            return new CustomerExtraInfo
                   {
                       CustRecordNumber = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerRecordNumber)),
                       CustomerID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerID),
                       CustomerName = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerName),
                       Balance = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerBalance)),
                       CreditStatus = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus)),
                       Use_Std_Terms = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsUseStandard)),
                       Terms_DueDays = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsDueNetDays)),
                       Terms_DiscDays = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsDiscountDays)),
                       Terms_DiscountPcnt = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsDiscountPercent)),
                       Terms_CreditLimit = decimal.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsCreditLimitAmount)),
                       Terms_ChgInterest = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsChargeInterest)),
                       Terms_COD = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsCOD)),
                       Terms_Prepay = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsPrepayment)),
                       TermsDaysAreActual = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsNetDueActual)),
                       TermsDueAtMonthEnd = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsNetDueAtMonthEndMaybe)),
                       Terms_Unused = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsNetDueUnusedChar),
                       SalesRepID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.SalesRep),
                       CustomerPO = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CustomerPO),
                       ShipVia = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.ShipVia)
            };
        }

        /// <summary>
        /// Adds a ticket entry for every detail row except reimbursable expense lines, which
        /// SetupReimbursableExpenseInfo handles instead.
        /// </summary>
        private void SetupUnbilledTicketInfo(List<UnbilledTicketInfo> unbilledTicketList, DataRow Row)
        {
            if (unbilledTicketList == null || Row == null)
                return;

            // Ignore reimbursable expenses
            if (int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableLineType)) ==
                (int)TicketType.ReimbursableExpense)
                return;

            // The line type column is parsed a second time here and stored as the ticket type.
            var ticketInfo = new UnbilledTicketInfo
            {
                ticketNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.TestingKeyDocNumber),
                ticketType = (TicketType)int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableLineType))
            };

            // The update counter is optional: a DBNull cell leaves the ticket info's default
            // counter.
            string updCount = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.TicketHeaderLastUpdateCount);

            if (string.IsNullOrEmpty(updCount) == false)
            {
                ticketInfo.lastUpdateCounter = int.Parse(updCount);
            }

            // The ticket header GUID is cast straight to a byte array, so it must be non-null on
            // every non-expense row.
            ticketInfo.GUID = new Guid((byte[]) this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.TicketHeaderGUID));

            unbilledTicketList.Add(ticketInfo);

        }

        /// <summary>
        /// The mirror image of SetupUnbilledTicketInfo: only reimbursable expense lines are kept,
        /// and each one needs its post order, row numbers, update counters and both GUIDs.
        /// </summary>
        private void SetupReimbursableExpenseInfo(List<ReimbursableExpenseInfo> reimbursableExpenseList, DataRow Row)
        {
            if (reimbursableExpenseList == null || Row == null)
                return;

            int lineType = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.BillableLineType));
            
            if (lineType != (int) TicketType.ReimbursableExpense)
                return;

            var reimbExpInfo = new ReimbursableExpenseInfo();

            reimbExpInfo.PostOrder = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.PostOrder));

            reimbExpInfo.RowNumber = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionDetailRowNumber));
            
            reimbExpInfo.DistributionLineNumber = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionDetailDistributionLineNumber));

            reimbExpInfo.lastUpdateCounter = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionDetailLastUpdateCount));
            reimbExpInfo.GUID = new Guid((byte[])this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionDetailGUID));

            reimbExpInfo.hdrLastUpdateCounter = int.Parse(this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionHeaderLastUpdateCount));
            reimbExpInfo.hdrGUID = new Guid((byte[])this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.DistributionHeaderGUID));

            reimbursableExpenseList.Add(reimbExpInfo);
        }

        /// <summary>
        /// Runs for every detail row, whatever its line type, so this list always has as many
        /// entries as the invoice has lines.
        /// </summary>
        private void SetupInventoryItemExtraInfo(List<InventoryItemExtraInfo> inventoryExtraInfoList, DataRow Row)
        {
            if (inventoryExtraInfoList == null || null == Row)
                return;

            var extraInfo = new InventoryItemExtraInfo();
            

            //Set info that indentifies the inventory item on the Sales invoice backing data if available
            string InvRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryItemRecordNumber);
            // Inventory, job, phase and cost code record numbers are each optional and are set
            // only when the column is non-null.
            if(!string.IsNullOrEmpty(InvRecordNumber))
            {
                extraInfo.InvRecordNumber = int.Parse(InvRecordNumber);
            }

            string JobRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.JobRecordNumber);
            if (!string.IsNullOrEmpty(JobRecordNumber))
            {
                extraInfo.JobRecordNumber = int.Parse(JobRecordNumber);
            }

            string PhaseRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.PhaseRecordNumber);
            if(!string.IsNullOrEmpty(PhaseRecordNumber))
            {
                extraInfo.PhaseRecordNumber = int.Parse(PhaseRecordNumber);
            }

            string CostCodeRecordNumber = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.CostCodeRecordNumber);
            if(!string.IsNullOrEmpty(CostCodeRecordNumber))
            {
                extraInfo.CostCodeRecordNumber = int.Parse(CostCodeRecordNumber);
            }

            extraInfo.ItemID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryItemId);         
            extraInfo.JobID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.JobId);

            extraInfo.COGSAcctID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.SalesWithCoGSID);

            // The COGS and inventory account GUIDs are converted only when present; the matching
            // IDs are copied as strings, with an empty string for DBNull.
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.SalesWithCoGSGuID)))
            {
                extraInfo.COGSAcctGuid = new Guid((byte[])this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.SalesWithCoGSGuID));
            }

            extraInfo.InvAcctID = this.UnbilledTicketColumnStr(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryAccountID);
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryAccountGuID)))
            {
                extraInfo.InvAcctGuid = new Guid((byte[])this.UnbilledTicketColumn(Row, QueryEnums.UnbilledTicketQueryProperty.InventoryAccountGuID));
            }

            inventoryExtraInfoList.Add(extraInfo);
        }

        //Select / Unselect all stuff for columns and invoice count
        //--------------------
        private void SelectUnselectAllInternal(bool select)
        {
            // Customers recorded in BillingInvoiceErrorStatus are given their stored flag, which
            // SetGridWarningColumn writes as false. Selecting all therefore never checks a
            // customer that failed an error-level validator. Warning-only customers follow the
            // requested value.
            foreach (DataRow outRow in this.InvoicesTbl.Rows)
            {
                if (this.m_Validate.BillingInvoiceErrorStatus.ContainsKey(outRow[CUSTOMER_ID_COLUMN_NAME].ToString()))
                {
                    outRow[SELECTED_COLUMN_NAME] = this.m_Validate.BillingInvoiceErrorStatus[outRow[CUSTOMER_ID_COLUMN_NAME].ToString()];
                }
                else
                {
                    outRow[SELECTED_COLUMN_NAME] = select;
                }
            }

            // Totals are recomputed after every bulk change, which also raises TotalsUpdated.
            CalculateTotals();
        }

        private void ClearAllWarningColumn()
        {
            // Each row's warning text is reset to empty before SetGridWarningColumn rebuilds the
            // texts from the new error list.
            foreach (DataRow outRow in this.InvoicesTbl.Rows)
            {
                outRow[WARNING_COLUMN_NAME] = string.Empty;
            }
        }

        //Intialize Stuff
        //------------------
        private void Initialize()
        {
            // The three source column names are looked up through the query mapping before the
            // table is reshaped.
            string customerIDColumnName = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID);
            string customerNameColumnName = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerName);
            string amountColumnName = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.BillableItemAmount);
            
            // A default of 0 lets existing rows take the new column. Columns.Add throws a
            // DuplicateNameException if the table already has a JournalOrder column, so each
            // detail table can pass through Initialize only once.
            DataColumn newIdCol = new DataColumn(JOURNALORDER_COLUMN_NAME, typeof(Int32));
            newIdCol.DefaultValue = 0;

            this.m_invoiceDetails.Columns.Add(newIdCol);

            DataView sortView = new DataView(this.m_invoiceDetails);

            // The view orders detail rows by ticket date, then line type, then line sequence, all
            // ascending, and the loop below numbers rows in that order.
            sortView.Sort = UnbilledTicketResultColumnName
                (QueryEnums.UnbilledTicketQueryProperty.TicketHeaderDate) + " asc, "
                + UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.BillableLineType) 
                + " asc, " + UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.BillableLineTypeSequence) + " asc ";

            sortView.ApplyDefaultSort = true;
            
            // sortView[i] is the i-th row in sorted order, so JournalOrder is its 0-based rank.
            // For example, the earliest-dated line gets 0 and the next gets 1, whatever their
            // position in the table.
            for (int i = 0; i < m_invoiceDetails.Rows.Count; i++)
            {
                sortView[i].Row[JOURNALORDER_COLUMN_NAME] = i;
            }

            //Generate temp invoice table for *all* tickets 
            //create unique list of customers
            //----------------
            DataTable distinctCustomerInvoices =
                (from invoiceDetail in m_invoiceDetails.AsEnumerable()
                 group invoiceDetail by new { CustomerID = invoiceDetail.Field<string>(customerIDColumnName), CustomerName = invoiceDetail.Field<string>(customerNameColumnName) }
                     into g
                     select new
                     {
                         // Groups detail rows by customer ID and name and sums the billable
                         // amounts. For example, one customer's rows of 100, 50.25 and 20 give
                         // EstimatedInvoiceAmount 170.25. Every group starts unselected with an
                         // empty warning. The property names line up with the Selected,
                         // EstimatedInvoiceAmount and Warnings constants that later code reads.
                         CustomerID = g.Key.CustomerID,
                         CustomerName = g.Key.CustomerName,
                         EstimatedInvoiceAmount = g.Sum(detail => detail.Field<decimal>(amountColumnName)),
                         Selected = false,
                         Warnings = string.Empty
                     }).CopyToDataTableAnonymous();

            // The previous invoice table, if any, is cleared and disposed, so a grid still bound
            // to it must be rebound to InvoicesTbl.
            if (this.InvoicesTbl != null)
            {
                this.InvoicesTbl.Clear();
                this.InvoicesTbl.Dispose();
            }

            this.InvoicesTbl = distinctCustomerInvoices;

            //Set reference for tracking date changes from DatePickers
            m_invoicedate = DateTime.MinValue;
            // The stored date is first set to DateTime.MinValue so this assignment always differs
            // and RefreshGrid always runs. That run fills balances, warnings, selection, totals
            // and a fresh InvoiceCreationInfoList.
            this.InvoiceDate = DateTime.Now.Date;
        }

        //refresh dependent things (call this when some parameters are changed)
        //------------------
        private void RefreshGrid()
        {
            // Balances must be loaded first, because the credit limit validators run inside
            // SetGridWarningColumn and read CustomerBalances.
            this.GetCustomerBalanceTotals();

            //set grid / UI warning column
            this.SetGridWarningColumn();

            // Runs again here because SetGridWarningColumn clears Selected for flagged customers
            // after its own select-all has already recalculated.
            CalculateTotals();

            // A new list means results from earlier generation runs are dropped whenever the date
            // or the detail table changes.
            InvoiceCreationInfoList = new List<InvoiceCreationInfo>();
        }

        private void SetGridWarningColumn()
        {
            // Error state from the last run is cleared first, so the select-all below checks every
            // customer and old errors cannot keep a row unchecked.
            if (this.m_Validate != null)
            {
                this.m_Validate.BillingInvoiceErrorStatus.Clear();
            }

            if (this.m_ValidateErrorList != null)
            {
                this.m_ValidateErrorList.Clear();
            }

            // Every row is checked before validating; the loop below then unchecks each customer
            // that has any error or warning.
            SelectUnselectAllInternal(true);

            //do running of all validation functions
            ValidateData(this.m_invoiceDetails, this.InvoicesTbl);

            // Clear column on last error
            ClearAllWarningColumn();

            // Now go though our error list to flip on/off check boxes, add error icon, add error text etc
            if (null != ValidateErrorList)
            {
                // Loop through all our errors
                foreach (BillingError bce in ValidateErrorList)
                {
                    // Finds the invoice table row for the flagged customer; the code takes that
                    // customer's row at position 0 without checking the count.
                    DataView temp = new DataView(this.InvoicesTbl);
                    temp.RowFilter = CUSTOMER_ID_COLUMN_NAME + " = '" + bce.Customer_ID.Replace("'", "''") + "'";

                    // Any warning or error unchecks the row. Only error-level results are added to
                    // BillingInvoiceErrorStatus, so a later SelectAll can check warning-only
                    // customers again.
                    temp[0].Row[SELECTED_COLUMN_NAME] = false;

                    if (ValidationResultType.AsError.Equals(bce.ErrorWarningType))
                    {
                        this.m_Validate.BillingInvoiceErrorStatus.Add(bce.Customer_ID, false);
                    }

                    // Existing text longer than one character gets the new link text appended
                    // after a comma. For example, Inactive followed by Over limit gives Inactive,
                    // Over limit; an empty cell just takes the new text.
                    if (temp[0].Row[WARNING_COLUMN_NAME].ToString().Length > 1)
                    {
                        temp[0].Row[WARNING_COLUMN_NAME] = temp[0].Row[WARNING_COLUMN_NAME] + ", " + bce.ErrorLinkText;
                    }
                    else
                    {
                        temp[0].Row[WARNING_COLUMN_NAME] = bce.ErrorLinkText;
                    }
                    
                }
            }

            //sorting
            //-------------------------------------
            this.InvoicesTbl.DefaultView.Sort = WARNING_COLUMN_NAME + " DESC, " + CUSTOMER_ID_COLUMN_NAME;
        }

        /// <summary>
        /// Collects the customer record number from every detail row, repeats included, and an
        /// unparseable value becomes 0. It then fetches balances as of the invoice date, keyed by
        /// record number.
        /// </summary>
        private void GetCustomerBalanceTotals()
        {
            //Reset group totals
            CustomerBalances = null;

            //Pull off unique customer ids for the balance query filter
            List<long> customerIDs = new List<long>(m_invoiceDetails.Rows.Count);

            foreach (DataRow row in m_invoiceDetails.Rows)
            {
                long retVal = 0;

                long.TryParse(this.UnbilledTicketColumnStr(row, QueryEnums.UnbilledTicketQueryProperty.CustomerRecordNumber), out retVal);

                customerIDs.Add(retVal);
            }

            //use the custom Customer TBO function to pull the balance total for the range up to, but not including today
            CustomerBalances = Customer.GetBalanceAsOfDate(customerIDs, InvoiceDate);
        }

        private void CalculateTotals()
        {
            // Field<bool> reads the Selected column, which Initialize fills with false on every
            // row and the selection code keeps set, so no row holds DBNull.
            EnumerableRowCollection<DataRow> selected = from invoice in
                                                            this.InvoicesTbl.AsEnumerable()
                                                        where invoice.Field<bool>(BillingCreateInvoicesModel.SELECTED_COLUMN_NAME)
                                                        select invoice;

            // Example: three selected rows of 100, 250.50 and 49.50 give SelectedCount 3 and
            // SelectedAmount 400.
            this.SelectedCount = (uint)selected.Count();
            this.SelectedAmount = selected.Sum(invoice => invoice.Field<decimal>(BillingCreateInvoicesModel.INVOICE_AMOUNT_COLUMN_NAME));

            this.OnTotalsUpdated(EventArgs.Empty);
        }

        //=================================================================================================    
        //Cool event stuff
        //=================================================================================================    
        #region Events

        protected virtual void OnTotalsUpdated(EventArgs e)
        {
            // The null-conditional call skips raising the event when no handler was ever added.
            m_totalsUpdatedEventHandlers?.InvokeSafe(this, e);
        }

        protected virtual void OnInvoiceDetailChanged(EventArgs e)
        {
            m_invoiceDetailChangedEventHandlers?.InvokeSafe(this, e);
        }

        protected virtual void OnValidated(ValidationProblemList problemList)
        {
            // The arguments carry no single validated object, only the problem list built by
            // ValidateToInvoice.
            m_validatedEventHandler?.InvokeSafe(
                this, new ValidatingEventArgs(null, problemList)
            );
        }


        #endregion


        //=================================================================================================
        //Validation functions wrappers
        //=================================================================================================
        //Add reference to the callback function taking a validation result type and selected table to validate
        //---------------------------------------
        public void ValidateData(DataTable m_SelectedTickets, DataTable m_SelectCustomers)
        {
            //add Warnings for Customer
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, CustomerEnabled);
            // Nine validators are registered for each call. Inactive customer, item, job, phase
            // and cost code, credit-limit warning and notify-on-invoice report warnings; customer
            // on hold and hold-over-limit report errors that keep the customer unselected.
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, ItemEnabled);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, JobEnabled);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsError, CustomerOnHold);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, CustomerCreditLimit);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, CustomerNotify);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsError, CustomerOnHoldCreditLimit);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, PhaseEnabled);
            m_Validate.ValidationFunctionAdd(ValidationResultType.AsWarning, CostCodeEnabled);

            //Go ahead and process the list
            m_ValidateErrorList = m_Validate.ValidateInvoices(m_SelectedTickets, m_SelectCustomers);
        }

        //Validation function delegates
        //---------------------------------------
        private BillingError CustomerEnabled(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            // Customer-level checks read the first detail row matching the trimmed customer ID.
            // The (byte) unboxing needs the inactive column to hold a boxed byte, since a DBNull
            // or another numeric type throws InvalidCastException.
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'"; 
            
            // check status, if inactive, create error object and add to list
            if ((byte)this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CustomerInactive) == 1)
            {
                return new BillingError
                {
                    Customer_ID = Customer_ID,
                    ErrorID = BillingErrorsEnum.ValidationCustomerNotActive,
                    ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCustomerNotActive"),
                    ErrorDataRow = null,
                    ErrorWarningType = valType,
                    ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCustomerNotActive")
                };
            }

            //default no error
            return null;
        }

        /// <summary>
        /// Line-level validators scan every detail row of the customer but keep only the first hit,
        /// because the bce == null guard blocks later matches; null means the check passed.
        /// </summary>
        private BillingError ItemEnabled(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            BillingError bce = null;

            foreach (DataRowView row in temp)
            {
                byte inventoryItemStatus = 0;
                // A DBNull product status is treated as 0, so lines without an inventory item
                // never trigger this warning.
                if (!DBNull.Value.Equals(this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.ProductStatus)))
                {
                    inventoryItemStatus = (byte)this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.ProductStatus);
                }

                // check status, if inactive, create error object and add to list
                if (inventoryItemStatus == 1 && bce == null)
                {
                    bce = new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationProductNotActive,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationProductNotActive"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationProductNotActive")
                    };
                }
            }

            //default no error
            return bce;
        }

        /// <summary>
        /// Same scan as ItemEnabled, using the job status column, with a DBNull status counted as
        /// 0.
        /// </summary>
        private BillingError JobEnabled(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            BillingError bce = null;

            foreach (DataRowView row in temp)
            {
                byte jobStatus = 0;
                if (!DBNull.Value.Equals(this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.JobStatus)))
                {
                    jobStatus = (byte)this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.JobStatus);
                }

                // check status, if closed, create error object and add to list
                if (jobStatus == 1 && bce == null)
                {
                    bce = new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationProductNotActive,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationJobNotActive"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationJobNotActive")
                    };
                }
            }

            //default no error
            return bce;
        }

        private BillingError CustomerOnHold(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            // A DBNull credit status skips the check entirely. Otherwise Enum.Parse turns the
            // stored value, which it accepts as a numeric string, into a CustomerCreditStatus.
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus)))
            {
                // Only the HoldAll status produces a problem here; every other parsed status
                // returns null.
                CustomerCreditStatus cust =
                    (CustomerCreditStatus)Enum.Parse(typeof(CustomerCreditStatus),
                                                  this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus));

                // check status, if on hold, create error object and add to list
                if (CustomerCreditStatus.HoldAll.Equals(cust))
                {
                    return new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationCustomerOnHold,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCustomerHold"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCustomerHold")
                    };
                }
                return null;
            }

            //default no error
            return null;
        }

        /// <summary>
        /// Warns when a WarnOverLimit customer would go over the limit once this invoice is added.
        /// </summary>
        private BillingError CustomerCreditLimit(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus)))
            {
                CustomerCreditStatus cust =
                    (CustomerCreditStatus) Enum.Parse(typeof(CustomerCreditStatus),
                        this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus));

                decimal balance = 0.0m;
                decimal limit = 0.0m;
                long custRecNum = 0;
                long.TryParse(this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CustomerRecordNumber), out custRecNum);
                // A customer absent from the balance map leaves balance at 0, so only this
                // invoice's amount is compared with the limit.
                CustomerBalances.TryGetValue(custRecNum, out balance);
                limit = (decimal)this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsCreditLimitAmount);
                DataView temp2 = new DataView(this.InvoicesTbl);
                temp2.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
                // The invoice amount is the customer's EstimatedInvoiceAmount from the invoice
                // table, not from the detail rows. The test is strict: with limit 1000 and balance
                // 800, an invoice of 250 reaches 1050 and is flagged, while an invoice of exactly
                // 200 is not.
                decimal invoiceAmt = (decimal)temp2[0].Row[BillingCreateInvoicesModel.INVOICE_AMOUNT_COLUMN_NAME];

                // check status and credit, if overlimit, create error object and add to list
                if (CustomerCreditStatus.WarnOverLimit.Equals(cust) && limit < (balance + invoiceAmt))
                {
                    return new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationCustomerCreditLimit,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationOverCredit"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationOverCredit")
                    };
                }
                return null;
            }

            //default no error
            return null;
        }

        /// <summary>
        /// Flags customers whose credit status is NotifyOnInvoice. This is registered as a warning,
        /// so it only unchecks the row and adds text.
        /// </summary>
        private BillingError CustomerNotify(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'"; 
            
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus)))
            {
                CustomerCreditStatus cust =
                    (CustomerCreditStatus)Enum.Parse(typeof(CustomerCreditStatus),
                                                  this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus));

                // check status, if notify, create error object and add to list
                if (CustomerCreditStatus.NotifyOnInvoice.Equals(cust))
                {
                    return new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationCustomerNotify,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationNotifyInvoicing"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationNotifyInvoicing")
                    };
                }
                return null;
            }

            //default no error
            return null;
        }

        /// <summary>
        /// The same limit arithmetic as CustomerCreditLimit, but for the HoldOverLimit status. It
        /// is registered as an error, so the customer cannot be selected while over the limit.
        /// </summary>
        private BillingError CustomerOnHoldCreditLimit(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'"; 
            
            if (!DBNull.Value.Equals(this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus)))
            {
                CustomerCreditStatus cust =
                    (CustomerCreditStatus)Enum.Parse(typeof(CustomerCreditStatus),
                                                  this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CreditStatus));

                decimal balance = 0.0m;
                decimal limit = 0.0m;
                long custRecNum = 0;
                long.TryParse(this.UnbilledTicketColumnStr(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CustomerRecordNumber), out custRecNum);
                CustomerBalances.TryGetValue(custRecNum, out balance);
                limit = (decimal)this.UnbilledTicketColumn(temp[0].Row, QueryEnums.UnbilledTicketQueryProperty.CustomerTermsCreditLimitAmount);
                DataView temp2 = new DataView(this.InvoicesTbl);
                temp2.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'"; 
                decimal invoiceAmt = (decimal)temp2[0].Row[BillingCreateInvoicesModel.INVOICE_AMOUNT_COLUMN_NAME];

                // check status and credit, if on hold, create error object and add to list
                if (CustomerCreditStatus.HoldOverLimit.Equals(cust) && limit < (balance + invoiceAmt))
                {
                    return new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationCustomerHoldLimit,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationHoldOverCredit"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationHoldOverCredit")
                    };
                }
                return null;
            }

            //default no error
            return null;
        }

        /// <summary>
        /// Scans the customer's lines for an inactive phase, with DBNull counted as active, and
        /// returns the first match only.
        /// </summary>
        private BillingError PhaseEnabled(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            BillingError bce = null;

            foreach (DataRowView row in temp)
            {
                byte PhaseInactive = 0;
                if (!DBNull.Value.Equals(this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.PhaseInactive)))
                {
                    PhaseInactive = (byte)this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.PhaseInactive);
                }

                // check status, if inactive, create error object and add to list
                if (PhaseInactive == 1 && bce == null)
                {
                    bce = new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationPhaseNotActive,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationPhaseNotActive"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationPhaseNotActive")
                    };
                }
            }
            
            //default no error
            return bce;
        }

        /// <summary>
        /// Scans the customer's lines for an inactive cost code, with DBNull counted as active, and
        /// returns the first match only.
        /// </summary>
        private BillingError CostCodeEnabled(ValidationResultType valType, DataTable m_InvoiceDataTable, string Customer_ID)
        {
            //get the DataRow to add error to
            DataView temp = new DataView(m_InvoiceDataTable);
            temp.RowFilter = UnbilledTicketResultColumnName(QueryEnums.UnbilledTicketQueryProperty.CustomerID) + " = '" + Customer_ID.Trim().Replace("'", "''") + "'";
            
            BillingError bce = null;

            foreach (DataRowView row in temp)
            {
                byte costCodeInactive = 0;
                if (!DBNull.Value.Equals(this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.CostCodeInactive)))
                {
                    costCodeInactive = (byte)this.UnbilledTicketColumn(row, QueryEnums.UnbilledTicketQueryProperty.CostCodeInactive);
                }

                // check status, if inactive, create error object and add to list
                if (costCodeInactive == 1 && bce == null)
                {
                    bce = new BillingError
                    {
                        Customer_ID = Customer_ID,
                        ErrorID = BillingErrorsEnum.ValidationCostCodeNotActive,
                        ErrorLinkText = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCostNotActive"),
                        ErrorDataRow = null,
                        ErrorWarningType = valType,
                        ErrorDescription = Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.ValidationCostNotActive")
                    };
                }
            }

            //default no error
            return (bce);
        }

        #region Validation

        /// <summary>
        /// Validates the and throws exception of serious problem found
        /// </summary>
        /// <returns>True or throws exception</returns>
        public bool ValidateToInvoice()
        {
            // Returns true or throws, so the false assignments inside the throwing branches never
            // reach the caller.
            bool returnVal = true;

            // A user at ReadOnly access or lower for invoices gets an
            // InadequatePermissionException before any date or selection check runs.
            ValidationProblemList problemList = new ValidationProblemList();

            //check the user has permissions (even though we have hid the button by already security everything)
            if (AccessLevel.ReadOnly >= CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.Invoices))
            {
                returnVal = false;

                throw new InadequatePermissionException(AccessLevel.Modify);
            }

            #region check transaction date

            // A date at either DateTime extreme counts as no date chosen and becomes an error.
            DateTime tdate = this.InvoiceDate;

            //Check for no date chosen error
            if (tdate <= DateTime.MinValue || tdate >= DateTime.MaxValue)
            {
                TransactionDateValidationProblem problem
                    = new TransactionDateValidationProblem(
                          ValidationResult.Error,
                          null,
                          INVOICE_DATE_PROPERTY,
                          Zenvato.Common.ResourceManager.Instance.GetString("InvalidDate"),
                          TransactionDateCondition.None
                    );

                problemList.Add(problem);
            }

            //Define my own warnings: Get the transaction date condition to display appropriate messages
            TransactionDateCondition tdCondition = TransactionDateValidationProblem.GetDateCondition(this.InvoiceDate);

            //If the transaction is before the 1 year history range, display error to stop
            if (TransactionDateValidationProblem.ContainsCondition(tdCondition, TransactionDateCondition.BeforeLastYear)
                || TransactionDateValidationProblem.ContainsCondition(tdCondition, TransactionDateCondition.InLastYear))
            {
                // Dates in the last year or before it are errors. The message is formatted with
                // the chosen date, and the problem is tagged with the BeforeFirstOpenYear
                // condition.
                string msg = string.Format(Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.CreatePriorPeriod"), this.InvoiceDate.ToShortDateString());

                TransactionDateValidationProblem problem
                    = new TransactionDateValidationProblem(
                          ValidationResult.Error,
                          null,
                          INVOICE_DATE_PROPERTY,
                          msg,
                          TransactionDateCondition.BeforeFirstOpenYear);

                problemList.Add(problem);
            }
            //If the transaction is in the future..just display as warning
            else if (TransactionDateValidationProblem.ContainsCondition(tdCondition, TransactionDateCondition.AfterSecondOpenYear))
            {
                // A date after the second open year only gives a warning; these branches are
                // exclusive, so one date condition adds at most one problem here.
                TransactionDateValidationProblem problem
                    = new TransactionDateValidationProblem(
                          ValidationResult.Warning,
                          null,
                          INVOICE_DATE_PROPERTY,
                          Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.CreateFuturePeriod"),
                          TransactionDateCondition.AfterSecondOpenYear);

                problemList.Add(problem);
            }
            //If the transaction is in the current period, but before today's date it is still allowable
            else if (TransactionDateValidationProblem.ContainsCondition(tdCondition, TransactionDateCondition.BeforeCurrentPeriod))
            {
                

                //Expose this error before the generic date order validation error.
                if (AccessLevel.ReadOnly >= CompanyContext.Instance.CurrentUser.GetAccessLevel(PermissionType.EditUserAccounts))
                {
                    // Before the current period, a user at ReadOnly access or lower for editing
                    // user accounts also gets an error. It carries an
                    // InadequatePermissionException as its inner exception and is added ahead of
                    // the general warning.
                    TransactionDateValidationProblem permissionProblem
                        = new TransactionDateValidationProblem(
                              ValidationResult.Error,
                              null,
                              INVOICE_DATE_PROPERTY,
                              Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.UserViewOnly"),
                              TransactionDateCondition.BeforeCurrentPeriod
                        );

                    permissionProblem.InnerException = new InadequatePermissionException(AccessLevel.Modify);

                    problemList.Add(permissionProblem);
                }

                // An earlier date within the open period is allowed, but a warning is added.
                TransactionDateValidationProblem problem
                    = new TransactionDateValidationProblem(
                          ValidationResult.Warning,
                          null,
                          INVOICE_DATE_PROPERTY,
                          Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.CreateInvalidDate"),
                          TransactionDateCondition.BeforeCurrentPeriod
                    );

                problemList.Add(problem);
            }
            #endregion

            //Handle checks for a selected invoice count of 0 to not allow an advance to the next page
            //if the user attempts inadavertently
            if (0 == this.SelectedCount)
            {
                // Having nothing selected is an error, so an empty run cannot go ahead.
                ZenvatoValidationProblem problem 
                           = new ZenvatoValidationProblem(
                            ValidationResult.Error
                                , null
                                , SELECTED_COUNT_PROPERTY
                                , Zenvato.Common.ResourceManager.Instance.GetString("BillingTickets.ErrorMessage.CreateNoInvoices")
                            );

                problemList.Add(problem);
            }           

            //Fire the validated handler with the problemlist if there were no errors
            //but there were at least warnings that the preceding authorization logic
            //needs to display.
            if (problemList.HadNoErrors && problemList.Count > 0)
            {
                   // A list with only warnings is passed to Validated subscribers, and the method
                   // still returns true.
                   this.OnValidated(problemList);
            }

            // Any error, whether date, prior-period permission or empty selection, raises a
            // ValidationException that carries the whole problem list, warnings included.
            if (problemList.HadAnError)
            {
                returnVal = false;

                throw new ValidationException(problemList);
            }

            return returnVal;
        }

        #endregion
    }
}
