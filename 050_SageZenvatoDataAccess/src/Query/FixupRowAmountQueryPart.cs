/***********************************************************************
* This segment of SQL fixes up the getting the correct Row Amounts from the Journal Rows.
* Different combinations of parameters must be used for getting the S&SO's amounts, PMT's and
* PRECPT's depending on the Cash/Accrual basis.
* 
* This class uses string constants to hold the SQL - and then string.Replace and string.Format
* to fill in the variable portions (based on bool isCashBasis and the precisions). 
***********************************************************************/

using System;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Builds the SQL for the journal row amount column and its InventoryCosts joins. Both pieces
    /// must be used together, because the amount SQL refers to the ICOST and IADJ aliases that only
    /// the join SQL defines.
    /// </summary>
    internal class FixupRowAmountQueryPart
    {
        /// <summary>
        /// {0} is the epsilon precision used in ROUND(...) = 0 and &gt; 0 checks; {1} is the
        /// rounding precision used only inside the cash-basis subqueries. Because String.Format
        /// runs over the whole text, any literal brace added here must be doubled. The result is
        /// cast to DECIMAL(23,9).
        /// </summary>
        static readonly string AMOUNT_BASE =
	        @"
	            CAST(CASE 
		            WHEN [JrnlRowAlias].RowType = 0 THEN 
		            (
			            CASE [JrnlRowAlias].Journal	
				            WHEN 7 THEN
				            ( 
					            IF([JrnlRowAlias].RowNumber=0, IADJ.TransAmount, -IADJ.TransAmount)
				            )		
				            WHEN 8 THEN 
				            ( 
					            IF(ICOST.RecordType=30,ICOST.TransAmount-ICOST.OptAmount,ICOST.TransAmount)
				            )
				            ELSE 
					            [JrnlRowAlias].Amount
			            END
		            )
		            WHEN [JrnlRowAlias].RowType IN (1,2) AND (ROUND([JrnlRowAlias].Amount, {0}) = 0.0) THEN 
		            (
			            CASE 
				            WHEN [JrnlRowAlias].Journal IN ( 1, 3) THEN
				            ( 
					            IF([JrnlRowAlias].RowType = 2, -1, 1) *
					            CASE 
						            WHEN (ICOST.PostOrderNumber IS NOT NULL) THEN
						            (
							            IF(ICOST.RecordType IN (20,40),-ICOST.TransAmount, 0.0)
						            )
						            ELSE
						            ( [CASH-BASIS-QUERY1] )
					            END
				            )
				            WHEN [JrnlRowAlias].Journal IN ( 2, 4) THEN  
				            (
					            IF ([JrnlRowAlias].RowType = 2, -1, 1) *
					            CASE 
						            WHEN (ICOST.PostOrderNumber IS NOT NULL) THEN
						            (
							            IF(ICOST.RecordType = 30, IF(ROUND(-ICOST.OptAmount,{0}) = 0.0, 0.0, -ICOST.OptAmount), 0.0)
						            )
						            ELSE
						            ( [CASH-BASIS-QUERY2] )
						        END
				            )						
				            ELSE 
					            0.0
				            END
		            )
		            WHEN [JrnlRowAlias].RowType IN (7,8) THEN 
		            (		
			            SELECT IF([JrnlRowAlias].RowType=7, -ADJ.OptQty, ADJ.OptQty)
			            FROM InventoryCosts ADJ			
			            WHERE 
				            ADJ.TransDate = [JrnlRowAlias].RowDate AND
				            ADJ.ItemRecNumber = [JrnlRowAlias].ItemRecordNumber AND
				            (ROUND(ADJ.OptQty, {0}) > 0.0) AND
				            ADJ.RecordType = 50 			
		            )
		            WHEN [JrnlRowAlias].RowType in (9, 10) THEN
		            (
			            IF( ISNULL(ICOST.RecordType, 0)=30 AND 
					            (ROUND(ISNULL(ICOST.OptAmount, 0.0), {0}) > 0.0) AND 
					            ISNULL([JrnlRowAlias].GLAcntNumber,0) = ISNULL(ICOST.CostAcctRecNumber, 0), 		
				            IF([JrnlRowAlias].RowType=9,-ICOST.OptAmount,ICOST.OptAmount),
				            [JrnlRowAlias].Amount)
		            )
		            ELSE 
			            [JrnlRowAlias].Amount 
	            END AS DECIMAL(23,9))";

        /// <summary>
        /// These bracketed tokens are replaced with string.Replace before String.Format runs. They
        /// contain no braces, so Format leaves them alone.
        /// </summary>
        static readonly string JRNLROW_ALIAS_ID = "[JrnlRowAlias]";
        static readonly string CASH_BASIS_ID1 = "[CASH-BASIS-QUERY1]";
        static readonly string NON_CASH_BASIS_SUBQUERY1 = "0.0";
        /// <summary>
        /// Cash basis: for each sale row, take the part of the sale amount tied to this receipt.
        /// Example: TransAmount 100 with PercentSale 0.25 gives -25 after rounding. When no tag row
        /// matches, IFNULL makes it 0.0.
        /// </summary>
        static readonly string CASH_BASIS_SUBQUERY1 =
            @"  IFNULL(
	                (SELECT ROUND(-PSALE.TransAmount * RDIST.PercentSale, {1})  
	                 FROM ReceiptTags RDIST
		                INNER JOIN InventoryCosts PSALE ON 
				           PSALE.PostOrderNumber = RDIST.PostOrderSale AND  
				           PSALE.RowNumber = [JrnlRowAlias].RowNumber - RDIST.ReceiptRowNumber + 1
	                 WHERE 
		                RDIST.PostOrderRecpt = [JrnlRowAlias].PostOrder AND 
		                ( RDIST.PostedSale = 1 OR RDIST.PostedRecpt = 1)
	                ), 0.0 )";

        static readonly string CASH_BASIS_ID2 = "[CASH-BASIS-QUERY2]";
        static readonly string NON_CASH_BASIS_SUBQUERY2 = "0.0";
        /// <summary>
        /// Same as subquery 1, but it uses OptAmount on type-30 records and drops shares that round
        /// to zero at the epsilon precision.
        /// </summary>
        static readonly string CASH_BASIS_SUBQUERY2 =
            @"  IFNULL(								
	                (SELECT ROUND(PSALE.OptAmount * RDIST.PercentSale, {1})  
	                 FROM ReceiptTags RDIST
	                    INNER JOIN InventoryCosts PSALE ON 
		                   PSALE.PostOrderNumber = RDIST.PostOrderSale AND
		                   PSALE.RowNumber = [JrnlRowAlias].RowNumber - RDIST.ReceiptRowNumber + 1
	                 WHERE
			            RDIST.PostOrderRecpt = [JrnlRowAlias].PostOrder AND 
			            ( RDIST.PostedSale = 1 OR RDIST.PostedRecpt = 1) AND
			            PSALE.RecordType = 30 AND
			            ( ROUND(PSALE.OptAmount * RDIST.PercentSale, {0}) > 0.0) 
	                ), 0.0)";

        /// <summary>
        /// IADJ always joins on row 1 of the post order, so every journal row of that order sees
        /// the same adjustment record. The amount for journal 7 depends on this.
        /// </summary>
        static readonly string JOIN_PART = @"
   	            LEFT JOIN InventoryCosts ICOST ON
		            ICOST.PostOrderNumber = [JrnlRowAlias].PostOrder AND 
		            ICOST.RowNumber = [JrnlRowAlias].RowNumber
            		
	            LEFT JOIN InventoryCosts IADJ ON
		            IADJ.PostOrderNumber = [JrnlRowAlias].PostOrder AND 
		            IADJ.RowNumber = 1";

        /// <summary>
        /// Generates the SQL for the Amount portion of the Columns list
        /// </summary>
        /// <param name="isCashBasis">form on Cash or Accrual basis</param>
        /// <param name="jrnlRowTableAlias">the jrnlrow table alias in the query</param>
        /// <param name="epsilonPrecision">number of digits of precision for checking (aka magnitude) </param>
        /// <param name="roundingPrecision">number of digits of precision for rounding </param>
        /// <returns> text of SQL Part </returns>
        internal static string FormatAmountSQL(bool isCashBasis, string jrnlRowTableAlias, UInt16 epsilonPrecision, UInt16 roundingPrecision)
        {
            // Order matters. The subqueries are substituted first, because they contain
            // [JrnlRowAlias] and {0}/{1}. The alias replacement and String.Format then apply to
            // the inserted text as well.
            string amountSQL = AMOUNT_BASE;

            if (isCashBasis)
            {
                amountSQL = amountSQL.Replace(CASH_BASIS_ID1, CASH_BASIS_SUBQUERY1);
                amountSQL = amountSQL.Replace(CASH_BASIS_ID2, CASH_BASIS_SUBQUERY2);
            }
            else // accrual basis
            {
                amountSQL = amountSQL.Replace(CASH_BASIS_ID1, NON_CASH_BASIS_SUBQUERY1);
                amountSQL = amountSQL.Replace(CASH_BASIS_ID2, NON_CASH_BASIS_SUBQUERY2);
            }

            // The alias is put into the text as given and is not checked, so it must be a valid
            // SQL identifier with no braces.
            amountSQL = amountSQL.Replace(JRNLROW_ALIAS_ID, jrnlRowTableAlias);

            // epsilonPrecision fills {0} and roundingPrecision fills {1}. For accrual basis {1} no
            // longer appears, so that argument is ignored.
            amountSQL = String.Format(amountSQL,
                epsilonPrecision,
                roundingPrecision);

            return amountSQL;
        }

        /// <summary>
        /// Generates the SQL for the joins the Amount portion of the Columns list needs
        /// </summary>
        /// <param name="jrnlRowTableAlias">the jrnlrow table alias in the query</param>
        /// <returns> text of SQL Part </returns>
        internal static string FormatJoinSQL(string jrnlRowTableAlias)
        {
            // The alias must match the one passed to FormatAmountSQL so that the ICOST and IADJ
            // join conditions line up with the amount expression.
            string joinSQL = JOIN_PART;

            joinSQL = joinSQL.Replace(JRNLROW_ALIAS_ID, jrnlRowTableAlias); 

            return joinSQL;
        }

        public FixupRowAmountQueryPart() { }
    }
}
