using System.Linq;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
   /// <summary>
   /// The grid's visible columns in display order, as DataGridViewColumnCollection.GetFirstColumn and
   /// GetNextColumn give them with DataGridViewElementStates.Visible; Mono's collection leaves those two
   /// unimplemented (null), which made every walk over the columns find none.
   /// </summary>
   public partial class RalnefenGrid
   {
      private DataGridViewColumn FirstVisibleColumn()
      {
         return Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
      }

      private DataGridViewColumn NextVisibleColumn(DataGridViewColumn col)
      {
         return Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.DisplayIndex > col.DisplayIndex).OrderBy(c => c.DisplayIndex).FirstOrDefault();
      }
   }
}
