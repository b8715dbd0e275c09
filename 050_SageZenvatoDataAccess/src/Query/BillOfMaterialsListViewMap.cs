/*
 * Builds the SQL pieces for a bill-of-materials list view on top of the inventory item list view
 * map: the FROM clause, an optional revision filter and the column-to-expression schema map.
 * FromField grows the FROM text according to HighestSqlComplexityLevel. BuildSchemaMap passes the
 * same SqlComplexity values as its third AddSchemaMap argument, so QtyOnHand, EstCost,
 * LastUnitCost and the vendor and buyer columns line up with the joins FromField adds at
 * LevelOneTable, LevelTwoTables and LevelThreeTables. Both read RuntimeData, which must be an
 * InventoryRuntimeDataContainer, and the revision filter casts it to BOMRuntimeDataContainer.
 */
using System.Text;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// BillOfMaterials hard coded column names
    /// </summary>
    public static class BillOfMaterialsListViewColumns
    {
        /// <summary>
        /// Result column names for the component quantity and estimated cost; BuildSchemaMap uses
        /// them as the names of the mapped expressions.
        /// </summary>
        public static readonly string ComponentQtyNeeded = "QtyRequired";
        public static readonly string ComponentEstCost = "EstCost";

        public static readonly string BOMEffectiveDate = "EffectiveDate";
        public static readonly string BOMRevisionNumber = "RevisionNumber";

        /// <summary>
        /// Qualified with the BOM alias from FROM_BOMITEMS, so it can be placed straight into a
        /// WHERE condition on this view's FROM text.
        /// </summary>
        public static readonly string AssemblyRecordNumberFilter = "BOM.AssemblyRecordNo";

    }

    /// <summary>
    /// Bill of materials list view SQL map
    /// </summary>
    public class ListViewBillOfMaterialsMap : InventoryItemListViewMap
    {
        /// <summary>
        /// Base of the FROM clause. The LEFT JOIN keeps BOM rows whose component has no LineItem
        /// match; their ITM columns come back null, and the estimated-cost expression then yields a
        /// null cost.
        /// </summary>
        protected const string FROM_BOMITEMS = @" 
            BOMItems AS BOM
            LEFT JOIN LineItem ITM ON BOM.ComponentRecordNo = ITM.ItemRecordNumber
        ";

        /// <summary>
        /// Scalar subquery for the revision filter. {0} takes MinimumDate, used in place of a
        /// missing history EffectiveDate, and {1} takes AsOfDate, so it yields the latest history
        /// effective date on or before the as-of date for the current BOM.AssemblyRecordNo. With no
        /// qualifying history row the fallback literal is used, and the result is converted to
        /// SQL_VARCHAR so it compares as text against the field built in AddStandardFilters.
        /// </summary>
        protected const string REV_SQL = @"
           CONVERT( IFNULL (
                       ( SELECT 
                            Max(HST.EffectiveDate)
                        FROM
                            BOMHist AS HST
                        WHERE 
                            HST.AssemblyRecordNo = BOM.AssemblyRecordNo AND (IFNULL(HST.EffectiveDate, '{0}') <= '{1}') )
                  , '1000-10-10' )
           , SQL_VARCHAR )
        ";

        #region Public Members
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ListViewBillOfMaterialsMap"/> class.
        /// </summary>
        public ListViewBillOfMaterialsMap()
            : base()
        {
            ViewName = "BillOfMaterials";
        }

        public override string FromField
        {
            get
            {
                // The cast throws InvalidCastException if RuntimeData is of another type.
                InventoryRuntimeDataContainer queryParams = (InventoryRuntimeDataContainer)this.RuntimeData;
                string replaceString = string.Empty;
                string toDate = string.Empty;
                System.Text.StringBuilder builder = new StringBuilder();

                // Each piece is appended only when HighestSqlComplexityLevel is at or above its
                // threshold, always in this order; a level below every threshold gives an empty
                // FROM text.
                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.BOMFrom)
                {
                    builder.Append(FROM_BOMITEMS);
                }

                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.LevelOneTable)
                {
                    // The quantity-on-hand FROM text is a format string whose {0} receives ToDate
                    // as converted by Convert2SQLDate; IsCostImpEnabled picks which text is used.
                    toDate = Convert2SQLDate(queryParams.ToDate);
                    string fromString = string.Empty;

                    if (queryParams.IsCostImpEnabled)
                    {
                        fromString = FROM_QTYHD_COSTING_IMP;
                    }
                    else
                    {
                        fromString = FROM_QTYHD_REGULAR;
                    }

                    builder.AppendFormat(fromString, toDate);
                }

                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.LevelTwoTables)
                {
                    builder.Append(FROM_FIELD1);
                }

                if (this.HighestSqlComplexityLevel >= (int)SqlComplexity.LevelThreeTables)
                {
                    builder.Append(FROM_FIELD2);
                }

                return builder.ToString();
            }
        }

        public override void AddStandardFilters(ListViewQueryFilterContainer filter)
        {
            // Without this feature every BOM revision row is listed; with it, only rows whose
            // effective date matches the revision REV_SQL selects.
            if (FlavorManager.FeatureEnabled("Bill of Materials Revisions"))
            {
                BOMRuntimeDataContainer queryParams = (BOMRuntimeDataContainer)this.RuntimeData;

                ListViewQueryFilterSettings setting = new ListViewQueryFilterSettings();
                setting = new ListViewQueryFilterSettings();
                // A null BOM effective date gets the same fallback literal as REV_SQL, so when an
                // assembly has no qualifying history both sides give that literal and only its
                // rows without an effective date are kept.
                setting.FieldName = "CONVERT( IFNULL(BOM.EffectiveDate, '1000-10-10'), SQL_VARCHAR )";
                setting.Condition = string.Format(" = ({0}) ",
                    string.Format(REV_SQL, Convert2SQLDate(queryParams.MinimumDate), Convert2SQLDate(queryParams.AsOfDate)));

                filter.Add(setting);
            }

            // Base filters are added after the revision filter, so the revision condition comes
            // first in the container.
            base.AddStandardFilters(filter);
        }

        protected override void BuildSchemaMap()
        {
            InventoryRuntimeDataContainer queryParams = (InventoryRuntimeDataContainer)this.RuntimeData;

            // The period number is passed one higher, as text: PeriodNo 3 gives "4".
            string asOfPeriodNo = (queryParams.PeriodNo + 1).ToString();

            // Unit cost by ItemClass: one class group uses LaborCost, another prefers
            // InvCostLastCost and falls back to LaborCost, all others give null. The IF returns
            // null when there is no unit cost, otherwise unit cost times BOM.QtyRequired; a unit
            // cost of 2.50 with QtyRequired 4 gives 10.00.
            string estCostExp = @"IF(
                    CASE 
                        WHEN ITM.ItemClass IN (0,4,5) THEN ITM.LaborCost
                        WHEN ITM.ItemClass IN (1,9,10) THEN ISNULL(InvCostLastCost,ITM.LaborCost)
                        ELSE NULL
                    END
                 IS NULL, NULL, 
                    CASE 
                        WHEN ITM.ItemClass IN (0,4,5) THEN ITM.LaborCost
                        WHEN ITM.ItemClass IN (1,9,10) THEN ISNULL(InvCostLastCost,ITM.LaborCost)
                        ELSE NULL
                    END
                *BOM.QtyRequired)";

            // Shared item columns go in first, then the three BOM columns at level 0, read
            // directly from the BOM alias.
            AddDefaultItemFieldsToSchemaMap(asOfPeriodNo);
            AddSchemaMap("BOM.QtyRequired", BillOfMaterialsListViewColumns.ComponentQtyNeeded, 0);
            AddSchemaMap("BOM.EffectiveDate", BillOfMaterialsListViewColumns.BOMEffectiveDate, 0);
            AddSchemaMap("BOM.RevisionNumber", BillOfMaterialsListViewColumns.BOMRevisionNumber, 0);

            AddSchemaMap(QtyOnHandExpression(queryParams), "QtyOnHand", (int)SqlComplexity.LevelOneTable);
            AddSchemaMap(estCostExp, BillOfMaterialsListViewColumns.ComponentEstCost, (int)SqlComplexity.LevelTwoTables);

            AddSchemaMap(LASTUNITCOST_EXPRESSION, "LastUnitCost", (int)SqlComplexity.LevelTwoTables);

            AddSchemaMap("V.VendorID", "PreferredVendorID", (int)SqlComplexity.LevelThreeTables);
            AddSchemaMap("E.EmployeeID", "BuyerID", (int)SqlComplexity.LevelThreeTables);
        }
        #endregion
    }
}
