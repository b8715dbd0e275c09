using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
	/// <summary>
	/// Column that may overwrite the checkbox CommitChgImmediately attribute. 
	/// Implementing it as first property in column to be evaluated by selfcreated checks and methods.
	/// </summary>
    [ToolboxItem(false)]
    public class RalnefenGridCheckboxColumn : DataGridViewCheckBoxColumn
    {
        #region Fields
        /// <value> Override to decide per cell if cell update should trigger immediate update to be triggered when clicked</value>
        public Nullable<bool> mbCommitChgImmediately = null;
        #endregion

        /// <summary>
        /// Implements a column type that uses the RalnefenGridCheckboxCell with customized default style.
        /// </summary>
        public RalnefenGridCheckboxColumn()
            : base(false)
        {
            // base(false) turns three-state off, and the explicit bool values make IsUnchecked
            // match plain true and false.
            this.CellTemplate = new RalnefenGridCheckboxCell();
            this.FalseValue = false;
            this.TrueValue = true;
        }//eof constructor

        #region GetSet

        /// <summary>
        /// Override to decide per cell if cell update should trigger immediate update to be triggered when clicked
        /// </summary>
        [Category("Behavior"), Description("Allows user of the cell to retrieve the updated value of the cell in the DataGridView.CellValueChanged event.")]
        public bool CommitChgImmediately
        {
            set { this.mbCommitChgImmediately = value; }
            get
            {
                // Without a column-level value the cell template's default is used, so a template
                // subclass can change it.
                if (mbCommitChgImmediately != null)
                    return mbCommitChgImmediately.Value;
                else
                    return ((RalnefenGridCheckboxCell)CellTemplate).GetDefaultCommitChg;
            }
        }//eof CommitChgImmediately

        #endregion

        /// <summary>
        /// Clone all the checkbox column items
        /// </summary>
        public override object Clone()
        {
            // Designer and grid copies go through Clone, so the nullable override has to be copied
            // by hand.
            RalnefenGridCheckboxColumn cbCol = base.Clone() as RalnefenGridCheckboxColumn;
            cbCol.mbCommitChgImmediately = this.mbCommitChgImmediately;
            return cbCol;
        }//eof clone column
    }//end class
}
