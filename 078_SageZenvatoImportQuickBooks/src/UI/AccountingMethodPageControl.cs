/*
 * Page offering the accrual or cash accounting method, with accrual checked by default. Only the
 * accrual button is exposed, so an unchecked accrual button means cash.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [DesignTimeVisible(false)]
    public partial class AccountingMethodPageControl : BasePageControl
    {
        public AccountingMethodPageControl()
        {
            InitializeComponent();
        }

        public RadioButton AccrualRadioButton
        {
            get { return rdoAccrual; }
        }
    }
}
