/*
 * Supplies the sales tax authority list view with its FROM clause and columns. The FROM text is
 * picked whole by HighestSqlComplexityLevel instead of being built up. Level 1 adds the Chart join
 * for the Account column, and other levels above 0 add the Vendors join for TaxPayableTo.
 */
using System.Linq;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewSalesTaxAuthorityMap : ListViewBaseMapper
    {

        #region constants

        private const string FROM_FIELD_0 = @"Tax_Authority AS TA";


        private const string FROM_FIELD_1 = @"Tax_Authority AS TA 
                          LEFT JOIN Chart GL
                              ON GL.GLAcntNumber = TA.GLAcntNumber ";

        private const string FROM_FIELD_2 = @"Tax_Authority AS TA 
                          LEFT JOIN Vendors VEND 
                              ON VEND.VendorRecordNumber = TA.VendorRecordNumber 
                          LEFT JOIN Chart GL
                              ON GL.GLAcntNumber = TA.GLAcntNumber ";
        #endregion

        public ListViewSalesTaxAuthorityMap()
			: base()
		{
			this.ViewName = "SalesTaxAuthority";
		}

		public override string FromField
		{
			get
			{
                var from = string.Empty;

                // Only exact 0 and 1 get the smaller sources. Level -1, 2 or any other value falls
                // to the default, which carries both joins.
                switch (HighestSqlComplexityLevel)
                {
                    case 0:
                        from = FROM_FIELD_0;
                        break;
                    case 1:
                        from = FROM_FIELD_1;
                        break;
                    default:
                        from = FROM_FIELD_2;
                        break;
                }
                return from;
            }
		}

		protected override void BuildSchemaMap()
		{
            this.AddSchemaMap("TA.ID", "ID", -1);
            this.AddSchemaMap("TA.Description", "Description", 0);
            // When UsesFormula is 0 only Rate1 is shown. Otherwise Rate1 and Rate2 are shown, such
            // as '5/2'. CHAR(7) may pad each rate with trailing spaces.
            this.AddSchemaMap("IF(UsesFormula=0, CAST(Rate1 AS CHAR(7)),  CAST(Rate1 AS CHAR(7)) + '/' +  CAST(Rate2 AS CHAR(7)))", "Rates", 0);
            this.AddSchemaMap(@"GL.AccountID", "Account", 1);
            this.AddSchemaMap(@"VEND.VendorID", "TaxPayableTo", 2);
		}
	}
}
