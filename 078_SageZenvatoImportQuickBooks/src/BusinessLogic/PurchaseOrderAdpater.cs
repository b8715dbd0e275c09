using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Zenvato importer for QuickBooks PurchaseOrder 
    /// </summary>
    public class PurchaseOrderAdpater:TransactionImportAdapter
    {
        #region private members
        /// <summary>
        /// Keyed by the QuickBooks document key; every mapped PO is added here, even ones later
        /// dropped for having no vendor, so other adapters can look them up. A duplicate key throws
        /// from Add.
        /// </summary>
        private Dictionary<int, Sage.Zenvato.BusinessLogic.PurchaseOrder> m_qbTransDocIDToPAWPOHashtable = new Dictionary<int, Sage.Zenvato.BusinessLogic.PurchaseOrder>();
        private Sage.Zenvato.BusinessLogic.Collections.PurchaseOrderList m_purchaseOrderList;
        /// <summary>
        /// Good-thru date is the document date plus this many days, e.g. a PO dated 1 March is good
        /// through 31 March.
        /// </summary>
        private const int DEFAULT_GOOD_THRU_DAYS = 30;

        private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PurchaseOrderDataSet m_purchaseOrderTypedDataSet;
        private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PurchaseOrderDataSet.TranDocsDataTable m_purchaseOrderTranDocsTable;
        private Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PurchaseOrderDataSet.TranLinesDataTable m_purchaseOrderTranLinesTable;
        #endregion

        #region Constructors
        public PurchaseOrderAdpater()
            : base()
        {
        }
        #endregion 

        #region Properties
        public override string ProgressName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.ProgressText"); }
        }

        public override string TransactionTypeName
        {
            get { return ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.TransactionTypeName"); }
        }

		protected override int TransactionCount
        {
            get
            {
                // Counts header documents, not lines; ExtractTables must have run first or this
                // throws on a null table.
                return m_purchaseOrderTranDocsTable.Count;
            }
        }
        /// <summary>
        /// Built once and cached; these entity kinds are listed as dependencies, since lines
        /// resolve accounts, items, classes and jobs through their adapters.
        /// </summary>
        public override List<Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities> Dependencies
        {
            get
            {
                if (m_dependencies == null)
                {
                    m_dependencies = new List<Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities>();
                    m_dependencies.Add(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities.PurchaseOrder);
                    m_dependencies.Add(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities.ShipVia);
                    m_dependencies.Add(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities.PaymentTerms);
                    m_dependencies.Add(Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.QuickBooksEntities.SalesTax);
                }
                return m_dependencies;
            }

        }
        #endregion

        #region Protected Methods
        protected override void CreateEntityList()
        {
            m_purchaseOrderList = new PurchaseOrderList();
        }
        protected override void ExtractTables(DataSet transactionDataset)
        {
            // The cast throws if the caller passes any DataSet other than the purchase order typed
            // set.
            m_purchaseOrderTypedDataSet = (Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PurchaseOrderDataSet)transactionDataset; 
            m_purchaseOrderTranDocsTable = m_purchaseOrderTypedDataSet.TranDocs;
            m_purchaseOrderTranLinesTable = m_purchaseOrderTypedDataSet.TranLines;
        }
        protected override DocRowInfo GetDocRowInfo(int i)
        {
            PurchaseOrderDataSet.TranDocsRow drDoc = (PurchaseOrderDataSet.TranDocsRow)m_purchaseOrderTranDocsTable.Rows[i];
            return (new DocRowInfo(drDoc.Date, drDoc.DocumentNumber, drDoc.Key));
        }
        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            PurchaseOrderDataSet.TranDocsRow drDoc = (PurchaseOrderDataSet.TranDocsRow)m_purchaseOrderTranDocsTable.Rows[i];
            // associatedData must hold at least three tables in order: ship-via, payment terms,
            // then a third; fewer throws IndexOutOfRange.
            MapData(drDoc, m_purchaseOrderTranLinesTable, associatedData[0], associatedData[1], associatedData[2]);
        }
        protected override void SaveEntityList()
        {
            m_purchaseOrderList.Save();
            // Registering under a fixed key means a second run without resetting the static hashes
            // throws on the duplicate key.
            ZenvatoEntityAdapter.EntityListHash.Add("PurchaseOrder", m_purchaseOrderList);
            ZenvatoEntityAdapter.EntityKeyMappings.Add("PurchaseOrder", m_qbTransDocIDToPAWPOHashtable);
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Builds one PO from a header row and walks its linked list of line rows. The PO is only
        /// queued for saving if a vendor was found and validation passes.
        /// </summary>
        private void MapData(PurchaseOrderDataSet.TranDocsRow drDoc, PurchaseOrderDataSet.TranLinesDataTable tranLinesTable, params DataTable[] associatedData)
        {
            //populate the PO
            PurchaseOrder po = new PurchaseOrder();
            // Property checks are skipped while building so partial values can be set in any
            // order; the whole object is validated at the end instead.
            po.SkipPropertyLevelValidation = true;
            po.LoadDefaults();

            // The journal period follows the document date, so a date outside the defined periods
            // depends on how GetPeriodForDate handles it.
            po.JournalKey.Period = GLPeriods.Instance.GetPeriodForDate(drDoc.Date);

            //ADD ADDRESSES
            SetAddresses(po.MainAddress, drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode);
            // The first address line doubles as the name, cut to 39 characters after trimming, so
            // trailing spaces left by the cut are removed too.
            po.MainAddress.Name = StringUtilities.Head(drDoc.Address1.Trim(), 39).Trim();

            //ADD SHIPTO ADDRESSES
            SetAddresses(po.ShipTo, drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3, drDoc.CompanyAddress4, drDoc.CompanyAddress5, drDoc.CompanyCity, drDoc.CompanyState, drDoc.CompanyPostalCode);
            po.ShipTo.Name = StringUtilities.Head(drDoc.CompanyAddress1.Trim(), 39).Trim();

            // Runs after both addresses are copied but reads only the raw row, so it does not
            // depend on SetAddresses.
            SetDropShip(ref po, ref drDoc);

            //HEADER FIELDS
            po.LedgerKey.Date = drDoc.Date;
            // Starts open; a closed header line or having no unfilled lines later sets it to 1.
            po.POSOisClosed = 0;
            po.GoodThruDate = drDoc.Date.AddDays(DEFAULT_GOOD_THRU_DAYS);
            //GENERATE REFERENCE
            po.Reference = ReferenceFactory.PaymentSalesInvoiceAndCreditMemoGenerator.GenerateUniqueReferenceAndLog(drDoc.DocumentNumber, drDoc.TransactionType, TransactionTypeName, drDoc.Date);

            //Comment2 - display comments - memo - 2,000 chars
            po.Comment2 = StringUtilities.Head(drDoc.Memo.Trim(), 2000).Trim();


            //MAP VIA/TERMS

            DataRow[] matchingViaRows = associatedData[0].Select("Key = " + drDoc.ShipmentMethod.ToString());

            // A ship method key with no matching row leaves the default ship via from
            // LoadDefaults.
            if (matchingViaRows.Length != 0)
            {
                //SET THE VIA
                    ShipViaDataSet.ShipViaRow viaRow = (ShipViaDataSet.ShipViaRow)matchingViaRows[0];
                    //For some reason there is no validation of the length of the ShipVia name in the validating component.
                    po.ShipVia = viaRow.Name;
            }
            //POPULATE terms
            DataRow[] matchingTermsRows = associatedData[1].Select("Key = " + drDoc.Terms.ToString());
            // Only the QuickBooks term name is passed; the target derives term name and
            // description from it.
            if (matchingTermsRows.Length != 0)
            {
                //SET THE TERMS
                PaymentTermsDataSet.PaymentTermsRow termsRow = (PaymentTermsDataSet.PaymentTermsRow)matchingTermsRows[0];
                //NOTE: The TermsDescription is calculated. So in the QB there is the term name and term description. In the PAW Term name and description are calculated from the TermsDescription
                //so we only have to pass on the QB Term Name and the description will be derived.
                po.TermsDescription = termsRow.Name;
            }
            //Add Comments
            if (drDoc.DocumentMessage.Length > 0)
            {
                // Only set when a message exists, so an empty message keeps the default comment.
                po.Comment = StringUtilities.Head(drDoc.DocumentMessage.Trim(), 2000).Trim();
            }
            po.PrintCommentAtEnd = 1;

            // Lines form a chain through NextTransaction starting at FirstTransaction; a key of 0
            // ends it. A cycle in the chain would loop forever.
            int lineKey = drDoc.FirstTransaction;
            bool isUnfulfilled = false;

            // Each pass either moves to the next line or sets lineKey to 0 on a missing row, which
            // stops the walk and drops the remaining lines.
            while (lineKey != 0)
            {
                DataRow[] matchingLineRows = tranLinesTable.Select("Key = " + lineKey.ToString());
                if (matchingLineRows.Length != 0)
                {
                    PurchaseOrderDataSet.TranLinesRow lineRow = (PurchaseOrderDataSet.TranLinesRow)matchingLineRows[0];

                    
                    PurchaseOrderDetail pod = new PurchaseOrderDetail();
                    pod.SkipPropertyLevelValidation = true;
                    pod.LoadDefaults();
                    pod.RowDate = lineRow.Date;


                    // "T" marks the header line, which carries the vendor, the payables account,
                    // the closed flag and the total.
                    if (lineRow.DocumentMain == "T")
                    {
                        //This is a the header row
                        //get the PAW vendor id
                        if (lineRow.EntityType == "Vendor")
                        {
                            Vendor vendor = GetVendorForKey((int)lineRow.Entity);
                            if (vendor != null)
                            {
                                po.LedgerKey.RecordNumber = vendor.RecordNumber;
                            }
                        }
                        // Falls back to the default payables account when the line's account key
                        // can't be resolved.
                        po.GLAcntNumber = GetAccountRecordNumberForKey((int)lineRow.Account, DefaultQBAccountNumbers.Instance.PayablesAccountNumber);

                        if (lineRow.IsClosed == "T")
                        {
                            po.POSOisClosed = 1;
                        }
                        // Set before the loop finishes; the header amount is taken as is, not
                        // summed from detail lines.
                        po.MainAmount = lineRow.Amount;
                    }
                    else if (lineRow.IsClosed != "T")
                    {
                        // A line with no quantity but a nonzero amount counts as one unit, e.g. 0
                        // items at 50.00 needs 1 received; a line with both zero never counts as
                        // unfilled.
                        decimal usedItemCount = lineRow.ItemCount;
                        if (usedItemCount.Equals(0m))
                        {
                            decimal amount = lineRow.Amount;
                            if (!amount.Equals(0m))
                            {
                                usedItemCount = 1m;
                            }
                        }
                        if (lineRow.ReceivedCount < usedItemCount)
                        {
                            //the PO has unfilled lines
                            isUnfulfilled = true;
                        }
                    }

                    // Lines without an account are skipped as details, but they were already
                    // checked for unfilled quantity above.
                    if (lineRow.Account == 0)
                    {
                        lineKey = lineRow.NextTransaction;
                        continue;
                    }
                    //SETTING UP THE DETAIL
                    //set the GLAccount
                    pod.GLAcntNumber = GetAccountRecordNumberForKey((int)lineRow.Account, DefaultQBAccountNumbers.Instance.PayablesAccountNumber);

                    //the header row detail has a distribution number of 0 which 
                    //hoses the last distribution number (since the distribution number is a primary key)
                    //the reason it does this is because when the TransactionDetail bo gets defaults the DistNumber is set to zero. we need to set it explicity here
                    if (lineRow.DocumentMain != "T")
                    {
                        // Defaults leave DistNumber at 0, which would collide as a key, so
                        // non-header lines take their line number and LastUsedDistNumber tracks
                        // the highest seen.
                        pod.DistNumber = lineRow.Line;

                        if (po.LastUsedDistNumber < pod.DistNumber)
                        {
                            po.LastUsedDistNumber = pod.DistNumber;
                        }
                    }

                    //RowNumber
                    pod.RowNumber = lineRow.Line;

                    // Only job entities set a job; a vendor entity on a detail line is ignored
                    // here.
                    if (lineRow.EntityType == "CustJob")
                    {
                        Job job = GetJobForKey((int)lineRow.Entity);
                        if (job != null)
                        {
                            pod.JobRecordNumber = job.RecordNumber;
                        }
                    }

                    InventoryItem item = GetInventoryItemForKey((int)lineRow.Item);
                    if (item != null)
                    {
                        pod.ItemRecordNumber = item.RecordNumber;
                    }

                    //RowDescription
                    //NOTE:  This "trim" prevents errors caused wwhen the rowDescription is too long
                    pod.RowDescription = StringUtilities.Head(lineRow.Memo.Trim(), 160).Trim();

                    //Quantity and StockingQuantity - NOTE!  These both need to be set likethis!  POs behave identically to quotes in this regard.
                    pod.Quantity = pod.StockingQuantity = lineRow.ItemCount;

                    //UnitPrice and StockingUnitPrice - set this only if it was provided.  Strip out the % if present.
                    string unitPriceString = lineRow.UnitPrice;
                    // An empty price leaves the defaults. Percent prices like "10%" become 10; any
                    // other non-numeric text makes ToDecimal throw.
                    if (unitPriceString != string.Empty)
                    {
                        unitPriceString = unitPriceString.Replace("%", string.Empty);
                        pod.UnitPrice = pod.StockingUnitPrice = System.Convert.ToDecimal(unitPriceString);
                    }

                    //Amount
                    pod.Amount = lineRow.Amount;                    

                    //Log the progress
                    QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Business, ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.DetailRow.LogInfoText"), lineRow.Key, pod.RowNumber, pod.ItemRecordNumber, pod.GLAcntNumber, lineRow.Amount, pod.Amount);

                    // The header line is also added as a detail when it has an account, with
                    // DistNumber left at its default.
                    po.PurchaseOrderDetails.Add(pod);

                    lineKey = lineRow.NextTransaction;
                }
                else
                {
                    //Log the failure
                    QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Business, ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.DetailRowNotMapped.LogErrorText"), lineKey);
                    lineKey = 0;
                }
            }


            // With no open line short of its quantity, the PO is closed even if the header was not
            // flagged closed.
            if (!isUnfulfilled)
            {
                //mark the PO as closed
                po.POSOisClosed = 1;

            }

            //in this case this hashtable only stores items that are involved in a 
            //child relationship to another entity
            m_qbTransDocIDToPAWPOHashtable.Add(drDoc.Key, po);

            // A record number of 0 means no vendor was resolved, so the PO is logged as not mapped
            // and not saved.
            if (po.LedgerKey.RecordNumber != 0)
            {
                //VALIDATE THE PW
                ZenvatoEntityAdapter.TruncateStringProperties(po);
                if (ValidateTransaction(po))
                {
                    //Log the progress
                    QuickBooksConversionLogFile.Instance.InfoFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Business, ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.HeaderRow.LogInfoText"), drDoc.Key, po.LedgerKey.RecordNumber, po.GLAcntNumber, po.MainAmount);
                    m_purchaseOrderList.Add(po);
                }
            }
            else
            {
                //Log the failure
                QuickBooksConversionLogFile.Instance.ErrorFormat(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Business, ResourceManager.Instance.GetString("Conversion.QuickBooks.PurchaseOrder.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }

        }
        /// <summary>
        /// Drop ship is set only when some ship-to field is filled and differs, ignoring case and
        /// surrounding spaces, from the main address. Address4 and Address5 are not compared.
        /// </summary>
        private void SetDropShip(ref Sage.Zenvato.BusinessLogic.PurchaseOrder purchaseOrder, ref Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema.PurchaseOrderDataSet.TranDocsRow drDoc)
        {
            //default to false
            purchaseOrder.IsDropShip = 0;

            //Did the QB user enter anything into the ship to address?
            if (drDoc.CompanyAddress1.Trim() != string.Empty ||
                drDoc.CompanyAddress2.Trim() != string.Empty ||
                drDoc.CompanyAddress3.Trim() != string.Empty ||
                drDoc.CompanyCity.Trim() != string.Empty ||
                drDoc.CompanyState.Trim() != string.Empty ||
                drDoc.CompanyPostalCode.Trim() != string.Empty)
            {
                //The user modified the shipto addresses, or blanked Address1 - make sure the addresses are actually different.
                if (string.Compare(drDoc.CompanyAddress1.Trim(), drDoc.Address1.Trim(), true) != 0 || //case insensitive comparison
                    string.Compare(drDoc.CompanyAddress2.Trim(), drDoc.Address2.Trim(), true) != 0 ||
                    string.Compare(drDoc.CompanyAddress3.Trim(), drDoc.Address3.Trim(), true) != 0 ||
                    string.Compare(drDoc.CompanyCity.Trim(), drDoc.City.Trim(), true) != 0 ||
                    string.Compare(drDoc.CompanyState.Trim(), drDoc.State.Trim(), true) != 0 ||
                    string.Compare(drDoc.CompanyPostalCode.Trim(), drDoc.PostalCode.Trim(), true) != 0)
                {
                    purchaseOrder.IsDropShip = 1; // MAGIC : QuickBooks does not support drop ship logic - this may not have been entered via normal app methods.
                }
            }
        }
        #endregion
    }
}
