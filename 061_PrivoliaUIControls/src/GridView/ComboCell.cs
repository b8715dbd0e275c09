/*
 * A combo box cell for a ComboBoxColumn inside a SimplyGridView. Painting applies the grid's
 * colour schema and lets the column's drill info add padding and extra drawing. While the cell is
 * being edited, it hooks the editing combo box's SelectedIndexChanged. When the owning column has
 * SetOnSelectedIndexChange on, the selected item's ID is written to the row object by reflection
 * as soon as the selection changes. InitializeEditingControl must run first, because it sets the
 * cached owning column that the write-back needs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Privolia.UI.Controls.GridView
{
	/// <summary>
	/// This is a combobox in a cell of a GridView
	/// </summary>
	public class ComboCell : DataGridViewComboBoxCell
	{
        
         /// <summary>
         /// Set only in InitializeEditingControl, so it stays null until editing begins, and while
         /// it is null selection changes write nothing.
         /// </summary>
         private ComboBoxColumn m_localOwningColumn;

		/// <summary>
		/// Set the color based on the schema, and delegate to the painting to the a drillinfo if it exists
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
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
										int rowIndex, DataGridViewElementStates cellState, object value,
										object formattedValue, string errorText, DataGridViewCellStyle cellStyle,
										DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			// Both casts throw if the cell is placed in another column type or grid type.
			ComboBoxColumn column = (ComboBoxColumn)OwningColumn;
			SimplyGridView grid = (SimplyGridView)DataGridView;

            // The schema is applied only to real data rows, so the header row (-1) and indexes
            // past the row count keep the style they were given.
            if((rowIndex>=0) && (rowIndex < DataGridView.Rows.Count) && (((SimplyGridView)DataGridView).ColorSchema != null))
            grid.ColorSchema.ApplySchema(rowIndex, cellStyle, column);
            
			//the drillinfo should have its own painting implementation
			if (column.ColumnDrillInfo != null)
				column.ColumnDrillInfo.SetPadding(Style, column, rowIndex, cellBounds);

			// Padding is set before the base paint and the drill info paints after it, so its
			// drawing sits on top of the combo box.
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value,
									formattedValue, errorText, cellStyle, advancedBorderStyle,
									paintParts);

			if (column.ColumnDrillInfo != null)
				column.ColumnDrillInfo.Paint(graphics, clipBounds, cellBounds, column, rowIndex);
		}

        public override void InitializeEditingControl(Int32 rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            if(OwningColumn != null)
                m_localOwningColumn = OwningColumn as ComboBoxColumn;

            if (DataGridView.EditingControl != null)
            {
                ComboBox comboBox = DataGridView.EditingControl as ComboBox;
                if (comboBox != null)
                {
                    // The grid reuses one editing control across edits, so removing the handler
                    // before adding it keeps exactly one subscription.
                    comboBox.SelectedIndexChanged -= EditingControl_SelectedIndexChanged;
                    comboBox.SelectedIndexChanged += EditingControl_SelectedIndexChanged;
                }
            }


        }

        public override void DetachEditingControl()
        {
            // The null check on DataGridView covers a cell that has already left its grid.
            ComboBox comboBox = DataGridView == null ? null : DataGridView.EditingControl as ComboBox;
            if (comboBox != null)
                comboBox.SelectedIndexChanged -= EditingControl_SelectedIndexChanged;
            base.DetachEditingControl();
        }

        private void EditingControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both the cell's and the column's read-only state block the immediate write-back.
            if (ReadOnly)return;
            if (m_localOwningColumn != null)
            {
                if (m_localOwningColumn.ReadOnly)
                    return;
                if (m_localOwningColumn.SetOnSelectedIndexChange)
                {
                    // The editing control is shared, so the write happens only when the current
                    // cell is in this cell's column.
                    if (DataGridView != null && DataGridView.EditingControl != null &&
                        m_localOwningColumn.Index == DataGridView.CurrentCell.ColumnIndex)
                    {
                        DataGridViewComboBoxEditingControl box = DataGridView.EditingControl as DataGridViewComboBoxEditingControl;

                        // Items must be ListItemBase. The row object is found by indexing the
                        // grid's DataSource as an IList with the current row index, so the list
                        // order must match the grid rows.
                        if (box.SelectedItem != null)
                            SetValue((DataGridView.DataSource as IList)[DataGridView.CurrentCell.RowIndex], ((ListItemBase)box.SelectedItem).ID);
                    }
                }
            }
            
        }

        private void SetValue(object rowData, object value)
        {
            Type entryType = rowData.GetType();
            PropertyInfo entryProperty;
            // A non-empty UnboundDataProperty takes priority over DataPropertyName, so the ID can
            // go to a different property than the one shown.
            if (m_localOwningColumn.UnboundDataProperty != null && m_localOwningColumn.UnboundDataProperty != "")
                entryProperty = entryType.GetProperty(m_localOwningColumn.UnboundDataProperty);
            else
                entryProperty = entryType.GetProperty(m_localOwningColumn.DataPropertyName);

            // The row type must have a public property with the chosen name, otherwise
            // entryProperty is null and this call throws.
            entryProperty.SetValue(rowData, value, null);

            // Called after the property is set, so the column sees the new value.
            m_localOwningColumn.CheckIfValueChanged(rowData);
        }

        

	}
}
