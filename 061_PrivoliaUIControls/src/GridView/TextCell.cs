using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// A cell to handle text format
    /// </summary>
    public class TextCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Optional converter from edit text to stored value. When it is null, values are stored as
        /// given.
        /// </summary>
        protected delegate object ConvertInputvalue(string text);
	    protected ConvertInputvalue m_convertmethod = null;//default not convert

	    /// <summary>
        ///  If the text is null, DataGridView will throw exception.
        /// </summary>
        public override Type EditType
        {
            get
            {
                // This editing control type is used instead of the default text box, because a
                // null text throws in the grid.
                return typeof(TextBoxEditingControl);
            }
        }

        public object GetFormattedValue()
        {
            if (this.DataGridView == null)
                return null;
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // Uses a fresh style, so grid and column style formats are not applied here.
            return GetFormattedValue(Value, RowIndex, ref style, null, null, DataGridViewDataErrorContexts.Formatting);
        }

        /// <summary>
        /// Paint the content if this column is read only.If not, use the default drawing.
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="cellState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            ISimplyGridColumn simpleColumn = this.OwningColumn as ISimplyGridColumn;
            DataGridViewColumn column = this.OwningColumn;
            SimplyGridView g = this.DataGridView as SimplyGridView;

            //image in balloon if data property name empty and tooltip text is not empty.
            //Set it before painting the cell content.
            System.Drawing.Image ballonImg = null;


            //We need to make this grid support coloring for each column and each row.
            if (rowIndex >= 0 && rowIndex < this.DataGridView.Rows.Count &&
                (this.DataGridView as SimplyGridView).ColorSchema != null)
                g.ColorSchema.ApplySchema(rowIndex, cellStyle, column);

            // Drill info adjusts this cell's padding before the base paint lays out the text.
            if (simpleColumn.ColumnDrillInfo != null)
                simpleColumn.ColumnDrillInfo.SetPadding(this.Style, column, rowIndex, cellBounds);

            //First cell doesn't have edit message event, so let's skip this event by checking the row index
            if (rowIndex >= 0 && rowIndex < this.DataGridView.Rows.Count)
            {
                // Set True/False state color setting of current row.
                TextColumn tCol = this.OwningColumn as TextColumn;
                if (tCol != null && !string.IsNullOrEmpty(tCol.StateDataPropertyName))
                {
                    // The state property must be a bool on the row item. Otherwise the cast throws
                    // during paint.
                    if (GetStateDataValue(this.DataGridView as SimplyGridView,rowIndex,tCol.StateDataPropertyName))
                    {
                        // Written to the cell's own Style, so the colours persist after paint
                        // until the next state check.
                        this.Style.ForeColor = tCol.TrueStateColor;
                        this.Style.SelectionForeColor = tCol.TrueStateColor;
                        this.Style.BackColor = tCol.TrueStateBackColor;
                    }
                    else
                    {
                        this.Style.ForeColor = tCol.FalseStateColor;
                        this.Style.SelectionForeColor = tCol.FalseStateColor;
                        this.Style.BackColor = tCol.FalseStateBackColor;
                        // The tooltip is set only in the false state and not cleared in the true
                        // state.
                        this.ToolTipText = tCol.FalseStateText;
                        if (tCol.FalseStateIcon != null)
                            ballonImg = tCol.FalseStateIcon;
                    }
                }
            }

            base.Paint(graphics, clipBounds, cellBounds,
                             rowIndex, cellState, value,
                             CustomizeFomattedValue(graphics, cellBounds, formattedValue, cellStyle),
                             errorText,
                             cellStyle,
                             advancedBorderStyle,
                             paintParts);

            // spezial paint support for investigation columns
            if (simpleColumn.ColumnDrillInfo != null)
                simpleColumn.ColumnDrillInfo.Paint(graphics, clipBounds, cellBounds, column, rowIndex);

            //Custimized image in balloon if data property name empty and tooltip text is not empty.
            //
            if (!string.IsNullOrEmpty(this.ToolTipText) && ballonImg != null)
            {
                graphics.DrawImage(ballonImg,
                                    new Rectangle(cellBounds.X + 2,
                                    cellBounds.Y + (cellBounds.Height - ballonImg.Height) / 2, 
                                    ballonImg.Width,
                                    ballonImg.Height));
            }
        }

        /// <summary>
        /// Null or DBNull is stored as "" for string or unknown properties, as 0 for int
        /// properties, and unchanged otherwise. That way a cleared cell never stores null in a
        /// string or int field.
        /// </summary>
        protected override bool SetValue(int rowIndex, object value)
        {
            try
            {
				if (m_convertmethod == null)
				{
					if (value != null && !(value is DBNull))
						return base.SetValue(rowIndex, value);

					TextColumn tc = this.OwningColumn as TextColumn;
					if (tc != null)
					{
						object rowData = tc.DataGridView.Rows[rowIndex].DataBoundItem;
						// Throws when there is no bound item. The catch below then stores the raw
						// value.
						PropertyInfo pi = rowData.GetType().GetProperty(tc.DataPropertyName);
						if (pi == null || pi.PropertyType == typeof(string))
							return base.SetValue(rowIndex, ""); //if it is not a reader write another value will be writen.
						else if (pi.PropertyType == typeof(Int32))
							return base.SetValue(rowIndex, 0);
						else
							return base.SetValue(rowIndex, value);
					}
				}
				else
				{
                    // A null value converts from "". Other values convert from GetStringToConvert.
                    return base.SetValue(rowIndex, m_convertmethod(value == null ? "" : this.GetStringToConvert(value)));
				}
            }
            catch
            {
                // On any failure, including a converter error, the raw value is stored without
                // conversion.
                return base.SetValue(rowIndex, value); 
            }

            // Reached only when a null value is set in a column that is not a TextColumn, and then
            // nothing is stored.
            return false;
        }

		protected virtual string GetStringToConvert(object value)
		{
			return value.ToString();
		}

        #region Virtual Functions

        /// <summary>
        /// Customizet the display string. : Ex. If you wanna modify the currency format in Sales Order.
        /// </summary>
        /// <param name="formattedValue"></param>
        /// <returns></returns>
        protected virtual object CustomizeFomattedValue(Graphics graphics, Rectangle cellBounds, object formattedValue, DataGridViewCellStyle cellStyle)
        {
            return formattedValue;
        }
        #endregion Virtual Functions
        /// <summary>
        /// Reads a bool property from the row item, and returns false when there is no name, no
        /// row, or the header row (-1).
        /// </summary>
        private bool GetStateDataValue(SimplyGridView simplyGridView, int rowIndex, string stateDataPropertyName)
        {
            if (string.IsNullOrEmpty(stateDataPropertyName))
                return false;

            //First cell doesn't have edit message event, so let's skip this event by checking the row index
            if (rowIndex == -1)
                return false;
            else
            {
                object row = simplyGridView.GetLineByIndex(rowIndex);
                if (row == null)
                    return false;

                Type type = row.GetType();
                PropertyInfo _pi = type.GetProperty(stateDataPropertyName);
                // Throws if the property is missing or not a bool.
                return (bool)(_pi.GetValue(row, null));
            }
        }
    }
}
