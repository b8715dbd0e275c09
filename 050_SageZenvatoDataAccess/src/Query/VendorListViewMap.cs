/*
 * Builds the SQL FROM clause and column map for the vendor list. FromField picks a template by
 * HighestSqlComplexityLevel and, above Core, formats the runtime as-of date into a subquery that
 * sums journal headers dated after it. Balance then subtracts that later activity. BuildSchemaMap
 * ties each column expression to the level whose template holds its aliases: JRNL at Highest, E,
 * MADDR and RADDR at High, CH at Medium. AddStandardFilters adds an IsInactive filter only when
 * the user preference asks to hide inactive vendors.
 */
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class VendorListViewMap : ListViewBaseMapper 
    {
        /// <summary>
        /// Vendors alone, with no {0} slot, for columns that read only V.
        /// </summary>
        private const string FROM_DEFAULT = "Vendors as V";
        /// <summary>
        /// Adds JRNL: per CustVendId, the sum of -MainAmount for JrnlKey_Journal 4 and
        /// -TotalInvoicePaid for other journals. It covers headers with TrxIsPosted 1, Module 'P'
        /// and TransactionDate after the {0} date, read with an index hint on ByDate. The left
        /// outer join keeps vendors with no such headers, whose FutureTrx is NULL. {0} sits inside
        /// single quotes, so the formatted date must be a bare literal.
        /// </summary>
        private const string FROM_FIELD1 = @"Vendors as V
                LEFT OUTER JOIN (
                    SELECT 
                        CustVendId, 
                        SUM(CASE 
                            WHEN JrnlKey_Journal = 4 THEN 
                                -MainAmount 
                            ELSE 
                                -TotalInvoicePaid 
                        END) AS FutureTrx 
                    FROM JrnlHdr WITH (INDEX (ByDate))
                    WHERE (TrxIsPosted=1) AND (Module = 'P') AND (TransactionDate > '{0}') 
                    GROUP BY CustVendId
                ) JRNL 
                ON JRNL.CustVendId = V.VendorRecordNumber
            ";

        /// <summary>
        /// FROM_FIELD1 plus the Employee join on EmpRecordNumber and two address joins: MADDR for
        /// AddressTypeNumber 0 and RADDR for 1.
        /// </summary>
        private const string FROM_FIELD2 = @"Vendors as V
                LEFT OUTER JOIN (
                    SELECT 
                        CustVendId, 
                        SUM(CASE 
                            WHEN JrnlKey_Journal = 4 THEN 
                                -MainAmount 
                            ELSE 
                                -TotalInvoicePaid 
                        END) AS FutureTrx 
                    FROM JrnlHdr WITH (INDEX (ByDate))
                    WHERE (TrxIsPosted=1) AND (Module = 'P') AND (TransactionDate > '{0}') 
                    GROUP BY CustVendId
                ) JRNL 
                ON JRNL.CustVendId = V.VendorRecordNumber
            
                LEFT OUTER JOIN Employee as E 
                ON E.EmpRecordNumber = V.EmpRecordNumber 
                LEFT OUTER JOIN Address as MADDR 
                ON V.VendorRecordNumber = MADDR.VendorRecordNumber AND MADDR.AddressTypeNumber = 0
                LEFT OUTER JOIN Address as RADDR 
                ON V.VendorRecordNumber = RADDR.VendorRecordNumber AND RADDR.AddressTypeNumber = 1
            ";

        /// <summary>
        /// FROM_FIELD2 plus the Chart join on the vendor's GLAcntNumber that CH.AccountID needs.
        /// </summary>
        private const string FROM_FIELD3 = @"Vendors as V
                LEFT OUTER JOIN (
                    SELECT 
                        CustVendId, 
                        SUM(CASE 
                            WHEN JrnlKey_Journal = 4 THEN 
                                -MainAmount 
                            ELSE 
                                -TotalInvoicePaid 
                        END) AS FutureTrx 
                    FROM JrnlHdr WITH (INDEX (ByDate))
                    WHERE (TrxIsPosted=1) AND (Module = 'P') AND (TransactionDate > '{0}') 
                    GROUP BY CustVendId
                ) JRNL 
                ON JRNL.CustVendId = V.VendorRecordNumber
            
                LEFT OUTER JOIN Employee as E 
                ON E.EmpRecordNumber = V.EmpRecordNumber 
                LEFT OUTER JOIN Address as MADDR 
                ON V.VendorRecordNumber = MADDR.VendorRecordNumber AND MADDR.AddressTypeNumber = 0
                LEFT OUTER JOIN Address as RADDR 
                ON V.VendorRecordNumber = RADDR.VendorRecordNumber AND RADDR.AddressTypeNumber = 1
            
                LEFT OUTER JOIN Chart as CH 
                ON CH.GLAcntNumber = V.GLAcntNumber 
            ";

        public VendorListViewMap() : base()
        {
            this.ViewName = "Vendor";
        }

        /// <summary>
        /// Each non-Core branch re-casts RuntimeData to VendorRuntimeDataContainer and formats
        /// AsOfDate through Convert2SQLDate into {0}. A RuntimeData of another type throws
        /// InvalidCastException; at Core the date is never read.
        /// </summary>
        public override string FromField
        {
            get  
            {
                string filter = string.Empty;
                switch (this.HighestSqlComplexityLevel)
                {
                    case ListViewFieldComplexityLevel.Core:
                        filter = FROM_DEFAULT;
                        break;
                    case ListViewFieldComplexityLevel.Highest:
                        filter = string.Format(FROM_FIELD1, VendorListViewMap.Convert2SQLDate(((VendorRuntimeDataContainer)this.RuntimeData).AsOfDate));
                        break;
                    case ListViewFieldComplexityLevel.High:
                        filter = string.Format(FROM_FIELD2, VendorListViewMap.Convert2SQLDate(((VendorRuntimeDataContainer)this.RuntimeData).AsOfDate));
                        break;
                    case ListViewFieldComplexityLevel.Medium:
                        filter = string.Format(FROM_FIELD3, VendorListViewMap.Convert2SQLDate(((VendorRuntimeDataContainer)this.RuntimeData).AsOfDate));
                        break;
                    // Low and any unlisted value reuse FROM_FIELD3, the widest template; no column
                    // in BuildSchemaMap is registered at Low.
                    case ListViewFieldComplexityLevel.Low:
                    default:
                        filter = string.Format(FROM_FIELD3, VendorListViewMap.Convert2SQLDate(((VendorRuntimeDataContainer)this.RuntimeData).AsOfDate));
                        break;
                }
                return filter;
            }
        }

        //This enables us to control the special case filter settings for the ListView in the ListView.QueryBuilder;
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Reads the Display preference HideInactiveVendor, with false as the default when it
            // is unset.
            PreferenceGroup pg = PreferenceGroup.Display;
            Preference pref = Preference.HideInactiveVendor;
            bool HideInactive = MachineUserPreferences.GetValue(pg, pref, false);

            // Only when the preference is set does this method add IsInactive = 0; otherwise it
            // adds nothing. IsInactive is the name BuildSchemaMap gives V.IsInactive.
            if(HideInactive)
            {
                ListViewQueryFilterSettings f1 = new ListViewQueryFilterSettings();
                f1.FieldName = "IsInactive";
                f1.Condition = " = 0";
                filter.Add(f1);
            }
        }

        protected override void BuildSchemaMap()
        {
            // GUID and VendorID read only V and use the level cast from -1 rather than a named
            // member.
            AddSchemaMap("V.GUID", "GUID", (ListViewFieldComplexityLevel)(-1));
        
            AddSchemaMap("V.VendorID", VendorListViewColumns.VendorID, (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("V.Name", VendorListViewColumns.VendorName, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.Contact", VendorListViewColumns.Contact, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.PhoneNumber", VendorListViewColumns.PhoneNumber, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.VendorType", VendorListViewColumns.VendorType, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.PhoneNumber2", "PhoneNumber2", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.FAXNumber", "FAXNumber", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.Email", "Email", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.OurAccountWithThem", VendorListViewColumns.AccountNo, ListViewFieldComplexityLevel.Core);
            // Source fields CustomField0 to CustomField4 appear as columns CustomField1 to
            // CustomField5, shifted up by one.
            AddSchemaMap("V.CustomField0", "CustomField1", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.CustomField1", "CustomField2", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.CustomField2", "CustomField3", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.CustomField3", "CustomField4", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.CustomField4", "CustomField5", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.FederalEIN", VendorListViewColumns.TaxId, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.LastInvoiceDate", "LastInvoiceDate", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.LastInvoiceAmount", "LastInvoiceAmount", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.LastPaymentDate", "LastPaymentDate", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.LastPaymentAmount", "LastPaymentAmount", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.IsInactive", "IsInactive", ListViewFieldComplexityLevel.Core);
            // Reads CH, which is first joined in FROM_FIELD3 at Medium.
            AddSchemaMap("CH.AccountID", VendorListViewColumns.AccountID, ListViewFieldComplexityLevel.Medium);
            AddSchemaMap("V.WebAddress", VendorListViewColumns.WebAddress, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.ShipViaCode", VendorListViewColumns.ShipViaCode, ListViewFieldComplexityLevel.Core);
            // Gives 'C.O.D' if TermsCOD, else 'Prepaid' if TermsPrepay, else an optional discount
            // part then a due part. The discount part needs a nonzero DiscountPercent and one of:
            // actual days, month end, or DueDays above nonzero DiscountDays. Example: 2, 10 and 30
            // with both flags 0 give '2.00% 10, Net 30 Days'. With TermsDaysIsActual 1,
            // DiscountPercent 0 and DueDays 22 it gives 'Net 22nd of Next Month'. DueDays 0 gives
            // 'Net Due', and TermsDueMonthEnd 1 ends in 'Due at end of Month'.
            AddSchemaMap(@"
            CASE
                WHEN TermsCOD = 1 THEN 'C.O.D'
                WHEN TermsPrepay = 1 THEN 'Prepaid'
                ELSE
                    IF (
                        DiscountPercent <> 0
                            AND
                            (
                                TermsDaysIsActual = 1
                                OR
                                TermsDueMonthEnd = 1
                                OR
                                (
                                    DiscountDays <> 0
                                    AND
                                    DueDays > DiscountDays
                                )
                                
                            ),
                        CAST(CAST(DiscountPercent AS DECIMAL(23, 2)) AS VARCHAR) +
                            '% ' + CAST(DiscountDays AS VARCHAR) +
                            IF(TermsDaysIsActual=1, ' Day' +IF(DiscountDays<>1, 's', ''), '')
                            + ', ',
                        ''
                    ) +
                    IF (
                        TermsDueMonthEnd =1,
                        'Due at end of Month',
                        'Net ' +
                        IF(
                            DueDays > 0,
                            CAST(DueDays AS VARCHAR(10)) + 
                                IF(
                                    TermsDaysIsActual=1, 
                                    CASE DueDays 
                                        WHEN 1 THEN 'st'
                                        WHEN 21 THEN 'st'
                                        WHEN 2 THEN 'nd'
                                        WHEN 22 THEN 'nd'
                                        WHEN 3 THEN 'rd'
                                        WHEN 23 THEN 'rd'
                                        ELSE 'th'
                                    END +
                                    IF (DiscountPercent=0, ' of', '') +
                                    ' Next Month',
                                    ' Day' + IF(DiscountDays<>1, 's', '')
                                ),
                            'Due'
                        )
                    )
            END
            ", VendorListViewColumns.CreditTerms, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("V.VendorSince", VendorListViewColumns.VendorSince, ListViewFieldComplexityLevel.Core);

            // Balance subtracts JRNL.FutureTrx from V.Balance, reading each NULL as 0, so it needs
            // the Highest join. Example: Balance 500 and FutureTrx -120 give 620; a vendor with no
            // later headers keeps 500.
            AddSchemaMap(@"IFNULL(V.Balance, 0) 
                         -IFNULL(JRNL.FutureTrx,0)", VendorListViewColumns.Balance, ListViewFieldComplexityLevel.Highest);
            // Codes 0, 1 and 2 get names; with no ELSE branch, any other code yields NULL.
            AddSchemaMap(@"CASE V.Typeof1099 WHEN 0 THEN 'None' WHEN 1 THEN 'Interest' WHEN 2 THEN 'Independent Contractor' END", VendorListViewColumns.TypeOf1099, ListViewFieldComplexityLevel.Highest);

            
            // These read E, MADDR and RADDR, first joined in FROM_FIELD2 at High; vendors without
            // a matching row show nulls through the left outer joins.
            AddSchemaMap("E.EmployeeName", VendorListViewColumns.PurchaseRepName, ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.AddressLine1", "Address1", ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.AddressLine2", "Address2", ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.City", "City", ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.State", "State", ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.ZIP", "Zip", ListViewFieldComplexityLevel.High);
            AddSchemaMap("MADDR.Country", "Country", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.AddressLine1", "RemitToAddress1", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.AddressLine2", "RemitToAddress2", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.City", "RemitToCity", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.State", "RemitToState", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.ZIP", "RemitToZip", ListViewFieldComplexityLevel.High);
            AddSchemaMap("RADDR.Country", "RemitToCountry", ListViewFieldComplexityLevel.High);
        }
    }
}
