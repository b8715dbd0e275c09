using System;
using System.Data;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// Prices of inventory items: the price of a customer's price level, and the price the item
    /// last sold at (to anyone, or to one customer), read from the sales journal rows.
    /// </summary>
    public class PricingService
    {
        /// <summary>
        /// The unit price of the price level (0 to 9). A level out of range, or one that is not
        /// enabled, sells at the first level's price.
        /// </summary>
        public decimal CalculateUnitPrice(InventoryItem item, int priceLevel, decimal quantity)
        {
            InventoryPriceLevelData[] levels = item.PriceLevels;
            if (levels == null || levels.Length == 0)
            {
                return decimal.Zero;
            }
            if (priceLevel < 0 || priceLevel >= levels.Length || levels[priceLevel] == null || (priceLevel > 0 && !levels[priceLevel].Enabled))
            {
                priceLevel = 0;
            }
            return levels[priceLevel] == null ? decimal.Zero : levels[priceLevel].UnitPrice;
        }

        public decimal LastSalesPrice(InventoryItem item)
        {
            return LastSalesPrice(item.RecordNumber, 0);
        }

        public decimal LastSalesPrice(InventoryItem item, Customer customer)
        {
            return LastSalesPrice(item.RecordNumber, customer.RecordNumber);
        }

        /// <summary>
        /// The unit price of the item's latest sales journal line (latest date, then latest
        /// posting), only the given customer's when customerRecordNumber is not 0; 0 when it never sold.
        /// </summary>
        private static decimal LastSalesPrice(int itemRecordNumber, int customerRecordNumber)
        {
            SalesInvoiceDetailDLO dlo = SalesInvoiceDetailDLO.Instance;
            using (DbOperationContext operation = dlo.GetDbOperationContext(true))
            using (IDbCommand command = operation.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = "SELECT unitcost FROM jrnlrow WHERE journal = ? AND itemrecordnumber = ?" +
                    (customerRecordNumber != 0 ? " AND customerrecordnumber = ?" : string.Empty) +
                    " ORDER BY rowdate DESC, postorder DESC";
                AddParameter(command, (int)JournalType.Sales);
                AddParameter(command, itemRecordNumber);
                if (customerRecordNumber != 0)
                {
                    AddParameter(command, customerRecordNumber);
                }
                object price = command.ExecuteScalar();
                return price == null || price == DBNull.Value ? decimal.Zero : Math.Abs(Convert.ToDecimal(price));
            }
        }

        private static void AddParameter(IDbCommand command, int value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.DbType = DbType.Int32;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }
    }
}
