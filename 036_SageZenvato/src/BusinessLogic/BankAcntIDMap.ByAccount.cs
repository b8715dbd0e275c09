// BankAcntIDMap by the company's account: 077's bank feeds look up and remove the mapping of a G/L account (its
// GUID) to its bank-feed account.
using System;
using Sage.Zenvato.BusinessLogic.Collections;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class BankAcntIDMap
    {
        /// <summary>Loads the mapping of the company's account s50AcctID; throws when the account is not mapped.</summary>
        public void Load(Guid s50AcctID)
        {
            foreach (BankAcntIDMap map in new BankAcntIDMapList())
            {
                if (map.S50AcctID == s50AcctID)
                {
                    Load(map.RecordNumber);
                    return;
                }
            }

            throw new InvalidOperationException(string.Format("Account {0} is not mapped to a bank-feed account.", s50AcctID));
        }

        /// <summary>Deletes every mapping of the company's account s50AcctID.</summary>
        public static void DeleteBankAcntIDMap(Guid s50AcctID)
        {
            foreach (BankAcntIDMap map in new BankAcntIDMapList())
            {
                if (map.S50AcctID == s50AcctID)
                {
                    DeleteBankAcntIDMap(map.RecordNumber);
                }
            }
        }
    }
}
