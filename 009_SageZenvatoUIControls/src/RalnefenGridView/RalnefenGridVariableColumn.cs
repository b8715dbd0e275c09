using System.Data;          //DataTable
using System.Windows.Forms;
using System.ComponentModel;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.Common;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    /// <summary>
    /// Base class of variable column that will expand.  This object cannot expand it is used only
    /// as some information to populate a column and its properties.
    /// It is also used to inherit the same properties to "actually" derive the variable column 
    /// that is expandable.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class RalnefenGridVariableColumn : DataGridViewColumn, IGridVarColumn, IGridCallPreCellEnter
    {
        #region Member Variables
        // Cell type and added to row event
        // called when a blank row is added to a variable column event this will adjust
        // the type added to the row.  For example a dropdown type cell will need ro be changed to
        // a datetime picker type
        protected SetCellTypeRowAddedCallback mSetCellTypeRowAdded;
        public delegate void SetCellTypeRowAddedCallback(ref AdjustRowCellTypeEventArgs arg);

        // cell precell enter handler
        // called when a the current cell is about to be exited.
        // very useful in the case of formatting a text box content i.e. Currency etc...
        // when you exit the cell change the format to be displayed
        protected PreCellEnterCallback mPreCellEnterCall;
        public delegate void PreCellEnterCallback(ref PreCellEnterEventArgs arg);

        #endregion

        #region Constructors
        /// <summary>
        /// default parameterless contructor
        /// </summary>
        public RalnefenGridVariableColumn()
            : base(new RalnefenGridTextboxCell())
        {
            // This runs from the base constructor, so an override executes before the derived
            // class's own constructor body.
            SetDefaultCellTypeAttributes();
        }

        #endregion

        #region Virtual Member Functions
        /// <summary>
        /// Set the default look and fill of our variable column.  This member function is not declared
        /// abstract because it serves as the initialization for our derived class
        /// the derived class need not override this function.
        /// </summary>
        protected virtual void SetDefaultCellTypeAttributes()
        {
        } //END SetDefaultCellTypeAttributes()
        #endregion

        #region Static Functions
        /// <summary>
        /// A static factory function for creating a variable column
        /// from a standard datagridview column without exposing the internals
        /// of the code.
        /// </summary>
        /// <param name="cell">Template datagridview cell type to turn to a variable cell type column</param>
        /// <returns></returns>
        public static DataGridViewCell SetVariableColumnCellDefaultState(DataGridViewCell cell)
        {
            return RalnefenGridHelper.SetVariableColumnCellTypeDefaultState(cell);
        }
        #endregion

        #region Inherited Functions
        /// <summary>
        /// This is a miss for using the copy constructor semantics.
        /// Since the cell template behaves differently then DataGridViewColumn.  This is used
        /// in place of the copy constructo so the template cell is not erradicated
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // base.Clone copies the cell template and standard column settings but not these
            // fields, so the callbacks are copied by hand below.
            RalnefenGridVariableColumn clone = (RalnefenGridVariableColumn)base.Clone();

            // copy over our delegates if we created any.
            clone.mSetCellTypeRowAdded = this.mSetCellTypeRowAdded;
            clone.mPreCellEnterCall = this.mPreCellEnterCall;

            return clone;
        } //End Clone();
        #endregion


        #region IGridVarColumn Interface Members
        [BrowsableAttribute(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public SetCellTypeRowAddedCallback CellTypeRowAddedCall
        {
            // Only derived types can read the callback; outside code may only assign it.
            protected get { return mSetCellTypeRowAdded; }
            set { mSetCellTypeRowAdded = value; }
        }

        public virtual bool HasOnAdjustCellTypeRowAddedHandler
        {
            get
            {
                return CellTypeRowAddedCall != null;
            }
        }

        public void OnAdjustCellTypeRowAdded(ref AdjustRowCellTypeEventArgs e)
        {
            // With no handler assigned, the row-added adjustment does nothing and the event args
            // are left unchanged.
            if(HasOnAdjustCellTypeRowAddedHandler)
                CellTypeRowAddedCall(ref e);
        }
        #endregion


        #region IGridCallPreCellEnter Interface Members
        [BrowsableAttribute(false), DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public PreCellEnterCallback PreCellEnterCall
        {
            protected get { return mPreCellEnterCall; }
            set { mPreCellEnterCall = value; }
        }

        public virtual bool HasOnPreCellEnterHandler
        {
            get
            {
                return PreCellEnterCall != null;
            }
        }

        /// <summary>
        /// By default a column wants the pre-cell-enter call exactly when a handler is assigned;
        /// derived columns can narrow this per event.
        /// </summary>
        public virtual bool WantsOnPreCellEnter(PreCellEnterEventArgs e)
        {
            return HasOnPreCellEnterHandler;
        }

        public virtual void CallOnPreCellEnter(ref PreCellEnterEventArgs e)
        {
            if (HasOnPreCellEnterHandler)
                PreCellEnterCall(ref e);
        }
        #endregion
    }
}
