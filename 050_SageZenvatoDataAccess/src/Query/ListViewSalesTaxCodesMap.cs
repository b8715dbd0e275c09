/*
 * Supplies the sales tax code list view with its FROM clause and columns. At level 0 it reads
 * Tax_Code alone. At any other level it left-joins up to five tax authorities by their IDs,
 * because the total-rate column combines data from all five.
 */
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
namespace Sage.Zenvato.DataAccess.Query
{
    public class ListViewSalesTaxCodesMap : ListViewBaseMapper
    {
        #region constants

        private const string FROM_FIELD_0 = @"Tax_Code as TC";

        private const string FROM_FIELD_1 = @"Tax_Code as TC
                        LEFT JOIN Tax_Authority TA1
                            ON TA1.ID = TC.TaxAuthority1
                        LEFT JOIN Tax_Authority TA2
                            ON TA2.ID = TC.TaxAuthority2
                        LEFT JOIN Tax_Authority TA3
                            ON TA3.ID = TC.TaxAuthority3
                        LEFT JOIN Tax_Authority TA4
                            ON TA4.ID = TC.TaxAuthority4
                        LEFT JOIN Tax_Authority TA5
                            ON TA5.ID = TC.TaxAuthority5";

        #endregion

        public ListViewSalesTaxCodesMap()
			: base()
		{
			this.ViewName = "SalesTaxCodes";
		}

        public override string FromField
        {
            get
            {
                // Only level 0 drops the joins; -1, 1 and higher all get the five authority joins.
                return HighestSqlComplexityLevel == 0 ? FROM_FIELD_0 : FROM_FIELD_1;
            }
        }
        protected override void BuildSchemaMap()
        {
            this.AddSchemaMap("TC.ID", "ID", -1);
            this.AddSchemaMap("TC.Description", "Description", 0);
            // Turns TaxFreight into a bit, with any value other than 1 giving 0.
            this.AddSchemaMap("CONVERT(IF(TC.TaxFreight=1, 1, 0), SQL_BIT)", "TaxFreight", 0);
            // Shows 'Formula' if any of the five authorities uses a formula. Otherwise it adds
            // their Rate1 values, counting a missing authority as 0. For example, rates 5 and 2.5
            // with three empty slots give '7.50000'.
            this.AddSchemaMap(@"IF(TA1.UsesFormula=1 
                           or TA2.UsesFormula=1 
                           or TA3.UsesFormula=1 
                           or TA4.UsesFormula=1 
                           or TA5.UsesFormula=1, 
                           'Formula' , 
                           CAST(CAST
                                (
                                    COALESCE(TA1.Rate1, 0) + 
                                    COALESCE(TA2.Rate1, 0) + 
                                    COALESCE(TA3.Rate1, 0) + 
                                    COALESCE(TA4.Rate1, 0) + 
                                    COALESCE(TA5.Rate1, 0)
                                AS DECIMAL(19,5)     
                            )   AS VARCHAR(20)
                            )
                         ) ",
                "TotalTaxSalesRate", 1);
        }
    }
}
