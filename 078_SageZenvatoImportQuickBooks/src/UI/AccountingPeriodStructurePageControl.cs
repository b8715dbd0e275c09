/*
 * Page choosing between twelve monthly accounting periods, checked by default, and non-calendar
 * periods. Callers read the monthly button, where unchecked means the other option.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    [DesignTimeVisible(false)]
    public partial class AccountingPeriodStructurePageControl : BasePageControl
    {
        public AccountingPeriodStructurePageControl()
        {
            InitializeComponent();
        }

        public RadioButton MonthlyAccountingPeriodRadioButton
        {
            get { return rdoMonthlyAcctPeriod; }
        }
    }
}
