/*
 * Builds the list-view query for vendors filtered to 1099 type 2. It has a single fixed FROM
 * clause joining vendor, employee, mailing and remit-to addresses, and a per-vendor balance
 * subquery. That subquery's cutoff date comes from RuntimeData through FromField.
 * AddStandardFilters always adds the 1099 filter and, based on a machine preference, an
 * inactive-vendor filter. The columns are mapped without levels, so every join is present in every
 * query.
 */
using System;
using Sage.Zenvato.Common;
namespace Sage.Zenvato.DataAccess.Query
{
    public class Vendor1099ListViewMap : ListViewBaseMapper
    {

        #region constants

        /// <summary>
        /// {0} is the cutoff date inserted by FromField. JRNL totals posted module 'P' headers up
        /// to that date for each vendor, using -MainAmount when JrnlKey_Journal is 4 and
        /// -TotalInvoicePaid otherwise. MADDR takes address type 0 and RADDR takes address type 1.
        /// </summary>
        private const string FROM_FIELD = @"Vendors as V LEFT OUTER JOIN Employee as E ON E.EmpRecordNumber = V.EmpRecordNumber LEFT OUTER JOIN Address as MADDR ON V.VendorRecordNumber = MADDR.VendorRecordNumber AND MADDR.AddressTypeNumber = 0
            LEFT OUTER JOIN (
                SELECT CustVendId, SUM(amount) as Balance
                FROM ( 
                    SELECT 
                        CustVendId, 
                        CASE 
                            WHEN JrnlKey_Journal = 4 THEN 
                                -MainAmount 
                            ELSE 
                                -TotalInvoicePaid 
                        END AS amount 
                    FROM JrnlHdr
                    WHERE (TrxIsPosted=1) AND (Module = 'P') AND (TransactionDate <= CAST('{0}' AS Date)) 
                ) HDR
                GROUP BY CustVendId
            ) JRNL 
            ON JRNL.CustVendId = V.VendorRecordNumber LEFT OUTER JOIN Address as RADDR ON V.VendorRecordNumber = RADDR.VendorRecordNumber AND RADDR.AddressTypeNumber = 1";

        #endregion

        public Vendor1099ListViewMap() : base()
        {
            this.ViewName = "Vendor1099";
        }

        public override string FromField
        {
            // Doubling single quotes keeps the value inside the SQL date literal. A RuntimeData of
            // null formats as an empty literal. A non-string RuntimeData makes the cast throw
            // InvalidCastException.
            get { return string.Format(FROM_FIELD, ((string)this.RuntimeData)?.Replace("'", "''")); }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            PreferenceGroup group = PreferenceGroup.ShowInactiveRecords;
            Preference preference = Preference.ShowInactiveVendors;


            // The "IsInactive = 0" filter is added only when this preference is false.
            bool showInactiveVendors = MachineUserPreferences.GetValue(group, preference, false);
            if (!showInactiveVendors)
            {
                ListViewQueryFilterSettings settings = new ListViewQueryFilterSettings();
                settings.FieldName = "IsInactive";
                settings.Condition = " = 0";
                filter.Add(settings);
            }

            // This filter is added whatever the preference, so only vendors with Typeof1099 equal
            // to 2 are listed.
            var tof1099Filter = new ListViewQueryFilterSettings();
            tof1099Filter.FieldName = "V.Typeof1099";
            tof1099Filter.Condition = " =2";
            filter.Add(tof1099Filter);
        }

        /// <summary>
        /// These calls pass no complexity level, because FROM_FIELD is fixed and every alias used
        /// here is always joined.
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // This defines a mapping for a given column in a list view grid.
            this.AddSchemaMap("V.VendorID", "VendorID");
            this.AddSchemaMap("V.Name", "VendorName");
            this.AddSchemaMap("V.Contact", "Contact");
            this.AddSchemaMap("V.PhoneNumber", "PhoneNumber");
            this.AddSchemaMap("V.VendorType", "VendorType");
            // Vendors with no posted rows up to the cutoff have no JRNL match, and their Balance
            // shows 0.
            this.AddSchemaMap("IFNULL(JRNL.Balance, 0)", "Balance");
            this.AddSchemaMap("V.PhoneNumber2", "PhoneNumber2");
            this.AddSchemaMap("V.FAXNumber", "FAXNumber");
            this.AddSchemaMap("V.Email", "Email");
            this.AddSchemaMap("V.OurAccountWithThem", "OurAccountWithThem");
            this.AddSchemaMap("V.CustomField0", "CustomField1");
            this.AddSchemaMap("V.CustomField1", "CustomField2");
            this.AddSchemaMap("V.CustomField2", "CustomField3");
            this.AddSchemaMap("V.CustomField3", "CustomField4");
            this.AddSchemaMap("V.CustomField4", "CustomField5");
            // A Typeof1099 value outside 0 to 2 matches no branch and yields NULL.
            this.AddSchemaMap("CASE V.Typeof1099 WHEN 0 THEN 'None' WHEN 1 THEN 'Interest' WHEN 2 THEN 'Independent Contractor' END", "TypeOf1099String");
            this.AddSchemaMap("V.FederalEIN", "TaxId");
            this.AddSchemaMap("V.LastInvoiceDate", "LastInvoiceDate");
            this.AddSchemaMap("V.LastInvoiceAmount", "LastInvoiceAmount");
            this.AddSchemaMap("V.LastPaymentDate", "LastPaymentDate");
            this.AddSchemaMap("V.LastPaymentAmount", "LastPaymentAmount");
            this.AddSchemaMap("V.IsInactive", "IsInactive");
            this.AddSchemaMap("E.EmployeeName", "PurchaseRepName");
            this.AddSchemaMap("MADDR.AddressLine1", "Address1");
            this.AddSchemaMap("MADDR.AddressLine2", "Address2");
            this.AddSchemaMap("MADDR.City", "City");
            this.AddSchemaMap("MADDR.State", "State");
            this.AddSchemaMap("MADDR.ZIP", "Zip");
            this.AddSchemaMap("MADDR.Country", "Country");
            
            // Starts with COD or Prepaid, and otherwise joins an optional discount prefix to a due
            // part. With 2% discount, 10 discount days, 30 due days and both flags 0, the result
            // is '2.00% 10, Net 30 Days'. The plural follows DiscountDays rather than DueDays.
            // With TermsDaysIsActual 1, no discount and DueDays 22, it gives 'Net 22nd of Next
            // Month'. With DueDays 0 and no month-end flag, it gives 'Net Due'.
            this.AddSchemaMap(@"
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
            ", "PaymentTerms");

            // The vendor GUID is mapped along with the visible columns.
            this.AddSchemaMap("V.GUID", "GUID");

            // Remit-to fields come from the address row of type 1 and are NULL when the vendor has
            // none.
            this.AddSchemaMap("RADDR.AddressLine1", "RemitToAddress1");
            this.AddSchemaMap("RADDR.AddressLine2", "RemitToAddress2");
            this.AddSchemaMap("RADDR.City", "RemitToCity");
            this.AddSchemaMap("RADDR.State", "RemitToState");
            this.AddSchemaMap("RADDR.ZIP", "RemitToZip");
            this.AddSchemaMap("RADDR.Country", "RemitToCountry");
        }
    }
}
