/*
 * Defines a text box grid column whose cells are DataGridViewAlwaysVisibleTextBoxCell instances
 * and which re-raises text changes from the editing control as its own event.
 */
using System;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls
{
    #region DataGridViewAlwaysVisibleTextBoxColumn

    public class DataGridViewAlwaysVisibleTextBoxColumn : DataGridViewColumn
    {
        #region Construction and Finalization
        public DataGridViewAlwaysVisibleTextBoxColumn()
      : base(new DataGridViewAlwaysVisibleTextBoxCell())
        {
            this.CellTemplate = new DataGridViewAlwaysVisibleTextBoxCell();
        }
        #endregion

        #region Public and Protected methods
        public event EventHandler EditingControlTextChanged;
        /// <summary>
        /// Passes the sender and arguments unchanged to EditingControlTextChanged subscribers. With
        /// no subscribers, the null-conditional call does nothing.
        /// </summary>
        internal void OnTextChanged(object sender, EventArgs e)
        {
            EditingControlTextChanged?.Invoke(sender, e);
        }

        #endregion
    }

    #endregion
}
