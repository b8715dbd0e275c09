// Account.NaturalSign: +1 for an account whose balance is naturally a debit (assets, cost of sales, expenses), -1 for
// one whose balance is naturally a credit (accumulated depreciation, liabilities, equity, income). 090 signs the
// main (accounts payable) amount of a bill with it.
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class Account
    {
        public int NaturalSign
        {
            get
            {
                switch (Type)
                {
                    case AccountType.AccumulatedDepreciation:
                    case AccountType.Payable:
                    case AccountType.PayableRetainage:
                    case AccountType.OtherCurrentLiability:
                    case AccountType.OtherLiability:
                    case AccountType.EquityNoClose:
                    case AccountType.RetainedEarnings:
                    case AccountType.EquityClose:
                    case AccountType.Income:
                        return -1;
                    default:
                        return 1;
                }
            }
        }
    }
}
