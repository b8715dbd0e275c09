/*
 * Lists deposits as one row per deposit ticket, date and GL account, built by grouping journal
 * headers and left-joining the chart of accounts. FromField puts the date and posted-status
 * conditions taken from Filters into the inner WHERE, so they narrow the headers before grouping.
 */
using System;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Tools;

namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewDepositsMap : ListViewBaseMapper
    {
        #region Fields

        /// <summary>
        /// Groups only headers with JournalEx 3 or 4 and a non-empty DepositTicketID. TrxIsPosted
        /// is 1 only when SUM equals COUNT: three headers with two posted give 2 against 3, so 0.
        /// </summary>
        const string FROM_FIELD_0= @"
	           	(
		            SELECT 
		            	GLAcntNumber,
		            	DepositTicketID, 
		            	SUM(MainAmount) as TotalAmount,
		            	DepositDate as TransactionDate,
		            	CAST (IF( IFNULL(SUM(TrxIsPosted),0)= IFNULL(COUNT(TrxIsPosted),0), 1, 0) AS BIT) as TrxIsPosted,
                        MIN(PostOrder) as PostOrder
		            FROM JrnlHdr HDR2
					WHERE  
                        HDR2.JournalEx IN (3,4) 
						AND HDR2.DepositTicketID <> ''
                        {0}

		            GROUP BY DepositTicketID, DepositDate, GLAcntNumber
	            ) HDR

                LEFT JOIN Chart CHT
                ON HDR.GLAcntNumber = CHT.GLAcntNumber
            ";

        #endregion Fields


        #region Construction
        /// <summary>
        ///  Constructor
        /// </summary>
        public ListViewDepositsMap()
        {
            ViewName = "Deposits";
        }
        #endregion Construction

        #region ListViewBaseMapper Overrides

        /// <summary>
        /// This method is called by the query executor to add in predefined filters to the query
        /// </summary>
        /// <param name="filter"></param>
        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
        }

        /// <summary>
        /// Returns the  FROM segment of the query as a string.  
        /// </summary>
        public override string FromField
        {
            get 
            {
                string fromString = FROM_FIELD_0;

                // Conditions target the inner HDR2.DepositDate and HDR2.TrxIsPosted columns. An
                // empty helper result adds nothing, and when both are empty '{0}' becomes an empty
                // string.
                string postDateFilter = GetTrxDateFilterCondition(Filters);
                string postStatusFilter = GetIsPostedFilterCondition(Filters);
                if (postDateFilter != String.Empty)
                {
                    postDateFilter = " AND HDR2.DepositDate " + postDateFilter;
                }

                if (postStatusFilter != String.Empty)
                {
                    postStatusFilter = " AND HDR2.TrxIsPosted " + postStatusFilter;
                }

                fromString = String.Format(fromString, (postDateFilter + postStatusFilter));

                return fromString;
            }
        }

        /// <summary>
        ///  This method is used to initialize the mapper and specify all aliases
        /// </summary>
        protected override void BuildSchemaMap()
        {
            // Unqualified names are columns of the derived table HDR. AccountID is NULL when no
            // Chart row matches the left join.
            AddSchemaMap("CHT.AccountID", "AccountID", UNUSED_FLAG);
            AddSchemaMap("TransactionDate", "Date", UNUSED_FLAG);
            AddSchemaMap("DepositTicketID", "DepositTicketID", UNUSED_FLAG);
            AddSchemaMap("TotalAmount", "Amount", 0);
            AddSchemaMap("TrxIsPosted", "IsPosted", UNUSED_FLAG);
            AddSchemaMap("PostOrder", "PostOrder", UNUSED_FLAG);
        }
        #endregion ListViewBaseMapper Overrides

    }
}
