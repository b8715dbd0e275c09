/*
 * Lets a DataGridView cell be edited in a RichTextBox, with the cell's value exchanged as RTF
 * markup. Each text change marks the value as changed and, once the grid has attached the control,
 * marks the current cell dirty. Tab is the only key left to the grid.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    [DesignTimeVisibleAttribute(true)]
    public class RalnefenGridRichTextboxControl : RichTextBox, IDataGridViewEditingControl
    {
        private DataGridView mGrid;
        /// <summary>
        /// A value of -1 means no row has been assigned yet. The grid sets the real index through
        /// EditingControlRowIndex.
        /// </summary>
        private int mRowIdx = -1;
        private bool mValueChanged = false;

        public RalnefenGridRichTextboxControl()
        {
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // The changed flag is set before the grid is notified, so the grid already sees the
            // value as changed when it handles the dirty notice.
            EditingControlValueChanged = true;
            // The grid is only notified once it has attached this control; mGrid is null before then.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        #region IDataGridViewEditingControl Members

        public DataGridView EditingControlDataGridView
        {
            get { return mGrid; }
            set { mGrid = value; }
        }

        public int EditingControlRowIndex
        {
            get { return mRowIdx; }
            set { mRowIdx = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return mValueChanged; }
            set { mValueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }

        public virtual object EditingControlFormattedValue
        {
            // The Rtf string is used here rather than Text, so formatting survives the edit. The
            // setter casts to string, so a value of any other type throws InvalidCastException.
            get { return Rtf; }
            set { Rtf = (string)value; }
        }

        public virtual bool RepositionEditingControlOnValueChange
        {
            // Returning false tells the grid not to move the control when its value changes.
            get { return false; }
        }

        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the back colour is taken from the cell style. Font, fore colour and alignment
            // keep the RichTextBox's own settings.
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning false for Tab, with or without modifiers, leaves it to the grid to move
            // between cells. Every other key, including arrows and Enter, goes to the control.
            if ((keyData & Keys.KeyCode) == Keys.Tab)
                return false;
            else
                return true;
        }

        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// No preparation is done, so selectAll has no effect.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }
        #endregion
    }
}
