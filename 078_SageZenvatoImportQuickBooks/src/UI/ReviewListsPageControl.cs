/*
 * Exposes the designer-built list picker and review grid so other code can fill and read them;
 * this class loads no rows itself.
 */
using System.Windows.Forms;

using Sage.DALRONO.RALNONO.Framework.UI.Controls;


using Sage.Zenvato.UI.Controls.RalnefenGridView;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
  public partial class ReviewListsPageControl : BasePageControl
  {
    public ReviewListsPageControl()
    {
      InitializeComponent();

      // Must follow InitializeComponent, which adds the items; index 1 preselects "Customers"
      // instead of the "--Select--" prompt.
      this.m_comboReviewList.SelectedIndex = 1;
    }

    public Sage.Zenvato.UI.Controls.ZenvatoComboBoxEx ReviewListCombo
    {
      get
      {
        return this.m_comboReviewList;
      }
    }

    public Sage.Zenvato.UI.Controls.RalnefenGridView.RalnefenGrid ReviewListGrid
    {
      get
      {
        return this.m_gridReviewLists;
      }
    }
	}
}
