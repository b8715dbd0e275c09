using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Sage.Zenvato.UI.Controls.RalnefenGridView
{
	/// <summary>
	/// A new implemenation for the DataGridViewCheckBoxCell that remembers when to overwrite the 
	/// Values of <see cref="GetDefaultCommitChg"/> stored in CommitChgImmediately. 
	/// It also provides a special implementation for the readonly state such that readonly checkboxes will gray if unchecked.
	/// </summary>
	/// <example>
	/// Overwrite the checkbox cell you'll need to to the following:
	/// 		RalnefenGridCheckboxColumn wTest = new RalnefenGridCheckboxColumn();  
	/// 		int i = dataGridView1.Columns.Add(wTest);  
	/// 		dataGridView1.Columns[i].Name = "CorrectlyLinkedCheckbox";  
	/// 		dataGridView1.Columns[i].HeaderText = "You should be able to Uncheck this One.";  
	/// and not:
	/// 			dataGridView1.Columns.Add(new DataGridViewCheckBoxColumn());
	/// </example>
	public class RalnefenGridCheckboxCell : DataGridViewCheckBoxCell
	{

		/// <value> Override to decide per cell if cell update should trigger immediate update to be triggered when clicked</value>
		public Nullable<bool> mbCommitChgImmediately = null;

        /// <summary>
        /// Clone all the checkbox cell items
        /// </summary>
        public override object Clone()
        {
            // Cloning copies the per-cell override too; grid row sharing relies on Clone, and
            // without it the override would be lost.
            RalnefenGridCheckboxCell cbCell = base.Clone() as RalnefenGridCheckboxCell;
            cbCell.mbCommitChgImmediately = this.mbCommitChgImmediately;
            return cbCell;
        }//eof clone cell

		/// <summary>
		/// cell painting overiden for readonly cells
		/// </summary>
		protected override void Paint(Graphics graphics,                                      //The System.Drawing.Graphics used to paint the DataGridViewCell.
			   Rectangle clipBounds,                                 //A System.Drawing.Rectangle that represents the area of the DataGridView that needs to be repainted.
			   Rectangle cellBounds,                                 //A System.Drawing.Rectangle that contains the bounds of the System.Windows.Forms.DataGridViewCell.
			   int rowIndex,                                         //The row index of the cell that is being painted.
			   DataGridViewElementStates elementState,     //A bitwise combination of the System.Windows.Forms.DataGridViewElementStates values that specifies the state of the cell.
			   object value,                                     //The data of the System.Windows.Forms.DataGridViewCell to paint.
			   object formattedValue,                            //The formatted data of the System.Windows.Forms.DataGridViewCell to paint.
			   string errorText,                                 //An error message that is associated with the cell.
			   DataGridViewCellStyle cellStyle,                  //A System.Windows.Forms.DataGridViewCellStyle that contains formatting and style information about the cell.
			   DataGridViewAdvancedBorderStyle advancedBorderStyle,//A System.Windows.Forms.DataGridViewAdvancedBorderStyle that contains border styles for a System.Windows.Forms.DataGridViewCell that can be individually customized.
			   DataGridViewPaintParts paintParts                    //A bitwise combination of the System.Windows.Forms.DataGridViewPaintParts values that specifies which parts of the cell need to be painted.
			 )
		{
			// Read-only checkboxes are drawn disabled by hand; any other state uses the base
			// painting.
			if (ReadOnly)
			{
				// Paint the cell's background.
				if ((paintParts & DataGridViewPaintParts.Background) ==
					DataGridViewPaintParts.Background)
				{
					using (SolidBrush cellBackground = new SolidBrush(cellStyle.BackColor))
						graphics.FillRectangle(cellBackground, cellBounds);
				}

				//Paint the cell's border
				if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
				{
					PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
				}

				//Calculate the area in which the Checkbox is to be drawn.
				Point spot = new Point(cellBounds.Left, cellBounds.Top);
				// Only the border size is used, to centre the glyph inside the inner area.
				Rectangle bs = BorderWidths(advancedBorderStyle);

				// Get the bounds for the drawn CheckBox glyph.
				Size glyphSize = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.CheckedDisabled);

                // Centring happens only for MiddleCenter; every other alignment draws the glyph at
                // the top-left corner of the cell.
                if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleCenter)
				{
					// Negative offsets are clamped to zero so a cell smaller than the glyph still
					// starts drawing at its own corner, e.g. a 10px wide cell with a 13px glyph
					// gives dx 0.
					int dx = (cellBounds.Width - bs.Width - glyphSize.Width) / 2;
					if (dx < 0)
						dx = 0;

					int dy = (cellBounds.Height - bs.Height - glyphSize.Height) / 2;
					if (dy < 0)
						dy = 0;

					spot.X += dx;
					spot.Y += dy;
				}

				// An indeterminate value counts as checked here, so it is drawn with the checked
				// glyph.
				if (IsUnchecked)
					CheckBoxRenderer.DrawCheckBox(graphics, spot, CheckBoxState.UncheckedDisabled);
				else
					CheckBoxRenderer.DrawCheckBox(graphics, spot, CheckBoxState.CheckedDisabled);
			}
			else
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		}//eof method		

		#region GetSet

		/// <summary>
		/// Attribute to specify weather cell update should be committed immediately
		/// </summary>
		public bool CommitChgImmediately
		{
			set { this.mbCommitChgImmediately = value; }
			get
			{
				// An explicit per-cell value wins; otherwise the default is used, and the column
				// setting is never looked at here.
				if (HasCommitChgImmediately)
					return mbCommitChgImmediately.Value;
				else
					return GetDefaultCommitChg;
			}
		}//eof CommitChgImmediately

		/// <summary>
		/// Resolution order is cell override, then owning column, then the default; use this one
		/// when the column setting should count.
		/// </summary>
		public bool InheritedCommitChgImmediately
		{
			get
			{
				if (HasCommitChgImmediately)
					return CommitChgImmediately;
				else
				{
					// GetColumn throws when the cell is not yet in a column, since ColumnIndex is
					// then below zero.
					RalnefenGridCheckboxColumn col = GetColumn();

					if (col == null)
						return GetDefaultCommitChg;
					else
						return col.CommitChgImmediately;
				}
			}
		}

		/// <summary>
		/// Weather CommitChgImmediately has ever been explicitly assigned.
		/// </summary>
		public virtual bool HasCommitChgImmediately
		{
			// Null means never assigned; assigning false still counts as assigned.
			get { return mbCommitChgImmediately != null; }
		}

		/// <summary>
		/// If Immediate Commiting is allowed by default. Baseclass returns true. Be sure to know that all checkboxes in a row become checked then.
		/// </summary>
		public virtual bool GetDefaultCommitChg
		{
			// Overriding this changes the fallback for both the cell and the column getter.
			get { return true; }
		}

		/// <summary>
		/// Returns if the checkbox is in the unchecked mode, which can be FalseValue or <code>try{ if (bool)Value) == true)</code>
		/// Returns true, unless explicitly checked.
		/// </summary>
		public virtual bool IsUnchecked
		{
			get
			{
				//Check for a null value
				if (this.Value == null)
					return true;

				//Check common values
				if (this.FalseValue != null && object.Equals(this.Value, FalseValue))
					return true;
				else if (this.TrueValue != null && object.Equals(this.Value, TrueValue))
					return false;
				else if (this.ThreeState == true && this.IndeterminateValue != null && object.Equals(this.Value, IndeterminateValue))
					return false;
				else
				{
					//Default
					try
					{
						// With ThreeState on, values other than the known ones are treated as
						// unchecked.
						if (this.ThreeState == false)
						{
							// A non-bool value throws InvalidCastException here and ends up as
							// unchecked.
							bool isChecked = (bool)this.Value;
							return !isChecked;
						}
					}
					catch (InvalidCastException) //If Value is not castable to bool it's unchecked.
					{ }

					// Reached for three-state cells and for values that are not bool.
					return true;
				}//end else default
			}//end get
		}//eof IsUnchecked

		#endregion
		#region Methods

		/// <summary>
		/// Getter Method for the encapsulting RalnefenGridCheckboxColumn. 
		/// Tested in Method, as there can be properties that may delete the column without removing the cell (i.e. it might not always be accessible).
		/// </summary>
		protected RalnefenGridCheckboxColumn GetColumn()
		{
			// A negative ColumnIndex throws instead of returning null; a column of another type
			// returns null.
			if (this.ColumnIndex > -1)
			{
				if (this.OwningColumn is RalnefenGridCheckboxColumn)
					return this.OwningColumn as RalnefenGridCheckboxColumn;
				else
					return null;
			}
			else
				throw new System.FieldAccessException("In RalnefenGridCheckboxColumn - ColumnIndex cannot be < 0");
		}//eof mehtod GetColumn



		#endregion

	}//end class
}
