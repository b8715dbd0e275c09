/*
 * Account selection entry control limited to retainage receivable accounts. CreateDataSource takes
 * the list from AccountSDEControl and, if it is a MiniAccountList, sets a filter whose
 * account-type range both starts and ends at RetainageReceivable.
 */
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.UI.Controls
{
    /// <summary>
    /// SDE for choosing an retainage receivable account.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(true)]
    public class RetainageReceivableSDEControl : AccountSDEControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RetainageReceivableSDEControl()
        {
        }

        /// <summary>
        /// Create the data list to use for the SDE
        /// </summary>
        /// <returns>The data source.</returns>
        protected override EntityList CreateDataSource()
        {
            EntityList list = base.CreateDataSource();

            MiniAccountList accountList = list as MiniAccountList;

            if (accountList != null)
            {
                // This new filter replaces whatever filter the base list had.
                AccountFilter accountFilter = new AccountFilter();

                // Equal start and end types make the range include only RetainageReceivable.
                AccountTypeRange range = new AccountTypeRange(AccountType.RetainageReceivable, AccountType.RetainageReceivable);

                accountFilter.AccountsTypesToInclude = range;
                // Assigned before returning so the list handed back is already filtered.
                accountList.Filter = accountFilter;
            }
            return accountList;
        }
    }
}
