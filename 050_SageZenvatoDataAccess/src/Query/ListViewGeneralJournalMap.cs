/*
 * Maps general journal list-view columns to SQL expressions over the journal header table, aliased
 * HDR. AddStandardFilters adds fixed header conditions to every query. BuildSchemaMap registers
 * each column with a complexity level. Values that live on journal rows (amount, description) are
 * read through subqueries correlated on HDR.PostOrder, so the FROM clause needs no joins.
 */
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewGeneralJournalMap : ListViewBaseMapper
    {
        public ListViewGeneralJournalMap() 
        {
            ViewName = "GeneralJournal";
        }

        /// <summary>
        /// Every query of this view keeps only headers with JournalEx equal to 1 and Partner,
        /// Shadow and IsBegBal equal to 0. The last condition concatenates to the string "=0".
        /// </summary>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            filter.Add(new ListViewQueryFilterSettings("HDR.JournalEx", "=1"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Partner", " =0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.JrnlKey_Shadow", " = 0"));
            filter.Add(new ListViewQueryFilterSettings("HDR.IsBegBal", "=" + 0));
        }

        #region Sql 

        /// <summary>
        /// Only the header table is in the FROM clause, so each schema expression must use HDR
        /// columns directly or reach other tables through its own subquery.
        /// </summary>
        public override string FromField
        {
            get
            {
                return "JrnlHdr HDR ";
            }
        }

        protected override void BuildSchemaMap()
        {
            AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", SqlComplexityLevel.None);
            AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", SqlComplexityLevel.None);
            AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", SqlComplexityLevel.None);
            AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", SqlComplexityLevel.None);
            AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", SqlComplexityLevel.None);

            AddSchemaMap("HDR.Reference", GeneralJournalListViewColumns.Reference, SqlComplexityLevel.None);
            // Converts the stored period key to a displayed number. For example, 10 stays 10, 20
            // becomes 6, 35 becomes 7 plus General_GL.NumMonthInYr, and 50 becomes 8.
            AddSchemaMap(@"
	            CAST(CASE 	
		            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per
		            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14
		            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)
		            ELSE HDR.JrnlKey_Per - 42
	            END as INTEGER)
            ", "Period", SqlComplexityLevel.None);

            AddSchemaMap("HDR.TransactionDate", "TransactionDate", SqlComplexityLevel.None);
            // Totals only the positive amounts of the rows that share this entry's PostOrder. If
            // no row is positive, the grouped subquery returns no row and the column is null.
            AddSchemaMap(@"(SELECT SUM(Amount) FROM JrnlRow 
                         WHERE (PostOrder = HDR.PostOrder) AND (Amount > 0.0)
                         GROUP BY PostOrder)", GeneralJournalListViewColumns.Amount, SqlComplexityLevel.Low);
            AddSchemaMap("HDR.IsReversed", GeneralJournalListViewColumns.IsReversed, SqlComplexityLevel.None);
            // Any nonzero RecurNumber, whatever its value, is shown as a true Recurring bit.
            AddSchemaMap("CAST(CASE WHEN HDR.RecurNumber=0 THEN 0 ELSE 1 END AS Bit)", "Recurring", SqlComplexityLevel.None);

            // Takes the description of the lowest-numbered row whose description is not empty. If
            // every row's description is empty, the column is null.
            AddSchemaMap(@" (SELECT RowDescription FROM JrnlRow  
                            WHERE PostOrder = HDR.PostOrder
	                          AND RowNumber = (SELECT Min(RowNumber) 
                                                FROM JrnlRow 
                                                WHERE PostOrder = HDR.PostOrder AND RowDescription <> '') 
                          )", "Description", SqlComplexityLevel.Low);

            // These three mappings use the overload without a complexity level.
            AddSchemaMap("HDR.TrxIsPosted", "IsPosted");
            AddSchemaMap("HDR.PostOrder", "PostOrder");
            AddSchemaMap("HDR.JournalGUID", "GUID");
        }        

        #endregion 
    }
}
