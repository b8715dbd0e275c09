/*
 * Extends the grid check box cell so that '+' ticks it and '-' clears it, by replaying a Space
 * key-up only when the cell's current editing value is the opposite state.
 */
using System;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
  public class SageCheckBoxGridCell : DataGridViewCheckBoxCell
  {
    protected override void OnKeyPress(KeyPressEventArgs e, int rowIndex)
    {
      // The base handler runs first, and if it marks the key handled, the +/- logic is skipped.
      base.OnKeyPress(e, rowIndex);

      if (!e.Handled && this.DataGridView != null && (e.KeyChar == '+' || e.KeyChar == '-'))
      {
        IDataGridViewEditingCell editingCell = this as IDataGridViewEditingCell;
        if (editingCell != null)
        {
          switch (e.KeyChar)
          {
            case '+':
              if ((editingCell.EditingCellFormattedValue is Boolean) && ((Boolean)(editingCell.EditingCellFormattedValue)) == false)
              {
                // A Space key-up reuses the base toggle, so '+' on an already ticked box changes
                // nothing.
                OnKeyUp(new KeyEventArgs(Keys.Space), rowIndex);
              }

              // The key is marked handled whether or not the value changed.
              e.Handled = true;
              break;
            case '-':
              if ((editingCell.EditingCellFormattedValue is Boolean) && ((Boolean)(editingCell.EditingCellFormattedValue)) == true)
              {
                OnKeyUp(new KeyEventArgs(Keys.Space), rowIndex);
              }

              e.Handled = true;
              break;
          }
        }
      }
    }
  }
}
