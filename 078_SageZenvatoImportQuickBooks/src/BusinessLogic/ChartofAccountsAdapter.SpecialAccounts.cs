using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public partial class ChartofAccountsAdapter
    {
        /// <summary>
        /// The account type for a source account that the source program marks as one of its special
        /// accounts. A special account with no counterpart of its own takes the type of its source
        /// account type; the order and estimate holders and condensed items post nothing and get
        /// none (false).
        /// </summary>
        private static bool MapQBSpecialAccountToPAWAccount(QBAccountType qbAccountType, QBSpecialAccounts qbSpecialAccount, ref AccountType accountType)
        {
            switch (qbSpecialAccount)
            {
                case QBSpecialAccounts.PettyCash:
                case QBSpecialAccounts.UndepFunds:
                    accountType = AccountType.Cash;
                    return true;
                case QBSpecialAccounts.AcctRec:
                    accountType = AccountType.AR;
                    return true;
                case QBSpecialAccounts.InvtAsset:
                    accountType = AccountType.Inventory;
                    return true;
                case QBSpecialAccounts.AcctPay:
                    accountType = AccountType.AP;
                    return true;
                case QBSpecialAccounts.DirectDepLiab:
                case QBSpecialAccounts.PayrollLiab:
                case QBSpecialAccounts.SalesTaxPay:
                    accountType = AccountType.CurrLiability;
                    return true;
                case QBSpecialAccounts.OpeningBalEquity:
                    accountType = AccountType.Equity;
                    return true;
                case QBSpecialAccounts.RetEarnings:
                    accountType = AccountType.RetainedEarnings;
                    return true;
                case QBSpecialAccounts.UncatIncome:
                    accountType = AccountType.Income;
                    return true;
                case QBSpecialAccounts.COGS:
                    accountType = AccountType.CostOfGoodSold;
                    return true;
                case QBSpecialAccounts.PayrollExp:
                case QBSpecialAccounts.UncatExpense:
                    accountType = AccountType.Expense;
                    return true;
                case QBSpecialAccounts.CondensedItem:
                case QBSpecialAccounts.SalesOrders:
                case QBSpecialAccounts.PurchOrd:
                case QBSpecialAccounts.Estimates:
                    return false;
                default:
                    accountType = (AccountType)(short)qbAccountType;
                    return true;
            }
        }
    }
}
