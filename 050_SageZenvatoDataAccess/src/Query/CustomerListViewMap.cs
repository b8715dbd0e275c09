/*
 * Builds the SQL pieces for the customer list view: a FROM clause chosen by complexity level, and
 * a schema map that pairs column expressions with aliases, each tagged with a level. The levels
 * grow with the joins they need. Level 0 uses only the customer and its primary contact, 1 adds
 * the JRNL future-transaction subquery, 2 also adds attachment bundles, and any other value adds
 * the employee and both address joins. FromField picks the text from HighestSqlComplexityLevel and
 * fills its '{0}' date slot from AsOfDate, which reads RuntimeData.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    public class CustomerListViewMap : ListViewBaseMapper
    {
        // The level whose FROM string (FROM_ATTACHMENTS) joins the attachment bundles.
        private const int COMPLEX_SQL_FROM_ATTACHMENTS = 2;
        #region Fields

        /// <summary>
        /// The inner join on IsPrimaryContact = 1 drops a customer with no primary contact row and
        /// repeats a customer once for each primary contact row.
        /// </summary>
        const string FROM_DEFAULT = @"Customers as C JOIN Contacts AS Co 
                                              ON C.CustomerRecordNumber = Co.CustomerRecord 
                                              AND Co.IsPrimaryContact = 1";

        /// <summary>
        /// Left-joins a per-customer total of posted journal headers with Module 'R' dated after
        /// the '{0}' date. For JournalEx 8, 9 or 10 it sums MainAmount, and otherwise
        /// TotalInvoicePaid. A customer with no such rows gets NULL FutureTrx.
        /// </summary>
        const string FROM_FIELD1 = @"Customers as C JOIN Contacts AS Co 
                                              ON C.CustomerRecordNumber = Co.CustomerRecord 
                                              AND Co.IsPrimaryContact = 1
            LEFT OUTER JOIN (
                SELECT 
                    CustVendId, 
                    SUM(CASE 
                        WHEN JournalEx IN (8, 9, 10) 
                            THEN MainAmount 
                        ELSE 
                            TotalInvoicePaid 
                    END) AS FutureTrx 
                FROM JrnlHdr WITH (INDEX (ByDate))
                WHERE (TrxIsPosted=1) AND (Module = 'R') AND (TransactionDate > '{0}') 
                GROUP BY CustVendId
            ) JRNL 
            ON JRNL.CustVendId = C.CustomerRecordNumber";

        /// <summary>
        /// Extends FROM_ATTACHMENTS with the employee joined on EmpRecordNumber (E) and the address
        /// rows with AddressTypeNumber 0 (BADDR) and 1 (SADDR), the aliases every level-3 column
        /// reads.
        /// </summary>
        const string FROM_FIELD2 = @"Customers as C JOIN Contacts AS Co 
                                              ON C.CustomerRecordNumber = Co.CustomerRecord 
                                              AND Co.IsPrimaryContact = 1
            LEFT OUTER JOIN (
                SELECT 
                    CustVendId, 
                    SUM(CASE 
                        WHEN JournalEx IN (8, 9, 10) 
                            THEN MainAmount 
                        ELSE 
                            TotalInvoicePaid 
                    END) AS FutureTrx 
                FROM JrnlHdr WITH (INDEX (ByDate))
                WHERE (TrxIsPosted=1) AND (Module = 'R') AND (TransactionDate > '{0}') 
                GROUP BY CustVendId
            ) JRNL 
            ON JRNL.CustVendId = C.CustomerRecordNumber
                LEFT JOIN AttachmentBundle
                ON C.Guid = AttachmentBundle.Guid
            
                LEFT OUTER JOIN Employee as E 
                ON E.EmpRecordNumber = C.EmpRecordNumber 
                LEFT OUTER JOIN Address as BADDR 
                ON BADDR.CustomerRecordNumber = C.CustomerRecordNumber 
                    AND BADDR.AddressTypeNumber = 0 
                LEFT OUTER JOIN Address as SADDR 
                on SADDR.CustomerRecordNumber = C.CustomerRecordNumber 
                    AND SADDR.AddressTypeNumber = 1
            ";

        /// <summary>
        /// FROM_FIELD1 plus the AttachmentBundle left join on Guid, which is what the Attachments
        /// column's CASE tests.
        /// </summary>
        const string FROM_ATTACHMENTS = @"Customers as C JOIN Contacts AS Co 
                                              ON C.CustomerRecordNumber = Co.CustomerRecord 
                                              AND Co.IsPrimaryContact = 1
            LEFT OUTER JOIN (
                SELECT 
                    CustVendId, 
                    SUM(CASE 
                        WHEN JournalEx IN (8, 9, 10) 
                            THEN MainAmount 
                        ELSE 
                            TotalInvoicePaid 
                    END) AS FutureTrx 
                FROM JrnlHdr WITH (INDEX (ByDate))
                WHERE (TrxIsPosted=1) AND (Module = 'R') AND (TransactionDate > '{0}') 
                GROUP BY CustVendId
            ) JRNL 
            ON JRNL.CustVendId = C.CustomerRecordNumber
                LEFT JOIN AttachmentBundle
                ON C.Guid = AttachmentBundle.Guid
            ";
        #endregion Fields

        #region Construction

        public CustomerListViewMap()
        {
            ViewName = "Customer";
        }

        #endregion Construction

        #region ListViewBaseMapper Overrides

        public override string FromField
        {
            get
            {
                string fromField = string.Empty;

                // FROM_DEFAULT has no placeholder or braces, so string.Format returns it unchanged
                // and no date is needed.
                if (HighestSqlComplexityLevel == 0)
                {
                    fromField = string.Format(FROM_DEFAULT);
                }
                else if (1 == HighestSqlComplexityLevel)
                {
                    fromField = string.Format(FROM_FIELD1, AsOfDate);
                }
                else if (2 == HighestSqlComplexityLevel)
                {
                    fromField = string.Format(FROM_ATTACHMENTS, AsOfDate);
                }
                else
                {
                    // Any level other than 0, 1 or 2, such as the 3 used by the address and sales
                    // rep columns, gets the full FROM_FIELD2.
                    fromField = string.Format(FROM_FIELD2, AsOfDate);
                }
                return fromField;
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            bool showActivesOnly = false;

            // Runtime data that implements IActiveRecordsSelection overrides the stored
            // preference; only otherwise is the Customers preference read, with false passed as
            // its default.
            if (RuntimeData is IActiveRecordsSelection)
            {
                showActivesOnly = ((IActiveRecordsSelection)RuntimeData).ShowActiveRecordsOnly;
            }
            else
            {
                showActivesOnly = MachineUserPreferences.GetValue(PreferenceGroup.Customers, Preference.ShowOnlyActiveCustomers, false);
            }

            // When active-only is off, no filter is added and inactive customers are listed as
            // well.
            if (showActivesOnly)
            {
                ListViewQueryFilterSettings newFilter = new ListViewQueryFilterSettings();
                newFilter.FieldName = "CustomerIsInactive";
                newFilter.Condition = " = 0";
                filter.Add(newFilter);
            }
        }

        #endregion ListViewBaseMapper Overrides

        #region ListViewBaseMapper Overrides

        /// <summary>
        ///  This method is used to initialize the mapper and specify all aliases
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // The third argument is the level whose FROM text first supplies the aliases the
            // expression uses. GUID and CustomerID take UNUSED_FLAG instead of a level.
            AddSchemaMap("C.GUID", "GUID", UNUSED_FLAG);
            AddSchemaMap("C.CustomerID", CustomerListViewColumns.CustomerID, UNUSED_FLAG);
            AddSchemaMap("C.Customer_Bill_Name", "Customer_Bill_Name", 0);
            AddSchemaMap(@"CONCAT(Co.FirstName,
                        CONCAT(' ',Co.LastName))", "Contact", 0);
            AddSchemaMap("C.Phone_Number", "Phone_Number", 0);
            AddSchemaMap("C.Customer_Type", CustomerListViewColumns.CustomerType, 0);
            AddSchemaMap("C.PhoneNumber2", "Phone_Number2", 0);
            AddSchemaMap("C.FAX_Number", "FAX_Number", 0);
            AddSchemaMap("C.eMail_Address", "eMail_Address", 0);
            AddSchemaMap("C.AccountNumber", "AccountNumber", 0);
            AddSchemaMap("C.IsProspect", "IsProspect", 0);
            AddSchemaMap("C.CustomField1", "CustomField1", 0);
            AddSchemaMap("C.CustomField2", "CustomField2", 0);
            AddSchemaMap("C.CustomField3", "CustomField3", 0);
            AddSchemaMap("C.CustomField4", "CustomField4", 0);
            AddSchemaMap("C.CustomField5", "CustomField5", 0);
            AddSchemaMap("C.LastInvoiceDate", "LastInvoiceDate", 0);
            AddSchemaMap("C.Last_Invoice_Amt", "Last_Invoice_Amt", 0);
            AddSchemaMap("C.Last_Pmnt_Date", "Last_Pmnt_Date", 0);
            AddSchemaMap("C.Last_Pmnt_Amnt", "Last_Pmnt_Amnt", 0);
            AddSchemaMap("C.LastStatementDate", "LastStatementDate", 0);
            AddSchemaMap("C.CustomerIsInactive", "CustomerIsInactive", 0);
            // The CASE returns 0 when NumOfPaidInvoices is 0, so the division never runs on a zero
            // divisor; otherwise CEILING rounds the quotient up.
            AddSchemaMap(@"CASE
                          WHEN C.NumOfPaidInvoices = 0 THEN 0
                          ELSE CEILING(C.DaysToPayInvoices / C.NumOfPaidInvoices)
                         END           
                        ", "AverageDaysToPay", 0);
            // Level 1 because it reads JRNL.FutureTrx. Example: Balance 500 and FutureTrx 200 give
            // 300. A customer with no JRNL row has NULL FutureTrx, which IFNULL makes 0, giving
            // 500.
            AddSchemaMap(@"IFNULL(C.Balance,0) 
                      - IFNULL(JRNL.FutureTrx, 0)", CustomerListViewColumns.Balance, 1);
            // Level 3, since E, BADDR and SADDR are joined only by FROM_FIELD2.
            AddSchemaMap("E.EmployeeName", "SalesRepName", 3);
            AddSchemaMap("BADDR.AddressLine1", "Address1", 3);
            AddSchemaMap("BADDR.AddressLine2", "Address2", 3);
            AddSchemaMap("BADDR.City", "City", 3);
            AddSchemaMap("BADDR.State", "State", 3);
            AddSchemaMap("BADDR.ZIP", "Zip", 3);
            AddSchemaMap("BADDR.Country", "Country", 3);
            AddSchemaMap("SADDR.AddressLine1", "ShipToAddress1", 3);
            AddSchemaMap("SADDR.AddressLine2", "ShipToAddress2", 3);
            AddSchemaMap("SADDR.City", "ShipToCity", 3);
            AddSchemaMap("SADDR.State", "ShipToState", 3);
            AddSchemaMap("SADDR.ZIP", "ShipToZip", 3);
            AddSchemaMap("SADDR.Country", "ShipToCountry", 3);
            // The bit is 1 when the left join found a matching AttachmentBundle row, and 0 when it
            // found none and its Guid is NULL.
            AddSchemaMap("CAST(CASE WHEN C.Guid = AttachmentBundle.Guid THEN 1 ELSE 0 END AS Bit)", "Attachments", COMPLEX_SQL_FROM_ATTACHMENTS);
        }

        #endregion ListViewBaseMapper Overrides

        #region Properties

        /// <summary>
        /// With CustomerRuntimeData the date is formatted yyyy-MM-dd in the invariant culture, so
        /// the SQL literal doesn't vary with the machine's locale. Any other non-null RuntimeData
        /// goes in through its ToString(), and null RuntimeData gives an empty string.
        /// </summary>
        string AsOfDate
        {
            get
            {
                string asOfDate = string.Empty;
                CustomerRuntimeData customerRuntimeData = RuntimeData as CustomerRuntimeData;
                if (customerRuntimeData != null)
                {
                    asOfDate = customerRuntimeData.AsOfDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (RuntimeData != null)
                {
                    asOfDate = RuntimeData.ToString();
                }
                return asOfDate;
            }
        }

        #endregion Properties
    }
}
