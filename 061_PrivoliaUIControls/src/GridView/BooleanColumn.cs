using System;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using System.Drawing;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// BooleanColumn - object which displays a cell with a check mark for true values
	/// </summary>
	public class BooleanColumn : TextColumn, IBooleanHeaderColumn
	{
		#region Variables
		private string m_trueString;
		private string m_falseString;

		private bool m_drawMark = true;
        private BooleanColumnHeaderInfo m_booleanColumnHeaderInfo = null;
		public GridEventHandler CellClicked;
		#endregion

		#region Public Methods
		/// <summary>
		/// Installs BooleanCell so every cell of this column paints the drawn check mark instead of
		/// plain text.
		/// </summary>
		public BooleanColumn()
		{
			CellTemplate = new BooleanCell();
		}

        /// <summary>
        /// Created lazily on first read so the header info always refers back to this column; a
        /// value assigned here replaces it, and null makes the next read build a fresh one.
        /// </summary>
        public BooleanColumnHeaderInfo BooleanColumnHeaderInfo
        {
            get
            {
                if (m_booleanColumnHeaderInfo == null)
                    m_booleanColumnHeaderInfo = new BooleanColumnHeaderInfo(this);

                return m_booleanColumnHeaderInfo;
            }
            set { m_booleanColumnHeaderInfo = value; }
        }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Whether cells of this column paint the check mark for true values; the setter stores
		/// the assigned value.
		/// </summary>
		internal bool DrawMark
		{
			get { return m_drawMark; }
			set { m_drawMark = value; }
		}

		#region TrueString,FalseString
		internal virtual string TrueString
		{
			get { return m_trueString; }
			set { m_trueString = value; }
		}
		internal virtual string FalseString
		{
			get { return m_falseString; }
			set { m_falseString = value; }
		}
		#endregion 

		#endregion

		#region Internal/Public Methods
		/// <summary>
		/// Header info is cloned rather than shared so header settings on the copy do not follow
		/// the original; the clone keeps the column reference of the source info.
		/// </summary>
		public override object Clone()
		{
			var clone = base.Clone() as BooleanColumn;
			clone.m_drawMark = m_drawMark;
			clone.m_trueString = m_trueString;
			clone.m_falseString = m_falseString; 
            clone.m_booleanColumnHeaderInfo = m_booleanColumnHeaderInfo == null ? null : m_booleanColumnHeaderInfo.Clone() as BooleanColumnHeaderInfo;
			return clone;
		}

		#region Value get/set
		/// <summary>
		/// Row -1 is the header row and reads as false. The bound property must hold a bool,
		/// otherwise the cast throws.
		/// </summary>
		public virtual bool GetValue(int rowIndex)
		{
			if (rowIndex == -1)
				return false;

			// Assumes the owning grid is a SimplyGridView; any other grid type makes this cast
			// yield null and the call throw.
			object currentRow = (DataGridView as SimplyGridView).GetLineByIndex(rowIndex);
			if (currentRow == null)
				return false;

			var rowData = GetValue(currentRow);
			return (bool) rowData;
		}
		/// <summary>
		/// Validation runs first and a rejected value stops before CellClicked and the write.
		/// CellClicked fires before the value is stored, so handlers still see the old row value.
		/// </summary>
		public virtual void DoCellEventsAndSetValue(int rowIndex, object value)
		{
			object currentRow = DataGridView.Rows[rowIndex].DataBoundItem;

			if (CellValidating != null)
			{
				var e = new GridValidEventArgs(currentRow, value);
				CellValidating(this, e);
				if (!e.Valid)
					return;
			}
			if (CellClicked != null)
			{
				var e = new GridEventArgs(currentRow, value);
				CellClicked(this, e);
			}
			SetValue(currentRow, this.DataPropertyName, value);
		}
		
		/// <summary>
		/// switch value on rowindex pass in
		/// </summary>
		/// <param name="rowIndex"></param>
		internal void SwitchValue(int rowIndex)
		{
			// The toggled value is computed before the read-only check, so reading the value must
			// not fail even on read-only rows.
			var currentValue = !GetValue(rowIndex);

			// Test for read only, according to defaults, if custom validation required, 
			// will need to implement custom read only delegate on column
			object currentRow = DataGridView.Rows[rowIndex].DataBoundItem;
			if (IsReadOnly(rowIndex))
				return;

			DoCellEventsAndSetValue(rowIndex, currentValue);
		}
		/// <summary>
		/// Used by Cell when the cell value changes.  Allow us to set the value to whatever we wish to behind the scenes.
		/// If you need to constantly change the display string, use DrawMark = false, and manage the display 
		/// separately in the Cell object (override PaintContent(...)
		/// </summary>
		/// <param name="value">value to convert - value passed in will be either True or False (if DrawMark=true), otherwise whatever the grid 
		/// entered into the cell</param>
		/// <returns>converted value</returns>
		protected override object ConvertCellValidatingValue(object value)
		{
			// With DrawMark on the grid already supplies true or false. Otherwise the entered text
			// counts as true only when it equals TrueString exactly, and any other text, null
			// included, becomes false.
			if (m_drawMark)
				return value;
			else if ((string) value == m_trueString)
				return true;
			else
				return false;
		}
		#endregion
		#endregion

		#region ISimplyGridColumn implementation
		/// <summary>
		/// Handle a user action click on the cell
		/// </summary>
		public override void ClickEventHandler(int row)
		{
			// The row is looked up by display position, while GetValue below takes the same number
			// as a row index, so the two must refer to the same row.
			object currentRow = GetLineByPosition(row);
			if (IsReadOnly(currentRow))
				return;

			// Switch the value
			bool newValue = !GetValue(row);

			// Validate the new value if we need to.
			bool bValid = true;
			if (CellValidating != null)
			{
				GridValidEventArgs e = new GridValidEventArgs(currentRow, newValue);
				CellValidating(this, e);
				bValid = e.Valid;
			}

			// Assign the value
			if (bValid == true)
			{
				// This write goes straight to the row object by reflection and skips CellClicked
				// and the other events raised in DoCellEventsAndSetValue. DataPropertyName must
				// name a writable property on the row type.
				System.Reflection.PropertyInfo rowProperty = currentRow.GetType().GetProperty(this.DataPropertyName);

				// Set the new property value.
				rowProperty.SetValue(currentRow, newValue, null);
			}
		}
		#endregion
	}

	/// <summary>
	/// BooleanCell - Cell object which can display and switch "true/false" - cell size <c>sizeof(bool)</c>
	/// </summary>
	/// <remarks>This cell is used inside the <see cref="BooleanColumn"/></remarks>
	internal class BooleanCell : TextCell
	{
		#region Cell Event handler

        #region Paint methods
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState, object value,
            object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
            DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds,
                rowIndex, cellState, value,
                formattedValue, errorText, cellStyle,
                advancedBorderStyle, paintParts);

            // Only true values get a mark; false values show just the base text painting.
            if (DrawMark(rowIndex))
            {
                // Draw in our check-mark
                // Essentially, we are drawing these two lines.
                // Canvas: 7 horizonal, 10 high
                // ----|--
                // ---|<-- 6
                // --|
                // -|
                // |< 0
                // ^ 2    ^ 4   ^ 7
                // We center it in the middle using the equations below.

                int nOrigen_X = ((cellBounds.Width - 7) / 2) + cellBounds.X;
                // Centres the 7 by 10 mark in the cell, for example a 27 by 20 cell starting at
                // (100, 40) gives an origin of (110, 45).
                int nOrigen_Y = ((cellBounds.Height - 10) / 2) + cellBounds.Y;

                // Type of line.  If the row is selected, we use a "selected" line color
                Pen pen = null;

                // The selection colour is used only in full-row selection on a bound row. Every
                // other case, new rows included, uses the normal fore colour.
                if (this.DataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect
                    && this.OwningRow.DataBoundItem != null)
                    if (OwningRow.Selected == true)
                        pen = new Pen(cellStyle.SelectionForeColor);
                    else
                        pen = new Pen(cellStyle.ForeColor);
                else
                    pen = new Pen(cellStyle.ForeColor);

                // Draw the two lines.
                graphics.DrawLine(pen, nOrigen_X, nOrigen_Y + 6, nOrigen_X + 2, nOrigen_Y + 10);
                graphics.DrawLine(pen, nOrigen_X + 7, nOrigen_Y, nOrigen_X + 2, nOrigen_Y + 10);

                // A new pen is made on each paint, so it has to be disposed here to avoid leaking
                // GDI handles.
                pen.Dispose();
            }
        }

        /// <summary>
        /// The grid's attempt to store the value is accepted but discarded, so the shown value
        /// always comes from the bound data.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            // Avoid operator from changing the display value of this cell
            return true;
        }
        #endregion
        #endregion

        #region Internal methods

        #region DrawMark Method
        private bool DrawMark(int rowIndex)
        {
            var cc = (BooleanColumn)OwningColumn;
            return cc.DrawMark
                && cc.GetValue(rowIndex);
        }
        #endregion
        #endregion
	}
}
