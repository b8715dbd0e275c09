/*
 * Builds the SQL FROM clause and column map for a list of journal headers whose JournalEx is 12.
 * FromField picks one of five FROM templates by HighestSqlComplexityLevel. It then writes the
 * transaction-date and posted conditions into the {0} slot of the row-aggregation subquery.
 * BuildSchemaMap registers each output column with a SQL expression and the level whose template
 * holds the aliases it reads: CALC for Highest, VEND/SN/SC for High, ACCT for Medium and REMIT for
 * Low. AddStandardFilters keeps the outer header rows on the same journal that the inner subquery
 * sums.
 */
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewVendorCreditMemoMap : ListViewBaseMapper
    {
        /// <summary>
        /// Bare header table with no joins and no {0} slot, so at Core the date and posted
        /// conditions have nowhere to go.
        /// </summary>
        private const string FROM_FIELD_0 = "JrnlHdr HDR";
        /// <summary>
        /// Joins each header to one CALC row of per-PostOrder sums over its JrnlRow lines. Tax sums
        /// RowType 5, and TaxFreight sums RowTypes 5 and 6. Credit2InvoiceTemp and NetCreditTemp
        /// sum RowType 0 lines with RowNumber &gt; 0, split by LinkToAnotherTrx being nonzero or
        /// zero, and OtherApplied sums lines with LinkToOtherTrxIndex &gt; 0. TaxFreight goes to
        /// Credit2Invoice when Credit2InvoiceTemp is nonzero, else to NetCredit. Example: temps -50
        /// and -30 with TaxFreight -5 give -55 and -30; with Credit2InvoiceTemp 0 they give 0 and
        /// -35.
        /// </summary>
        private const string FROM_FIELD_1 = @"JrnlHdr HDR
             INNER JOIN (
                	SELECT
                		PostORder, Tax, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx=12  
                                {0}      		
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                ON
                CALC.PostOrder = HDR.PostOrder
            ";
        private const string FROM_TRACKING = @"
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            ";
        /// <summary>
        /// FROM_FIELD_1 plus the StatusNote/StatusCode tracking joins and the Vendors join. Because
        /// CALC is an INNER JOIN, a header with no JrnlRow lines passing the {0} conditions drops
        /// out at every level but Core. Every template goes through string.Format, so any literal
        /// brace added must be doubled.
        /// </summary>
        private const string FROM_FIELD_2 = @"JrnlHdr HDR
             INNER JOIN (
                	SELECT
                		PostORder, Tax, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx=12  
                                {0}      		
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                ON
                CALC.PostOrder = HDR.PostOrder
            
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            ";
        /// <summary>
        /// Adds the Chart join on the header's GLAcntNumber, which ACCT.AccountID needs.
        /// </summary>
        private const string FROM_FIELD_3 = @"JrnlHdr HDR
             INNER JOIN (
                	SELECT
                		PostORder, Tax, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx=12  
                                {0}      		
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                ON
                CALC.PostOrder = HDR.PostOrder
            
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            
                LEFT JOIN Chart ACCT ON ACCT.GLAcntNumber = HDR.GLAcntNumber
            ";
        /// <summary>
        /// Widest template: adds the vendor's address row with AddressTypeNumber 0 for the REMIT
        /// columns registered at Low.
        /// </summary>
        private const string FROM_FIELD_4 = @"JrnlHdr HDR
             INNER JOIN (
                	SELECT
                		PostORder, Tax, OtherApplied, 
                		Credit2InvoiceTemp  + IF(Credit2InvoiceTemp=0, 0, TaxFreight) as Credit2Invoice,
                		NetCreditTemp  + IF(Credit2InvoiceTemp<>0, 0, TaxFreight) as NetCredit                		
                	FROM
                	(
                        SELECT
                            PostOrder, 
                            SUM(CASE WHEN RowType = 5 THEN Amount ELSE 0 END) as Tax, 
                            SUM(CASE WHEN RowType in(5,6) THEN Amount ELSE 0 END) as TaxFreight,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx <> 0 THEN Amount ELSE 0 END) as Credit2InvoiceTemp,
                            SUM(CASE WHEN RowType = 0 AND RowNumber>0 AND LinkToAnotherTrx = 0  THEN Amount ELSE 0 END) as NetCreditTemp,
                            SUM(CASE WHEN LinkToOtherTrxIndex>0 THEN Amount ELSE 0 END) as OtherApplied
                        FROM (
        	                SELECT 
        		                JROW.PostOrder, JROW.RowType, JROW.Amount, 
                                JROW.RowNumber, JROW.LinkToAnotherTrx,
                                JROW.LinkToOtherTrxIndex
        	                FROM
        		                JrnlHdr Base
        		                INNER JOIN JrnlRow JROW
        		                ON Base.PostOrder = JROW.PostOrder
			                WHERE
				                Base.JournalEx=12  
                                {0}      		
                        ) RowBase
                        GROUP BY PostOrder 
                    ) CALC2
                ) CALC
                ON
                CALC.PostOrder = HDR.PostOrder
            
            LEFT JOIN StatusNote SN ON HDR.PostOrder = SN.PostOrder
            LEFT JOIN StatusCode SC ON SC.RecordNumber = SN.StatusId
            
                LEFT JOIN Vendors VEND ON VEND.VendorRecordNumber = HDR.CustVendId
            
                LEFT JOIN Chart ACCT ON ACCT.GLAcntNumber = HDR.GLAcntNumber
            
                LEFT JOIN ADDRESS REMIT On HDR.CustVendId = REMIT.VendorRecordNumber AND REMIT.AddressTypeNumber = 0    
            ";
        
        /// <summary>
        /// SQL expression joining SN.Assignee and the cast SN.AssigneeType with a '|', so assignee
        /// 'A' of type 2 reads 'A|2'. The text has no placeholders, so string.Format returns it
        /// unchanged.
        /// </summary>
        private string ASSIGNED_TO = string.Format("(SN.Assignee + '|' + CAST(SN.AssigneeType as varchar(2)))");

        public ListViewVendorCreditMemoMap() : base()
        {
            this.ViewName = "Vendor Credit Memos ";
        }
        
        /// <summary>
        /// Templates grow in switch order Core, Highest, High, Medium, Low: apart from the bare
        /// Core table, each holds every join of the one before it.
        /// </summary>
        public override string FromField
        {
            get   
            {
                string filter = string.Empty;
                switch (this.HighestSqlComplexityLevel)
                {
                    case ListViewFieldComplexityLevel.Core:
                        filter = FROM_FIELD_0;
                        break;
                    case ListViewFieldComplexityLevel.Highest:
                        filter = FROM_FIELD_1;
                        break;
                    case ListViewFieldComplexityLevel.High:
                        filter = FROM_FIELD_2;
                        break;
                    case ListViewFieldComplexityLevel.Medium:
                        filter = FROM_FIELD_3;
                        break;
                    case ListViewFieldComplexityLevel.Low:
                    // Low and any value not named above get the widest template, so an unlisted
                    // level still yields every join.
                    default:
                        filter = FROM_FIELD_4;
                        break;
                }

                // Both helpers read the current Filters; an empty result adds nothing. A nonempty
                // result is placed after a column name, so it must begin with its operator: '= 1'
                // becomes ' AND Base.TrxIsPosted = 1'.
                string trxDateCondition = GetTrxDateFilterCondition(this.Filters);
                string isPostedCondition = GetIsPostedFilterCondition(this.Filters);

                if (trxDateCondition != string.Empty)
                    trxDateCondition = " AND Base.TransactionDate " + trxDateCondition;
                if (isPostedCondition != string.Empty)
                    isPostedCondition = " AND Base.TrxIsPosted " + isPostedCondition;

                // The joined conditions land after Base.JournalEx=12 in the innermost WHERE. They
                // limit which lines feed CALC and, through the INNER JOIN, which headers appear.
                // FROM_FIELD_0 has no slot, so at Core the text comes back unchanged and these
                // conditions are dropped here.
                filter = string.Format(filter, trxDateCondition + isPostedCondition);

                return filter;
            }
        }
        

        //This enables us to control the special case filter settings for the ListView in the ListView.QueryBuilder;
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Restricts the outer HDR rows to JournalEx 12, the value the inner subquery uses for
            // Base, so headers and their aggregated lines come from the same journal.
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=12"));            
        }

        /// <summary>
        /// Each AddSchemaMap call pairs a SQL expression with an output column name and a
        /// complexity level. An expression's aliases exist only in the templates FromField picks
        /// for that level and those after it in its switch, so moving an expression to another
        /// alias means moving its level too.
        /// </summary>
        protected override void BuildSchemaMap()            
        {
            // Unapplied when Credit2Invoice minus AmountPaid, and minus OtherApplied for posted
            // headers, is zero. Otherwise Applied when the negated NetCredit plus those payments
            // is zero, else Partially applied; the first test wins when both are zero. Example:
            // Credit2Invoice -55, NetCredit -30, AmountPaid 30, posted, OtherApplied 0: the first
            // gives -85 and the second -(-30+30+0) = 0, so Applied.
            string COL_STATUS = @"CASE WHEN CALC.Credit2Invoice  - HDR.AmountPaid - IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)= 0 THEN 'Unapplied' 
                       WHEN (- (CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0))) = 0 THEN 'Applied' 
                       ELSE 'Partially applied' END";

            // Key and state columns read only HDR, which every template has, and use the level
            // cast from -1 rather than a named member.
            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.TrxIsPosted", "IsPosted", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.PostOrder", "HdrPostOrder", (ListViewFieldComplexityLevel)(-1));
            AddSchemaMap("HDR.JournalGUID", "GUID", (ListViewFieldComplexityLevel)(-1));

            AddSchemaMap("HDR.Reference", VendorCreditMemoListViewColumns.Reference, (ListViewFieldComplexityLevel)(-1));
            // Period maps JrnlKey_Per by range. Below 15 it is kept, below 29 it loses 14, below
            // 42 it loses 28 and gains NumMonthInYr from the General_GL row with AcctgModule 4,
            // else it loses 42. Examples: 20 gives 6, 45 gives 3, and 30 with NumMonthInYr 12
            // gives 14. The scalar subquery must return at most one row.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", VendorCreditMemoListViewColumns.Period, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.TransactionDate", VendorCreditMemoListViewColumns.TransactionDate, ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.DateDue", "TermsDateDue", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.DiscountAmount", "DiscountAmount", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.DiscountDate", "DiscountDate", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.TermsDescription", "DisplayedTerms", ListViewFieldComplexityLevel.Core);
            AddSchemaMap("HDR.ReturnAuthorization", "ReturnAuth", ListViewFieldComplexityLevel.Core);
            // This column and the four after it read CALC, which is first joined at Highest.
            AddSchemaMap(COL_STATUS, VendorCreditMemoListViewColumns.Status, ListViewFieldComplexityLevel.Highest);
            // Net credit due negates NetCredit plus the same payments total as OtherPayments; with
            // the Status example it is 0.
            AddSchemaMap("- (CALC.NetCredit +HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0))", VendorCreditMemoListViewColumns.NetCreditDueColumn, ListViewFieldComplexityLevel.Highest);
            AddSchemaMap("HDR.AmountPaid + IF(HDR.TrxIsPosted=1, CALC.OtherApplied, 0)", "OtherPayments", ListViewFieldComplexityLevel.Highest);
            AddSchemaMap("-CALC.Credit2Invoice", "CreditApplied", ListViewFieldComplexityLevel.Highest);
            // Credit total negates both CALC parts: Credit2Invoice -55 and NetCredit -30 give 85,
            // while CreditApplied alone gives 55.
            AddSchemaMap("- (CALC.Credit2Invoice  + CALC.NetCredit)", VendorCreditMemoListViewColumns.CreditTotal, ListViewFieldComplexityLevel.Highest);

            // Vendor columns read VEND, first joined at High.
            AddSchemaMap("VEND.VendorID", VendorCreditMemoListViewColumns.VendorID, ListViewFieldComplexityLevel.High);
            AddSchemaMap("VEND.Name", "VendorName", ListViewFieldComplexityLevel.High);
            // Direct cast: a RuntimeData of another type throws InvalidCastException, and a null
            // one throws when IsCashBasis is read.
            VendorCreditMemoRuntimeDataContainer runtimeData = (VendorCreditMemoRuntimeDataContainer)this.RuntimeData;
            // Under cash basis, APAccount maps to a resource-supplied expression at Highest and
            // needs no ACCT alias. Otherwise it reads ACCT.AccountID at Medium, which brings in
            // the Chart join.
            if (runtimeData.IsCashBasis)
            {
                // When cash basis, field should be hidden.
                AddSchemaMap(ResourceManager.Instance.GetString("ListView.Query.CashBasis"), "APAccount", ListViewFieldComplexityLevel.Highest);
            }
            else
            {
                AddSchemaMap("ACCT.AccountID", "APAccount", ListViewFieldComplexityLevel.Medium);
            }
            // Remit address columns read REMIT, which only FROM_FIELD_4 joins.
            AddSchemaMap("REMIT.AddressLine1", "RemitToAddr1", ListViewFieldComplexityLevel.Low);
            AddSchemaMap("REMIT.AddressLine2", "RemitToAddr2", ListViewFieldComplexityLevel.Low);
            AddSchemaMap("REMIT.City", "RemitToCity", ListViewFieldComplexityLevel.Low);
            AddSchemaMap("REMIT.State", "RemitToState", ListViewFieldComplexityLevel.Low);
            AddSchemaMap("REMIT.Zip", "RemitToZip", ListViewFieldComplexityLevel.Low);
            AddSchemaMap("REMIT.Country", "RemitToCountry", ListViewFieldComplexityLevel.Low);

            // Tracking columns read SN and SC through left joins present from High onward, so
            // headers without a StatusNote row show nulls here.
            AddSchemaMap("SC.StatusName", VendorCreditMemoListViewColumns.STATUS_COLUMN, ListViewFieldComplexityLevel.High);
            AddSchemaMap(ASSIGNED_TO, VendorCreditMemoListViewColumns.ASSIGNEE_CALC_COLUMN, ListViewFieldComplexityLevel.High);
            AddSchemaMap("SN.Assignee", VendorCreditMemoListViewColumns.ASSIGNEE_COLUMN, ListViewFieldComplexityLevel.High);
            AddSchemaMap("SN.AssigneeType", VendorCreditMemoListViewColumns.ASSIGNEETYPE_COLUMN, ListViewFieldComplexityLevel.High);
            AddSchemaMap("SN.Notes ", VendorCreditMemoListViewColumns.TrackingNote, ListViewFieldComplexityLevel.High);
            

        }
    }
}
