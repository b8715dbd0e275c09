/*
 * Builds the SQL pieces for a list of item lines on customer invoices and receipts. BuildSchemaMap
 * registers each output column with a complexity level. FromField assembles the FROM clause and
 * appends more joins as HighestSqlComplexityLevel rises. AddStandardFilters adds fixed row
 * filters, then moves those on tables joined in FROM_BASE out of the filter container and into the
 * matching ON clauses by rewriting FROM_BASE. FromField therefore returns the moved conditions
 * only if it is read after AddStandardFilters has run on the same instance.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    using Sage.Zenvato.Common;
    using System;

    public class ListViewItemCustomersMap : ListViewBaseMapper
    {
        /// <summary>
        /// This is an instance field rather than a const because MoveWhereFiltersToJoinConditions
        /// inserts conditions into it, so each instance holds its own rewritten copy. HDR is not
        /// preceded by JOIN, so the join pattern never matches it and HDR filters stay in the
        /// container. The inner JOIN to LineItem drops journal rows whose ROWF.ItemRecordNumber has
        /// no LineItem match.
        /// </summary>
        private string FROM_BASE = "\r\n                JrnlHdr HDR WITH (INDEX(ByJrnlDatePostOrder))\r\n                LEFT JOIN Customers CUST\r\n                ON CUST.CustomerRecordNumber = HDR.CustVendId\r\n\r\n                LEFT JOIN JrnlRow ROWF\r\n\t\t\t\tON ROWF.PostOrder = HDR.PostOrder\r\n                        \r\n                JOIN LineItem ITM\r\n                ON ITM.ItemRecordNumber = ROWF.ItemRecordNumber                                                \r\n            ";
        /// <summary>
        /// Defines the BILLTO and EMP aliases that the level 1 columns read. The bill-to join takes
        /// only address rows with AddressTypeNumber 0, so each customer matches at most the rows of
        /// that type.
        /// </summary>
        private const string FROM_JOIN = "                \r\n                LEFT JOIN ADDRESS BILLTO\r\n                On HDR.CustVendId = BILLTO.CustomerRecordNumber AND BILLTO.AddressTypeNumber = 0\r\n                \r\n                LEFT JOIN Employee EMP\r\n                ON EMP.EmpRecordNumber = HDR.EmpRecordNumber\r\n            ";
        /// <summary>
        /// For each item, the inner query keeps the InventoryCosts row (RecordType 10, nonzero
        /// Quantity) that has the latest TransDate and, on that date, the highest PostOrderNumber.
        /// The window maxima are compared back against each row to pick it. The last cost is
        /// TransAmount/Quantity, for example 50/4 = 12.5. It is joined only for ItemClass 1, 9 and
        /// 10.
        /// </summary>
        protected const string FROM_LASTUNITCOST = "             \r\n                LEFT JOIN\r\n\t            (\r\n                    SELECT ICOST.ItemRecNumber, IF(ISNULL(ICOST.Quantity,0)=0, NULL, ICOST.TransAmount/ICOST.Quantity) AS InvCostLastCost\r\n                    FROM \r\n                    (\r\n\t                    SELECT ItemRecNumber, TransDate, PostOrderNumber, Quantity, TransAmount         \r\n                              ,MAX(TransDate) OVER (PARTITION BY ItemRecNumber ORDER BY TransDate DESC, PostOrderNumber DESC) AS MaxDate\r\n                              ,MAX(PostOrderNumber) OVER (PARTITION BY ItemRecNumber ORDER BY TransDate DESC, PostOrderNumber DESC) AS MaxPO\r\n\t                    FROM InventoryCosts WHERE RecordType = 10 AND Quantity <> 0\r\n                    ) ICOST\r\n                    WHERE TransDate = MaxDate AND PostOrderNumber = MaxPO\r\n\t            ) LUCST\r\n\t            ON LUCST.ItemRecNumber = ITM.ItemRecordNumber AND\r\n                    ITM.ItemClass IN ( 1, 9, 10)\r\n                \r\n            ";
        /// <summary>
        /// Each header matches its bundle by JournalGUID. The Attachments column tests whether that
        /// join found a row.
        /// </summary>
        private const string FROM_ATTACHMENTS = "\r\n                LEFT JOIN AttachmentBundle\r\n                ON HDR.JournalGUID = AttachmentBundle.Guid\r\n            ";

        public ListViewItemCustomersMap()
        {
            this.ViewName = "ItemCustomers";
        }

        /// <summary>
        /// Each condition is appended directly to its field name. " IN (1,3)" keeps its leading
        /// space, and "&lt;&gt;0" produces "ROWF.Quantity&lt;&gt;0". Journals 1 and 3 are the two
        /// codes that transactionTypeExpression labels Receipt and Invoice.
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Journal", " IN (1,3)"));
            filter.Add(new ListViewQueryFilterSettings("ROWF.Quantity", "<>0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", "=0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", "=0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=0"));
            filter.Add(new ListViewQueryFilterSettings("ROWF.RowType", "=0"));
            // Moves the two ROWF filters into the JrnlRow join's ON clause and removes them from
            // the container. The four HDR filters stay behind for the WHERE clause.
            this.MoveWhereFiltersToJoinConditions(filter);
        }

        protected override void BuildSchemaMap()
        {
            // RuntimeData must hold a boxed DateTime, or the cast throws. The formatted date is
            // embedded as a quoted literal in the Status expression.
            string Value = Convert2SQLDate((DateTime) base.RuntimeData);
            // The branches are tested in order. Take MainAmount 100 and AmountPaid 40, not voided.
            // A DateDue before the runtime date gives 'Past Due'; otherwise the result is
            // 'Partially Paid'. With AmountPaid 0 and a date not yet due, the result is 'Unpaid'.
            // ABS lets negative amounts compare the same way.
            string MapString = "CASE WHEN HDR.TrxVoidedBy > 0 THEN 'Void'\r\n                       WHEN ABS(HDR.MainAmount) <= ABS(HDR.AmountPaid) THEN 'Paid in full' \r\n                       WHEN HDR.DateDue < '" + Value + "' THEN 'Past Due' \r\n                       WHEN HDR.AmountPaid = 0 THEN 'Unpaid' ELSE 'Partially Paid' END";
            // Classes 0, 4 and 5 (non-stock, service, labor in the ItemClass labels below) take
            // LaborCost. Classes 1, 9 and 10 take the last inventory cost and fall back to
            // LaborCost when none was found. All other classes yield NULL.
            string lastUnitCostExpression = "\r\n                    CASE \r\n                        WHEN ITM.ItemClass IN (0,4,5) THEN ITM.LaborCost\r\n                        WHEN ITM.ItemClass IN (1,9,10) THEN ISNULL(InvCostLastCost,ITM.LaborCost)\r\n                        ELSE NULL\r\n                    END\r\n                ";
            string transactionTypeExpression = "\r\n                    CASE HDR.JrnlKey_Journal\r\n                        WHEN 3 THEN 'Invoice'\r\n                        WHEN 1 THEN 'Receipt'\r\n                        ELSE NULL\r\n                    END\r\n                 ";
            // The third argument lines up with the levels FromField checks. The BILLTO, EMP and
            // Attachments columns use 1, the level at which FROM_JOIN and FROM_ATTACHMENTS are
            // appended. LastUnitCost uses 2, the level that adds FROM_LASTUNITCOST.
            base.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", 0);
            base.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", 0);
            base.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", 0);
            base.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", 0);
            base.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", 0);
            base.AddSchemaMap("ITM.ItemID", ItemCustomersListViewColumns.ItemID, -1);
            base.AddSchemaMap("ITM.ItemDescription", ItemCustomersListViewColumns.ItemDescription, 0);
            base.AddSchemaMap("CUST.CustomerID", ItemCustomersListViewColumns.CustomerID, -1);
            base.AddSchemaMap("CUST.Customer_Bill_Name", ItemCustomersListViewColumns.CustomerName, 0);
            base.AddSchemaMap(transactionTypeExpression, ItemCustomersListViewColumns.TransactionType, 0);
            base.AddSchemaMap("HDR.TransactionDate", ItemCustomersListViewColumns.TransactionDate, 0);
            base.AddSchemaMap("ROWF.Quantity", "Quantity", 0);
            base.AddSchemaMap("ROWF.UnitCost", "UnitCost", 0);
            base.AddSchemaMap("CASE ITM.ItemClass\r\n                               WHEN 0 THEN 'Non-stock item'\r\n                               WHEN 1 THEN 'Stock item'\r\n                               WHEN 2 THEN 'Description only'\r\n                               WHEN 3 THEN 'Assembly'\r\n                               WHEN 4 THEN 'Service'\r\n                               WHEN 5 THEN 'Labor'\r\n                               WHEN 6 THEN 'Activity item'\r\n                               WHEN 7 THEN 'Charge item'\r\n                               WHEN 8 THEN 'Master Stock item'\r\n                               WHEN 9 THEN 'Substock item'\r\n                               WHEN 10 THEN 'Serialized Stock item'\r\n                               WHEN 11 THEN 'Serialized Assembly'\r\n                           END", "ItemClass", 0);
            // Level 2 is needed because this expression reads InvCostLastCost, which only
            // FROM_LASTUNITCOST supplies.
            base.AddSchemaMap(lastUnitCostExpression, "LastUnitCost", 2);
            base.AddSchemaMap("cast(ITM.ItemIsInactive as bit)", "ItemIsInactive", 0);
            base.AddSchemaMap("CASE ITM.CostMethod\r\n                               WHEN 0 THEN 'Average'\r\n                               WHEN 1 THEN 'FIFO'\r\n                               WHEN 2 THEN 'LIFO'\r\n                               WHEN 3 THEN 'Specific Unit'\r\n                           END\r\n                          ", "CostMethod", 0);
            base.AddSchemaMap("ITM.UPC_SKU", "UpcSku", 0);
            base.AddSchemaMap("ITM.PartNumber", "PartNumber", 0);
            base.AddSchemaMap("ITM.Category", "ItemType", 0);
            base.AddSchemaMap("ITM.Location", "Location", 0);
            base.AddSchemaMap("ITM.StockingUM", "StockingUM", 0);
            base.AddSchemaMap("ITM.Weight", "Weight", 0);
            base.AddSchemaMap("ITM.CustomField1", "CustomField1", 0);
            base.AddSchemaMap("ITM.CustomField2", "CustomField2", 0);
            base.AddSchemaMap("ITM.CustomField3", "CustomField3", 0);
            base.AddSchemaMap("ITM.CustomField4", "CustomField4", 0);
            base.AddSchemaMap("ITM.CustomField5", "CustomField5", 0);
            base.AddSchemaMap("HDR.Reference", "Reference", 0);
            base.AddSchemaMap(MapString, "Status", 0);
            base.AddSchemaMap("BILLTO.AddressLine1", "BillToAddr1", 1);
            base.AddSchemaMap("BILLTO.AddressLine2", "BillToAddr2", 1);
            base.AddSchemaMap("BILLTO.City", "BillToCity", 1);
            base.AddSchemaMap("BILLTO.State", "BillToState", 1);
            base.AddSchemaMap("BILLTO.Zip", "BillToZip", 1);
            base.AddSchemaMap("BILLTO.Country", "BillToCountry", 1);
            base.AddSchemaMap("HDR.ShipToName", "ShipToName", 0);
            base.AddSchemaMap("HDR.ShipToAddress1", "ShipToAddr1", 0);
            base.AddSchemaMap("HDR.ShipToAddress2", "ShipToAddr2", 0);
            base.AddSchemaMap("HDR.ShipToCity", "ShipToCity", 0);
            base.AddSchemaMap("HDR.ShipToState", "ShipToState", 0);
            base.AddSchemaMap("HDR.ShipToZIP", "ShipToZip", 0);
            base.AddSchemaMap("HDR.ShipToCountry", "ShipToCountry", 0);
            base.AddSchemaMap("HDR.IsDropShip", "IsDropShip", 0);
            base.AddSchemaMap("HDR.PurchOrder", "CustomerSONo", 0);
            base.AddSchemaMap("HDR.ShipVia", "ShipVia", 0);
            base.AddSchemaMap("HDR.ShipDate", "ShipDate", 0);
            base.AddSchemaMap("EMP.\"EmployeeID\"", "EmployeeID", 1);
            // Texts longer than 30 characters are cut with SUBSTRING and suffixed with '...'. The
            // full texts are mapped separately in the columns ending in H.
            base.AddSchemaMap("IF (LENGTH (ITM.SalesDescription) > 30, SUBSTRING (ITM.SalesDescription,0,30)  + '...', ITM.SalesDescription)", "SalesDescription", 0);
            base.AddSchemaMap("IF (LENGTH (ITM.PurchaseDescription) > 30, SUBSTRING (ITM.PurchaseDescription,0,30)  + '...', ITM.PurchaseDescription)", "PurchaseDescription", 0);
            base.AddSchemaMap("IF (LENGTH (ITM.Note) > 30, SUBSTRING (ITM.Note,0,30)  + '...', ITM.Note)", "ItemNote", 0);
            base.AddSchemaMap("ITM.SalesDescription", "SalesDescriptionH", 0);
            base.AddSchemaMap("ITM.PurchaseDescription", "PurchaseDescriptionH", 0);
            base.AddSchemaMap("ITM.Note", "ItemNoteH", 0);
            base.AddSchemaMap("HDR.PostOrder", "PostOrder", 0);
            // The value is 1 when the attachments join found a bundle for the header, otherwise 0.
            base.AddSchemaMap("(CAST(CASE WHEN HDR.JournalGuid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit))", "Attachments", 1);
        }

        public override string FromField
        {
            // The levels are cumulative: level 2 yields the base, the employee, bill-to and
            // attachment joins, and the last-cost join. AppendFormat is given no arguments, so the
            // appended text must contain no braces or it throws FormatException.
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                if (this.HighestSqlComplexityLevel >= 0)
                {
                    builder.Append(this.FROM_BASE);
                }
                if (this.HighestSqlComplexityLevel >= 1)
                {
                    builder.AppendFormat(FROM_JOIN, new object[0]);
                    builder.Append(FROM_ATTACHMENTS);
                }
                if (this.HighestSqlComplexityLevel >= 2)
                {
                    builder.AppendFormat(FROM_LASTUNITCOST, new object[0]);
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// The pattern finds each "JOIN table [alias] ON a = b" in FROM_BASE. Group 1 holds the
        /// table name and group 3 the alias. Every filter whose field starts with either name plus
        /// a dot is appended after that ON equality as " AND field+condition" and then removed from
        /// the container. For "LEFT JOIN JrnlRow ROWF ON ROWF.PostOrder = HDR.PostOrder", both ROWF
        /// filters are moved.
        /// </summary>
        private void MoveWhereFiltersToJoinConditions(ListViewQueryFilterContainer filters)
        {
            string pattern = "JOIN\\s+\"?([A-Z0-9]*)\"?([ \\s]+\"?([A-Z0-9]*)\"?)?\\s+ON\\s+[\"A-Z0-9\\.]+\\s*=\\s*[\"A-Z0-9\\.]+";
            if (this.FROM_BASE.Length > 0)
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // The next search starts at the end of the current match. Inserted text lands at
                // that point, and it contains no JOIN, so it is never matched itself.
                for (System.Text.RegularExpressions.Match match = regex.Match(this.FROM_BASE); match.Success; match = regex.Match(this.FROM_BASE, match.Index + match.Length))
                {
                    int tableAliasesCount = 1;
                    string firstTableAliasName = match.Groups[1].Value.Trim();
                    string secondTableAliasName = firstTableAliasName;
                    if (match.Groups.Count > 3 && !string.IsNullOrEmpty(match.Groups[3].Value))
                    {
                        secondTableAliasName = match.Groups[3].Value.Trim();
                        tableAliasesCount++;
                    }
                    int index = match.Index + match.Length;
                    for (int i = 1; i <= tableAliasesCount; i++)
                    {
                        string tableName = (i == 1) ? firstTableAliasName : secondTableAliasName;
                        // Walking backward keeps RemoveAt from skipping entries. Every insert for
                        // one match goes at the same index, so a lower j ends up first. RowType
                        // (j=5) is inserted, then Quantity (j=1) goes before it, giving " AND
                        // ROWF.Quantity<>0 AND ROWF.RowType=0".
                        for (int j = filters.Count - 1; j >= 0; j--)
                        {
                            ListViewQueryFilterSettings settings = filters[j];
                            if (settings.FieldName.StartsWith(tableName + "."))
                            {
                                this.FROM_BASE = this.FROM_BASE.Insert(index, string.Format(" AND {0}{1}", settings.FieldName, settings.Condition));
                                filters.RemoveAt(j);
                            }
                        }
                    }
                }
            }
        }
    }
}
