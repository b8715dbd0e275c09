/*
 * Exposes the designer-built default sales and expense account pickers so other code can supply
 * their choices and read the selections; the class holds no logic of its own.
 */
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.UI.Controls;

using Sage.Zenvato.DataTypes;

using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
  public partial class SalesAndExpenseDefaultsPageControl : BasePageControl
  {

    public SalesAndExpenseDefaultsPageControl() : base()
    {
      // Creates both account pickers, whose getters below return these same instances.
      InitializeComponent();
    }

    // Expose a getter for property SalesAccountSDE
    public VirtualSDE SalesAccountSDE
    {
      get
      {
        return this.m_sdeSalesAccount;
      }
    }
    // Expose a getter for property ExpenseAccountSDE
    public VirtualSDE ExpenseAccountSDE
    {
      get
      {
        return this.m_sdeExpenseAccount;
      }
    }
  }
}
