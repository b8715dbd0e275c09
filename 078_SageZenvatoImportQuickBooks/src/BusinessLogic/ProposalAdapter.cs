/*
 * Converts QuickBooks estimate records into Zenvato proposals, one per header row. ExtractTables
 * casts the incoming DataSet and caches its header and line tables, and the count and per-row
 * calls index into that header table. MapDoc passes a header row, the line table and three lookup
 * tables (payment terms, customer messages, sales tax) to MapData. MapData builds a Proposal,
 * walks the header's linked chain of line rows, and adds the proposal to the shared list only if a
 * customer was found and validation passes. SaveEntityList then saves that list and registers it
 * under the "Estimates" key, so CreateEntityList must run before any mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// Adapter for importing QuickBooks estimates as Zenvato proposals.
    /// </summary>
    public class ProposalAdapter : TransactionImportAdapter
    {
        #region Members

        // List of proposals
        private ProposalList m_pawProposalList;
        /// <summary>
        /// Typed dataset supplied to ExtractTables; its TranDocs and TranLines tables are cached in
        /// the two fields below.
        /// </summary>
        EstimateDataSet m_estimateTypedDataSet;
        // Transactions of type Estimate
        private EstimateDataSet.TranDocsDataTable m_estimateTranDocsTable;
        /// <summary>
        /// Line rows are looked up by Key while following each header's
        /// FirstTransaction/NextTransaction chain, so their physical order in this table does not
        /// matter.
        /// </summary>
        private EstimateDataSet.TranLinesDataTable m_estimateTranLinesTable;

        /// <summary>
        /// Written to ShipVia on every proposal MapData builds.
        /// </summary>
        private const string SHIP_VIA = "None";

        #endregion
        #region Properties
        public override string ProgressName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.ProgressText");
            }
        }

        public override string TransactionTypeName
        {
            get
            {
                return ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.TransactionTypeName");
            }
        }

        /// <summary>
        /// Reads the cached header table, so it is valid only after ExtractTables has run; each
        /// header row yields at most one proposal.
        /// </summary>
        protected override int TransactionCount
        {
            get
            {
                return m_estimateTranDocsTable.Count;
            }
        }

        /// <summary>
        /// Built once on first access and then reused; it lists the estimate data together with the
        /// three kinds of lookup data that MapData reads.
        /// </summary>
        public override List<QuickBooksEntities> Dependencies
        {
            get
            {
                if (m_dependencies == null)
                {
                    m_dependencies = new List<QuickBooksEntities>();
                    m_dependencies.Add(QuickBooksEntities.Estimates);
                    m_dependencies.Add(QuickBooksEntities.PaymentTerms);
                    m_dependencies.Add(QuickBooksEntities.CustomerMessage);
                    m_dependencies.Add(QuickBooksEntities.SalesTax);
                }
                return m_dependencies;
            }
        }

        #endregion //Properties
        #region Helper Methods

        /// <summary>
        /// Gives MapData a fresh, empty list to append to; it must run before MapDoc, or the first
        /// Add hits a null field and throws NullReferenceException.
        /// </summary>
        protected override void CreateEntityList()
        {
            m_pawProposalList = new ProposalList();

        }

        /// <summary>
        /// Extract the necessary tables from the passed DataSet
        /// </summary>
        /// <param name="transactionDataset"></param>
        protected override void ExtractTables(DataSet transactionDataset)
        {
            // The cast throws InvalidCastException if any other DataSet type is passed in.
            m_estimateTypedDataSet = (EstimateDataSet) transactionDataset;
            m_estimateTranDocsTable = m_estimateTypedDataSet.TranDocs;
            m_estimateTranLinesTable = m_estimateTypedDataSet.TranLines;
        }

        /// <summary>
        /// Get info about the transaction header
        /// </summary>
        /// <param name="i">position in data row collection</param>
        /// <returns></returns>
        protected override DocRowInfo GetDocRowInfo(int i)
        {
            // i is a row position in TranDocs, from 0 to TransactionCount - 1.
            EstimateDataSet.TranDocsRow estimateRow =
                (EstimateDataSet.TranDocsRow)m_estimateTranDocsTable.Rows[i];
            return new DocRowInfo(estimateRow.Date,
                estimateRow.DocumentNumber, estimateRow.Key);
        }

        /// <summary>
        /// This is the starting point for mapping an Estimate/Proposal
        /// </summary>
        /// <param name="i"></param>
        /// <param name="associatedData"></param>
        protected override void MapDoc(int i, params DataTable[] associatedData)
        {
            // associatedData must hold at least three tables, in the order payment terms, customer
            // messages, sales tax. MapData casts rows from each table by that position, and fewer
            // than three tables throws IndexOutOfRangeException.
            EstimateDataSet.TranDocsRow estimateRow =
              (EstimateDataSet.TranDocsRow)m_estimateTranDocsTable.Rows[i];
            MapData(estimateRow, m_estimateTranLinesTable,
                associatedData[0], associatedData[1], associatedData[2]);
        }

        /// <summary>
        /// Save the entity list if necessary
        /// </summary>
        protected override void SaveEntityList()
        {
            // The list is stored under the "Estimates" key in the shared EntityListHash after it
            // has been saved.
            m_pawProposalList.Save();
            EntityListHash.Add("Estimates", m_pawProposalList);
        }

        /// <summary>
        /// Builds one proposal from a header row and its chain of lines: header fields are mapped
        /// first, then the lines in chain order. The proposal is kept only when a CustJob main line
        /// supplied a nonzero customer record number and ValidateTransaction succeeds. A missing
        /// customer is logged as an error.
        /// </summary>
        private void MapData(EstimateDataSet.TranDocsRow drDoc, 
                EstimateDataSet.TranLinesDataTable tranLinesTable,
                params DataTable[] associatedData)
        {
            Proposal newProposal = new Proposal();
            // Property checks are skipped while fields are filled in piecemeal; the finished
            // proposal is checked as a whole by ValidateTransaction after the loop.
            newProposal.SkipPropertyLevelValidation = true;
            // Zero ticks (DateTime.MinValue) marks a line with no due date; a line carrying it
            // leaves DateDue and ShipByDate at their defaults.
            DateTime noDueDate = new System.DateTime(0);

            //load defaults
            newProposal.LoadDefaults();

            //overwrite default values the where needed.
            newProposal.JournalKey.Period = Sage.Zenvato.BusinessLogic.GLPeriods.Instance.GetPeriodForDate(drDoc.Date);

            // The billing address comes from the plain Address fields and the ship-to address from
            // the Company fields; each name is taken from its first address line, trimmed both
            // before and after Head.
            SetAddresses(newProposal.MainAddress, 
                drDoc.Address1, drDoc.Address2, drDoc.Address3, drDoc.Address4, 
                drDoc.Address5, drDoc.City, drDoc.State, drDoc.PostalCode);
            newProposal.MainAddress.Name =
                StringUtilities.Head(drDoc.Address1.Trim(), 39).Trim();
            SetAddresses(newProposal.ShipTo, 
                drDoc.CompanyAddress1, drDoc.CompanyAddress2, drDoc.CompanyAddress3, 
                drDoc.CompanyAddress4, drDoc.CompanyAddress5, drDoc.CompanyCity, 
                drDoc.CompanyState, drDoc.CompanyPostalCode);
            newProposal.ShipTo.Name =
                StringUtilities.Head(drDoc.CompanyAddress1.Trim(), 39).Trim();

            newProposal.LedgerKey.Date = drDoc.Date;
            newProposal.Reference = ReferenceFactory.SalesOrderAndEstimateGenerator.GenerateUniqueReferenceAndLog(
                drDoc.DocumentNumber,
                drDoc.TransactionType, TransactionTypeName, drDoc.Date);
            newProposal.ShipVia = SHIP_VIA;

            // Map terms
            DataRow[] drPaymentTermsRows = associatedData[0].Select("Key = " + drDoc.Terms.ToString());
            // When no terms row matches the header's Terms key, TermsDescription keeps the value
            // set by LoadDefaults.
            if (drPaymentTermsRows.Length != 0)
            {
                PaymentTermsDataSet.PaymentTermsRow paymentTermsRow =
                    (PaymentTermsDataSet.PaymentTermsRow)drPaymentTermsRows[0];
                newProposal.TermsDescription =
                        StringUtilities.Head(paymentTermsRow.Name.Trim(), 39).Trim();
            }

            // Map customer message
            DataRow[] drCustomerMessageRows = associatedData[1].Select("Key = " + drDoc.CustomerMessage.ToString());
            // When no message row matches, Comment keeps its default.
            if (drCustomerMessageRows.Length != 0)
            {
                CustomerMessageDataSet.CustomerMessageRow customerMessageRow =
                    (CustomerMessageDataSet.CustomerMessageRow)drCustomerMessageRows[0];
                newProposal.Comment = StringUtilities.Head(customerMessageRow.Name.Trim(), 
                    2000).Trim();
            }

            newProposal.PrintCommentAtEnd = 1;
            Employee salesperson = GetEmployeeForKey(drDoc.SalesRepKey);
            // The salesperson is set only when the rep key resolves to an employee; otherwise
            // EmpRecordNumber keeps its default.
            if (salesperson != null)
            {
                newProposal.EmpRecordNumber = (uint)salesperson.RecordNumber;
            }
            string purchaseOrderNumber = drDoc.DocumentNumber2.Trim();
            newProposal.PurchOrder = 
                StringUtilities.Head(purchaseOrderNumber.Trim(), 20).Trim();
            newProposal.Comment2 =
                StringUtilities.Head(drDoc.Memo.Trim(), 2000).Trim();
            newProposal.POSOisClosed = 0; //Allow the editting of the customer lookup field
            //Mark the proposal as a proposal so that Zenvato will allow conversion to an order/invoice
            newProposal.ProposalAccepted = Convert.ToUInt16(true); 

            //Iterate through the transaction records and map
            SalesTaxCode estimateSalesTaxCode=null;
            // j indexes the tax authorities of the remembered tax group code. Both j and
            // estimateSalesTaxCode are reset at each main line, so vendor tax lines that follow a
            // group draw its authorities in order from the first.
            int j = 0;
            //Map the line transactions
            int lineKey = drDoc.FirstTransaction;
            // Sequential counter given to each line as it is read; the QuickBooks line number
            // replaces it further down the loop.
            uint rowNum = 1;
            // A key of 0 ends the chain. Each line row names the next one through NextTransaction,
            // starting from the header's FirstTransaction: if FirstTransaction is 101, row 101 has
            // NextTransaction 102, and row 102 has 0, the loop runs twice.
            while (lineKey != 0)
            {
                DataRow[] drLineRows = tranLinesTable.Select("Key = " + lineKey.ToString());
                if (drLineRows.Length != 0)
                {
                    EstimateDataSet.TranLinesRow drLine
                        = (EstimateDataSet.TranLinesRow)drLineRows[0];

                    ProposalDetail newDetail = new ProposalDetail();
                    newDetail.SkipPropertyLevelValidation = true;

                    // Load line defaults 
                    newDetail.LoadDefaults();

                    // Row date
                    newDetail.RowDate = drLine.Date;
                    newDetail.RowNumber = rowNum;
                    rowNum = rowNum + 1;

                    //Load the GL Account
                    newDetail.GLAcntNumber = GetAccountRecordNumberForKey(
                        (int)drLine.Account,
                        DefaultQBAccountNumbers.Instance.ReceivablesAccountNumber);

                    //Copy from the main line of the embedded transaction
                    if (drLine.DocumentMain == "T")
                    {
                        //Invalidate sales tax data
                        estimateSalesTaxCode = null;
                        j = 0;

                        //Map customer if debit is from a customer line item
                        if (drLine.EntityType == "CustJob")
                        {
                            // Only a main line of entity type CustJob sets the customer. If none
                            // appears, RecordNumber stays 0 and the proposal is rejected after the
                            // loop.
                            newProposal.LedgerKey.RecordNumber =
                                GetCustomerRecordNumberForKey((int)drLine.Entity);
                        }

                        // The main line also supplies the proposal total and its GL account,
                        // reusing the account just resolved for this detail.
                        newProposal.MainAmount = drLine.Amount;

                        newProposal.GLAcntNumber = newDetail.GLAcntNumber;

                        // Both dates are set only when a due date is present; ship-by counts
                        // ProposalDays from the line date, so with ProposalDays of 30 it falls 30
                        // days after that date.
                        if (drLine.Due != noDueDate)
                        {
                            newProposal.DateDue = drLine.Due;
                            newProposal.ShipByDate = drLine.Date.AddDays(
                                QuickBooksConversionParameters.Instance.ProposalDays);
                        }
                    }

                    // The QuickBooks line number replaces the sequential counter as the row
                    // number.
                    newDetail.RowNumber = drLine.Line;
                    // Save a real distribution number
                    if (drLine.DocumentMain != "T")
                    {
                        newDetail.DistNumber = drLine.Line;
                        // keep track of the last dist number
                        if (newProposal.LastUsedDistNumber < newDetail.DistNumber)
                        {
                            newProposal.LastUsedDistNumber = newDetail.DistNumber;
                        }
                    }

                    if (drLine.EntityType == "CustJob")
                    {
                        // Every CustJob line, main or not, links its detail to the matching job
                        // when one exists.
                        Job customerJob = GetJobForKey((int)drLine.Entity);
                        if (customerJob != null)
                        {
                            newDetail.JobRecordNumber = customerJob.RecordNumber;
                        }
                    }
                    // A tax group line sets the proposal's tax code and remembers it for the
                    // vendor lines that follow. This line, like any other line whose Account is 0,
                    // never reaches ProposalDetails.Add; it is only logged.
                    if (drLine.ItemType == "TaxGroup" && drLine.EntityType == "CustJob")
                    {
                        estimateSalesTaxCode = GetSalesTaxCodeForKey((int)drLine.Item);

                        if (estimateSalesTaxCode != null)
                        {
                            newProposal.SalesTaxCode = estimateSalesTaxCode.ID;
                        }
                    }
                    else if (drLine.Account != 0)
                    {
                        //Handle the item, account here
                        if (drLine.ItemType == "TaxItem")
                        {
                            //Skip this sales tax row if there was a tax group row
                            if (TransactionHasTaxGroupLineItem(drDoc.Key))
                            {
                                // The next key must be taken before continuing, or the loop would
                                // revisit the same line forever; lines skipped here are not
                                // logged.
                                lineKey = drLine.NextTransaction;
                                continue;
                            }

                            //Otherwise, get the sales tax authority code from the quickbooks data
                            SalesTaxAuthority salesTaxAuthority = GetSalesTaxAuthorityForKey((int)drLine.Item);

                            if (salesTaxAuthority != null)
                            {
                                // The authority's tax code becomes the proposal's code, and the
                                // row is flagged as a sales tax row for that authority.
                                newProposal.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);

                                newDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                                newDetail.RowType = JrnlRowType.SalesTax;
                            }
                        }
                        else if (drLine.EntityType == "Vendor")
                        {
                            if (estimateSalesTaxCode != null)
                            {
                                // Vendor lines after a tax group take the group's authorities in
                                // order, one per line: the first such line gets index 0, the next
                                // index 1.
                                newDetail.TaxAuthorityCode = estimateSalesTaxCode.SalesTaxAuthorities[j++];
                                newDetail.RowType = JrnlRowType.SalesTax;
                            }
                            else
                            {
                                QuickBooksConversionLogFile.Instance.InfoFormat(QuickBooksConversionLogFile.LogCategory,
                                    ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.MapSalesTaxRow.LookupTaxAuthDesc.LogInfoText"),
                                        lineKey, drLine.Memo);
                                // With no remembered tax group, the authority is found by
                                // description. Memos longer than 30 characters are cut to 30 for
                                // the dictionary lookup, and shorter memos are used as they are.
                                string subsettedDescription = "";
                                if (drLine.Memo.Length > 30)
                                {
                                    subsettedDescription = StringUtilities.Head(drLine.Memo.Trim(), 30).Trim();
                                }
                                else
                                {
                                    subsettedDescription = drLine.Memo;
                                }

                                // A description with no matching authority leaves the tax code and
                                // row type as they were, and the detail is still added as an
                                // ordinary row.
                                try
                                {
                                    //Find the necessary sales tax authority and assign the proper fields (Reset salestaxauthority if it was previously identified)
                                    SalesTaxAuthority salesTaxAuthority = ZenvatoEntityAdapter.SalesTaxAuthorityDescriptionDictionary[subsettedDescription];
                                    newProposal.SalesTaxCode = salesTaxAuthority.GetSalesTaxCodeID(true);

                                    newDetail.TaxAuthorityCode = salesTaxAuthority.ID;
                                    newDetail.RowType = JrnlRowType.SalesTax;
                                }
                                catch (KeyNotFoundException)
                                {
                                    //If not found, leave the tax code unchanged
                                }
                            }
                        }
                        else
                        {
                            // Determine inventory record number of account
                            InventoryItem inventoryItem = GetInventoryItemForKey((int)drLine.Item);
                            // A line whose item does not resolve keeps the default item record
                            // number but still gets its quantity, price and tax type.
                            if (inventoryItem != null)
                            {
                                newDetail.ItemRecordNumber = inventoryItem.RecordNumber;
                            }

                            // Quantity 
                            newDetail.StockingQuantity = newDetail.Quantity = Math.Abs(drLine.ItemCount);

                            // Unit cost 
                            string rate = drLine.UnitPrice;
                            // An empty price leaves the default unit price. Otherwise percent
                            // signs are removed and the rest is parsed by Convert.ToDecimal under
                            // the current culture, so "10%" becomes 10, and text that is not a
                            // number throws FormatException.
                            if (rate != String.Empty)
                            {
                                // Remove any percent signs in the quickbooks flat text file
                                rate = rate.Replace("%", string.Empty);

                                // Unit price
                                newDetail.StockingUnitPrice = newDetail.UnitPrice = Convert.ToDecimal(rate);
                            }

                            // Tax information
                            DataRow[] drSalesTaxMasterRows = associatedData[2].Select("Key = " 
                                    + drLine.SalesTaxKey.ToString());
                            // The line's sales tax key selects a row from the third lookup table.
                            // Taxable "T" marks the line taxable and any other value marks it
                            // non-taxable; with no matching row the default tax type stays.
                            if (drSalesTaxMasterRows.Length != 0)
                            {
                                if (((SalesTaxDataSet.SalesTaxRow)drSalesTaxMasterRows[0]).Taxable == "T")
                                {
                                    newDetail.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.Taxable;
                                }
                                else
                                {
                                    newDetail.SalesTaxType = (uint)Sage.Zenvato.DataTypes.SalesTaxType.NonTaxable;
                                }
                            }
                        }

                        // Description
                        newDetail.RowDescription =
                            StringUtilities.Head(drLine.Memo.Trim(), 160).Trim();

                        // Amount
                        newDetail.Amount = drLine.Amount;

                        // Every line that reaches this branch is added, whether it became an item
                        // row or a sales tax row.
                        newProposal.ProposalDetails.Add(newDetail);
                    }

                    // Every line that gets this far is logged, including those not added to
                    // ProposalDetails, with both the source amount and the detail amount.
                    QuickBooksConversionLogFile.Instance.InfoFormat(QuickBooksConversionLogFile.LogCategory,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.DetailRow.LogInfoText"),
                        drLine.Key, newDetail.RowNumber, newDetail.ItemRecordNumber, newDetail.GLAcntNumber, drLine.Amount, newDetail.Amount);
                    // Advancing here keeps the walk moving for every line except the skipped tax
                    // items, which advance on their own.
                    lineKey = drLine.NextTransaction;
                }
                else
                {
                    // Unexpected detail row encountered.
                    QuickBooksConversionLogFile.Instance.ErrorFormat(QuickBooksConversionLogFile.LogCategory,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.DetailRowNotMapped.LogErrorText"), lineKey);
                    // A key with no matching line row stops the walk; lines mapped so far stay on
                    // the proposal, which can still be kept below.
                    break;
                }
            }
            // A zero customer record number means no CustJob main line was found, so the proposal
            // is dropped and the header key is logged.
            if (newProposal.LedgerKey.RecordNumber != 0)
            {
                ZenvatoEntityAdapter.TruncateStringProperties(newProposal);

                //Validate and print an invalid message if invalid
                if (ValidateTransaction(newProposal))
                {
                    QuickBooksConversionLogFile.Instance.InfoFormat(QuickBooksConversionLogFile.LogCategory,
                        ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.HeaderRow.LogInfoText"),
                        drDoc.Key, newProposal.LedgerKey.RecordNumber, newProposal.GLAcntNumber, newProposal.MainAmount);

                    // Only proposals that have a customer and pass validation reach the list that
                    // SaveEntityList later saves.
                    m_pawProposalList.Add(newProposal);
                }
            }
            else
            {
                // Unexpected header row encountered.
                QuickBooksConversionLogFile.Instance.ErrorFormat(QuickBooksConversionLogFile.LogCategory,
                    ResourceManager.Instance.GetString("Conversion.QuickBooks.Proposal.HeaderRowNotMapped.LogErrorText"), drDoc.Key);
            }
        }
        
        #endregion //Helper Methods
    }
}
