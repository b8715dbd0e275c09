// Typed data set of the source company's data (read by QuickBooksAdapter from the entity's XML file).
using System;
using System.Data;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    [Serializable]
    public partial class InventoryAdjustmentDataSet : TransactionDataSet
    {

        public InventoryAdjustmentDataSet()
        {
            DataSetName = "InventoryAdjustmentDataSet";
        }
    }
}
