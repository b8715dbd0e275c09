/*
 * Provides a grid text cell whose editor's multiline, numeric-only and size settings can be set
 * per cell or per column, or can fall back to a new editor's defaults, resolved in that order by
 * the Inherited properties. InitializeEditingControl pushes the resolved settings into the editor
 * and subscribes three editor events, and LastLossFocus removes them again. PositionEditingPanel
 * lets the editor grow past the cell through RalnefenGridHelper and adds a right border in the
 * grid's colour when it does. Validation is driven from the editor: a cancelled result triggers a
 * beep or flash notification, then the editor's restore step runs, while the pre-restore event is
 * always cancelled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Sage.Zenvato.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
    public class RalnefenGridTextboxCell : SageTextBoxGridCell, IZenvatoGridCellValidation
    {
        #region member variables

        protected string mDesignModeDefaultValue;
        /// <summary>
        /// Null means unset, and the getters then fall back to the column or the default editor.
        /// </summary>
        protected bool? mNumericOnly;
        /// <summary>
        /// An empty size (0 by 0) means unset; any other size, even 0 by 20, counts as set.
        /// </summary>
        public Size mEditControlSize = new Size();
        public bool? mbMultiline = new bool?();

        #endregion member variables
        #region constructors

        public RalnefenGridTextboxCell()
            : base()
        { }

        #endregion constructors
        #region properties

        public override Type EditType
        {
            get
            {
                return typeof(RalnefenGridTextboxControl);
            }
        }

        /// <summary>
        /// Settings are applied at every edit start, so changes made to the cell or column take
        /// effect the next time editing begins.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            RalnefenGridTextboxControl editingControl = DataGridView.EditingControl as RalnefenGridTextboxControl;
            if (editingControl != null)
            {
                editingControl.Multiline = InheritedMultiline;
                editingControl.NumericOnly = InheritedNumericOnly;

                // the below is a massive hack to get around changes in the editor.
                // Basically the only way events like PreValidationRestore are firining
                // is to create our own event, and fire it when ValidationComplete is called.
                // Thus we do everything the ValidationManager normally does - minus a few things.
                editingControl.ValidationComplete += OnValidationComplete;
                // This event is always cancelled by OnPreValidationRestore.
                editingControl.PreValidationRestore += OnPreValidationRestore;

                // LastLossFocus is where these three handlers are removed again.
                editingControl.LastLossFocus += new EventHandler(ctl_LastLossFocus);
            }
        }

        /// <summary>
        /// The helper can return a clip larger than the cell, sized from InheritedEditControlSize;
        /// passing that clip to the base as both bounds and clip makes the editing panel take that
        /// size.
        /// </summary>
        public override Rectangle PositionEditingPanel(Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            bool ovverideResizeBoundsForContentArea;
            Rectangle newClip = RalnefenGridHelper.AdjustControlLocation(
                DataGridView,
                InheritedEditControlSize,
                cellClip,
                cellStyle,
                isFirstDisplayedColumn,
                isFirstDisplayedRow,
                out ovverideResizeBoundsForContentArea);

            Rectangle editingPanelBounds = base.PositionEditingPanel(
                newClip,
                newClip,
                cellStyle,
                singleVerticalBorderAdded,
                singleHorizontalBorderAdded,
                isFirstDisplayedColumn,
                isFirstDisplayedRow);

            // If the editor's area extends past the cell's left or right side, for example a
            // 200-pixel editor on a 100-pixel cell, the editor gets a single border with only its
            // right edge custom-drawn in the grid line colour.
            Rectangle tempRec = Rectangle.Union(newClip, cellBounds);
            RalnefenGridTextboxControl editingControl = DataGridView.EditingControl as RalnefenGridTextboxControl;
            if (tempRec.Width > cellBounds.Width)
            {
                editingControl.BorderStyle = BorderStyle.FixedSingle;
                editingControl.DrawCustomBorders = CustomEditCtrlBordersToDraw.Right;
                editingControl.CustomBorderColor = this.DataGridView.GridColor;
            }

            return editingPanelBounds;
        }

        public override object Clone()
        {
            RalnefenGridTextboxCell gridCell = base.Clone() as RalnefenGridTextboxCell;
            // Copies the raw per-cell fields, so unset values stay unset in the clone and keep
            // inheriting.
            gridCell.mEditControlSize = mEditControlSize;
            gridCell.mbMultiline = mbMultiline;
            gridCell.mNumericOnly = mNumericOnly;
            return gridCell;
        }

        public string DesignModeDefaultValue
        {
            get { return mDesignModeDefaultValue; }
            set { mDesignModeDefaultValue = value; }
        }

        /// <summary>
        /// Ignores the column: an unset cell reports the default editor's value. InheritedMultiline
        /// is the property that consults the column.
        /// </summary>
        public bool Multiline
        {
            get
            {
                if (HasMultiline)
                    return mbMultiline.Value;
                else
                    return GetDefaultMultiline;
            }
            set { mbMultiline = value; }
        }

        /// <summary>
        /// Checks the cell's own setting first, then the owning RalnefenGridTextboxColumn, then a
        /// new editor's default. GetColumn throws for a cell with ColumnIndex -1, so on a template
        /// this works only when the cell has its own value.
        /// </summary>
        public bool InheritedMultiline
        {
            get
            {
                if (HasMultiline)
                    return Multiline;

                RalnefenGridTextboxColumn gridColumn = GetColumn();
                if (gridColumn != null)
                    return gridColumn.Multiline;
                
                return GetDefaultMultiline;
            }
        }

        public bool InheritedNumericOnly
        {
            get
            {
                if (HasNumericOnly)
                    return NumericOnly;

                RalnefenGridTextboxColumn gridColumn = GetColumn();
                if (gridColumn != null)
                    return gridColumn.NumericOnly;
                
                return GetDefaultNumericOnly;
            }
        }

        public virtual bool HasMultiline
        {
            get { return mbMultiline.HasValue; }
        }
        /// <summary>
        /// Creates a new editor on each read just to take its initial Multiline value.
        /// </summary>
        public virtual bool GetDefaultMultiline
        {
            get
            {
                //returns a guessed default value.
                RalnefenGridTextboxControl editingControl = new RalnefenGridTextboxControl();
                return editingControl.Multiline;
            }
        }

        public virtual bool HasNumericOnly
        {
            get { return mNumericOnly.HasValue; }
        }
        public virtual bool GetDefaultNumericOnly
        {
            get 
            { 
                //returns a guessed default value.
                RalnefenGridTextboxControl editingControl = new RalnefenGridTextboxControl();
                return editingControl.NumericOnly; 
            }
        }

        public Size EditControlSize
        {
            get { return (HasEditControlSize) ? mEditControlSize : new Size(); }
            set { mEditControlSize = value; }
        }

        public Size InheritedEditControlSize
        {
            get
            {
                // Same order as InheritedMultiline: the cell's size, then the column's
                // EditControlSize, then a new editor's size.
                if (HasEditControlSize)
                    return EditControlSize;

                RalnefenGridTextboxColumn gridColumn = GetColumn();
                if (gridColumn != null)
                    return gridColumn.EditControlSize;

                return GetDefaultEditControlSize;
            }
        }

        public virtual bool HasEditControlSize
        {
            // Size.IsEmpty is true only when both width and height are 0.
            get { return !(mEditControlSize.IsEmpty); }
        }

        public virtual Size GetDefaultEditControlSize
        {
            get
            {
                //returns a guessed default value.
                RalnefenGridTextboxControl editingControl = new RalnefenGridTextboxControl();
                return editingControl.Size;
            }
        }

        public bool NumericOnly
        {
            get
            {
                if (HasNumericOnly)
                    return mNumericOnly.Value;
                else
                    return GetDefaultNumericOnly;
            }
            set { mNumericOnly = value; }
        }
        #endregion properties
        #region Implementation of IZenvatoGridCellValidation

        /// <summary>
        /// Runs the editor's validation only when the editor is a RalnefenGridTextboxControl with
        /// validation enabled; it uses its own CancelEventArgs and leaves e unchanged.
        /// </summary>
        public virtual void CellValidation(ref DataGridViewCellValidatingEventArgs e)
        {
            RalnefenGridTextboxControl editCtl = DataGridView.EditingControl as RalnefenGridTextboxControl;

            if ((editCtl != null) && (editCtl.ValidationEnabled))
            {
                System.ComponentModel.CancelEventArgs ca = new System.ComponentModel.CancelEventArgs();

                editCtl.OnValidatingExternal(ca);
            }
        }
        #endregion
        #region event handlers
        /// <summary>
        /// sender is normally the editor; when it is not, the grid's current editing control is
        /// used. Unsubscribing stops the callbacks added in InitializeEditingControl.
        /// </summary>
        protected void ctl_LastLossFocus(object sender, EventArgs e)
        {
            RalnefenGridTextboxControl editCtl = sender as RalnefenGridTextboxControl;
            if (editCtl == null && DataGridView != null)
                editCtl = DataGridView.EditingControl as RalnefenGridTextboxControl;

            if (editCtl != null)
            {
                editCtl.ValidationComplete -= OnValidationComplete;
                editCtl.PreValidationRestore -= OnPreValidationRestore;
                editCtl.LastLossFocus -= new EventHandler(ctl_LastLossFocus);
            }
        }

        /// <summary>
        /// Reads the validation mode from the grid's current editing control rather than from
        /// sender. On a cancelled result it notifies with a beep, a flash or both, as the mode
        /// flags ask: Beep alone gives Notify(this, true, false), and with neither flag nothing is
        /// notified. The restore step runs whether or not validation was cancelled.
        /// </summary>
        protected void OnValidationComplete(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (DataGridView == null)
                return;

            RalnefenGridTextboxControl editCtl = DataGridView.EditingControl as RalnefenGridTextboxControl;
            if (editCtl == null)
                return;

            if (e.Cancel)
            {
                if ((editCtl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep ||
                    (editCtl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
                {
                    SageControlUserNotificationManager.Instance.Notify(
                        this,
                        ((editCtl.ControlValidationMode & ValidationMode.Beep) == ValidationMode.Beep),
                        ((editCtl.ControlValidationMode & ValidationMode.Flash) == ValidationMode.Flash)
                    );
                }
            }

            editCtl.DoValidationRestoreExternal(e);
        }

        /// <summary>
        /// Cancels the editor's pre-validation restore every time it fires.
        /// </summary>
        protected void OnPreValidationRestore(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }
        #endregion event handlers
        #region private methods

        /// <summary>
        /// Returns the owning column when it is a RalnefenGridTextboxColumn and null for any other
        /// column; throws FieldAccessException when the cell has no column index.
        /// </summary>
        protected RalnefenGridTextboxColumn GetColumn()
        {
            if (ColumnIndex > -1)
            {
                if (OwningColumn is RalnefenGridTextboxColumn)
                    return OwningColumn as RalnefenGridTextboxColumn;
                return null;
            }
            else
                throw new FieldAccessException("In HierarchyCommitChgImmediately - ColumnIndex cannot be < 0");
        }
        #endregion private methods
    }//end class
}
