/*
 * Turns one account into a single CSV line for upload and wraps it in an ExtractedRecord keyed by
 * the account's GUID and revision. Fields are appended in the same order as the Columns array. The
 * account type is reduced to one of five classifications, and the GUID string serves as the erp
 * key.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.SageNetworkModels;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class AccountExtensions
    {
        public static string GetErpKey(this Account account) => account.Guid.ToString();

        public static string GetErpKey(this MiniAccount account) => account.Guid.ToString();

        /// <summary>
        /// The order must match the AppendField calls in ExtractData, because fields are
        /// positional. The builder is also sized from this array's length.
        /// </summary>
        public static readonly string[] Columns =
        {
           "code",
           "erpKey",
           "name",
           "status",
           "cashflowType",
           "description",
           "classification",
           "onMatchAction"
        };

        public static ExtractedRecord ExtractData(this MiniAccount account)
        {
            var lineBuilder = new CsvLineBuilder(Columns.Length);
            lineBuilder.AppendField(account.ID, 255);
            lineBuilder.AppendField(account.GetErpKey(), 100);
            // The account ID fills both the code column (limit 255) and the name column (limit
            // 100).
            lineBuilder.AppendField(account.ID, 100); 

            if (account.Inactive)
            {
                lineBuilder.AppendField("Inactive", 100);
            }
            else
            {
                lineBuilder.AppendField("Active", 100);
            }

            lineBuilder.AppendField(account.Type, 25);

            lineBuilder.AppendField(account.Description, 500);

            // "None" stays for any account type the switch does not list, so every row gets a
            // classification value.
            string classification="None";

            switch (account.Type)
            {
                case AccountType.Income:
                case AccountType.Other_Income:
                // Cost_of_Goods_Sold_Income is grouped with Income, not Expense.
                case AccountType.Cost_of_Goods_Sold_Income:
                    classification = "Income";
                    break;
                case AccountType.Expense:
                case AccountType.Fixed_Assets_Expense:
                case AccountType.Other_Expense:
                    classification = "Expense";
                    break;
                case AccountType.Asset:
                case AccountType.Cash:
                case AccountType.Accounts_Receivable:
                case AccountType.Inventory:
                case AccountType.Accumulated_Depreciation:
                    classification = "Asset";
                    break;
                case AccountType.Equity:
                case AccountType.Net_Income:
                case AccountType.Retained_Earnings:
                    classification = "Equity";
                    break;
                case AccountType.Liability:
                case AccountType.Credit_Card:
                case AccountType.Accounts_Payable:
                case AccountType.Sales_Sales_Tax:
                    classification = "Liability";
                    break;


            }
            lineBuilder.AppendField(classification, 10);
            // onMatchAction is "Update" for every account row.
            lineBuilder.AppendField("Update");

            // Revision comes from ToInt, which gives 0 when the revision is not an IntRevision.
            return new ExtractedRecord
            {
                CsvLine = lineBuilder.ToString(),
                ErpKey = account.GetErpKey(),
                Revision = account.Revision.ToInt(),
                Key = account.Guid
            };
        }
    }
}
