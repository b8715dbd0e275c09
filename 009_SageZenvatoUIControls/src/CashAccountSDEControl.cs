/*
 * Builds the account list that AccountSDEControl would show and narrows it to accounts whose type
 * is Cash before handing it back to the control. Only the data source is changed; every other
 * behaviour comes from AccountSDEControl.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework;
using Sage.DALRONO.RALNONO.Framework.UI;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic.Collections;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.UI.Controls
{
    // Uses the CreateDataSource() from AccountSDEControl and restricts the selection to cash accounts.

    [DesignTimeVisible(true)]
    public class CashAccountSDEControl : AccountSDEControl
    {
        #region Constructors
        public CashAccountSDEControl()
        {
            
        }
        #endregion

        #region Method Overrides
        protected override EntityList CreateDataSource()
        {
            // If the base list is not a MiniAccountList, the as-cast yields null, no filter is
            // attached and null is returned.
            MiniAccountList _MiniAccountList = base.CreateDataSource() as MiniAccountList;
            if (_MiniAccountList != null)
            {
                AccountFilter _AccountFilter = new AccountFilter();
                // A range whose lower and upper bounds are both Cash admits the Cash type and
                // nothing else.
                AccountTypeRange _AccountTypeRange = new AccountTypeRange(AccountType.Cash, AccountType.Cash);
                _AccountFilter.AccountsTypesToInclude = _AccountTypeRange;
                _MiniAccountList.Filter = _AccountFilter;
            }

            return _MiniAccountList;
        }
        #endregion
    }
}
