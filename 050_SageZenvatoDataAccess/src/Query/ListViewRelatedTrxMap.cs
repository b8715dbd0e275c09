/*
 * Lists the journal headers related to one source transaction through JrnlRow.LinkToAnotherTrx.
 * AddKeyFilters captures the source PostOrder, and AddStandardFilters turns it into an IN subquery
 * on HDR.PostOrder, so AddKeyFilters must run first. BuildSchemaMap derives party IDs, type
 * labels, periods, signed amounts and related counts from a single JrnlHdr alias.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    using Sage.Zenvato.Common;
    using System;

    public class ListViewRelatedTrxMap : ListViewBaseMapper, IListViewRelatedTrxMap
    {
        public const string MAPNAME_JrnlKeyExten = "JrnlKeyExten";
        private string SourceTrxPO;
        private const string FROM_DEFAULT = "JrnlHdr HDR ";

        public ListViewRelatedTrxMap()
        {
            this.ViewName = "JrnlHdr";
        }

        /// <summary>
        /// Stores the condition text of the key whose FieldName is exactly "PostOrder". If several
        /// match, the last one wins, and other keys are ignored.
        /// </summary>
        public virtual void AddKeyFilters(ListViewQueryFilterSettings[] key)
        {
            for (int i = 0; i < key.Length; i++)
            {
                string fieldName = key[i].FieldName;
                if (fieldName == "PostOrder")
                {
                    this.SourceTrxPO = key[i].Condition;
                }
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Throws unless SourceTrxPO holds an integer. With no prior PostOrder key it is null,
            // and int.Parse rejects it.
            int sourcePostOrder = int.Parse(this.SourceTrxPO);
            // With source 120, the first branch selects the transactions whose rows link to 120.
            // The second branch selects the nonzero link targets of rows with PostOrder above 119
            // and below 120+1, which for integers means PostOrder 120 itself.
            string condition = string.Format(" IN  ( SELECT DISTINCT PostOrder AS RelatedPO FROM JrnlRow   WHERE LinkToAnotherTrx = {0}    UNION    SELECT DISTINCT LinkToAnotherTrx AS RelatedPO FROM JrnlRow    WHERE LinkToAnotherTrx <> 0 AND PostOrder > {1}  AND PostOrder < {2} ) ", this.SourceTrxPO, sourcePostOrder - 1, sourcePostOrder + 1);
            filter.Add(new ListViewQueryFilterSettings("HDR.PostOrder", condition));
        }

        protected override void BuildSchemaMap()
        {
            base.AddSchemaMap("HDR.JrnlKey_Journal", "JrnlKey_Journal", -1);
            base.AddSchemaMap("HDR.JournalEx", "JrnlKeyExten", -1);
            base.AddSchemaMap("HDR.JrnlKey_Partner", "JrnlKey_Partner", -1);
            base.AddSchemaMap("HDR.JrnlKey_Per", "JrnlKey_Per", -1);
            base.AddSchemaMap("HDR.JrnlKey_Shadow", "JrnlKey_Shadow", -1);
            base.AddSchemaMap("HDR.JrnlKey_TrxNumber", "JrnlKey_TrxNumber", -1);
            base.AddSchemaMap("HDR.PostOrder", "PostOrder", -1);
            base.AddSchemaMap("HDR.JournalGUID", "GUID", -1);
            base.AddSchemaMap("CHAR(30)", "SecurityFlag", -1);
            // Journals 1, 3, 11 and 12 look up the customer ID, and journals 2, 4 and 10 look up
            // the vendor ID. A zero CustVendId or any other journal gives ''.
            base.AddSchemaMap("CASE WHEN (HDR.CustVendId > 0) AND HDR.JrnlKey_Journal IN ( 1, 3, 11, 12 )  THEN (SELECT CUST.CustomerID FROM Customers CUST WHERE CUST.CustomerRecordNumber = HDR.CustVendId) WHEN (HDR.CustVendId > 0) AND HDR.JrnlKey_Journal IN ( 2, 4, 10 )  THEN (SELECT VEND.VendorID FROM Vendors VEND WHERE VEND.VendorRecordNumber = HDR.CustVendId)   ELSE ''  END", "CustomerVendorID", -1);
            // Branches are tested in order. JournalEx 5 with a JrnlKey_Partner other than 0 or 1
            // falls to the plain 'Payment' branch. Unlisted codes give NULL.
            base.AddSchemaMap("CASE  WHEN HDR.JournalEx = 3 AND HDR.JrnlKey_Partner = 0 THEN 'Receipt'  WHEN HDR.JournalEx = 3 AND HDR.JrnlKey_Partner = 1 THEN 'Amount Paid at Sale'  WHEN HDR.JournalEx = 4 THEN 'Receipt'  WHEN HDR.JournalEx = 5 AND HDR.JrnlKey_Partner = 0 THEN 'Payment'  WHEN HDR.JournalEx = 5 AND HDR.JrnlKey_Partner = 1 THEN 'Amount Paid at Purchase'  WHEN HDR.JournalEx = 5 THEN 'Payment'  WHEN HDR.JournalEx = 8 THEN 'Sales Invoice'  WHEN HDR.JournalEx = 9 THEN 'Credit Memo'  WHEN HDR.JournalEx = 10 THEN 'Sales Invoice'  WHEN HDR.JournalEx = 11 THEN 'Purchase'  WHEN HDR.JournalEx = 12 THEN 'Vendor Credit Memo'  WHEN HDR.JournalEx = 18 THEN 'Purchase Order'  WHEN HDR.JournalEx = 19 THEN 'Sales Order'  WHEN HDR.JournalEx = 20 THEN 'Proposal'  WHEN HDR.JournalEx = 21 THEN 'Quote'  END", "Type", 0);
            base.AddSchemaMap("HDR.Reference", "Reference", 0);
            base.AddSchemaMap("HDR.TransactionDate", "TransactionDate", 0);
            // Example: JrnlKey_Per 20 gives 6. JrnlKey_Per 30 gives 2 plus NumMonthInYr from the
            // General_GL row with AcctgModule 4. JrnlKey_Per 45 gives 3.
            base.AddSchemaMap("\r\n\t            CAST(CASE \t\r\n\t\t            WHEN HDR.JrnlKey_Per < 15 THEN HDR.JrnlKey_Per\r\n\t\t            WHEN HDR.JrnlKey_Per < 29 THEN HDR.JrnlKey_Per - 14\r\n\t\t            WHEN HDR.JrnlKey_Per < 42 THEN HDR.JrnlKey_Per - 28  + (SELECT NumMonthInYr FROM General_GL WHERE AcctgModule = 4)\r\n\t\t            ELSE HDR.JrnlKey_Per - 42\r\n\t            END as INTEGER)\r\n            ", "Period", 0);
            // The sign is flipped for JournalEx 18, 11, 5, 7 and 9, so those amounts display
            // negated.
            base.AddSchemaMap("CASE  WHEN HDR.JournalEx = 18 OR HDR.JournalEx = 11 OR HDR.JournalEx = 5 OR HDR.JournalEx = 7 OR HDR.JournalEx = 9 THEN  -(HDR.MainAmount)  ELSE    HDR.MainAmount END", "MainAmount", 0);
            // Adds the distinct transactions linking to this header to the distinct nonzero
            // targets this header links to. IFNULL turns an empty count into 0.
            base.AddSchemaMap("IFNULL((SELECT COUNT(DISTINCT JRC1.PostOrder) FROM \"JrnlRow\" JRC1 WHERE HDR.PostOrder = JRC1.LinkToAnotherTrx),0) + IFNULL((SELECT COUNT(DISTINCT JRC2.LinkToAnotherTrx) FROM \"JrnlRow\" JRC2 WHERE HDR.PostOrder = JRC2.PostOrder AND JRC2.LinkToAnotherTrx <> 0),0)", "RelatedCount", 0);
        }

        public override string FromField =>
                "JrnlHdr HDR ";
    }
}
