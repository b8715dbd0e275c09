/*
 * Lets the user type a free-form Box 14 code for a dropped import column and records the column
 * under that code's property path. ShowDialog stores the drop zone and column, focuses the code
 * box and blocks. txtBox14Code_TextChanged ties the OK button to whether text is present.
 * cmdOK_Click reuses or creates an Addition mapping for the path and adds the column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    public partial class Box14MappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;

        public Box14MappingDialog()
        {
            InitializeComponent();
        }

        public Boolean ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;

            lblCaption.Text = String.Format(lblCaption.Text, droppedColumn.ColumnName);

            txtBox14Code.Focus();

            return ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            string propertyPath = _getPropertyPath(txtBox14Code.Text, "Value");

            // If there is an existing mapping with that property path, use it

            EmployeePropertyColumnMappings existingMapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();
            if (existingMapping == null)
            {
                // Create a new mapping
                existingMapping = new EmployeePropertyColumnMappings { DataSourceType = DataSourceType.Addition, ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(existingMapping);
            }

            MappingSupport.AddColumnToMapping(m_dropZone, existingMapping, m_droppedColumn);

            // Setting DialogResult to true also closes the modal window.
            DialogResult = true;

        }

        private string _getPropertyPath(string box14Code, string propertyName)
        {
            // '/' separates the bracketed key from the property name in the path, so slashes in
            // the code become '|'. For example, "A/B" gives "Box14Items[Code=A|B]/Value".
            box14Code = box14Code.Replace('/', '|');

            return "Box14Items[Code=" + box14Code + "]/" + propertyName;
        }
        
        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void txtBox14Code_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any character enables OK and clearing the box disables it; text made only of spaces
            // still counts as present.
            if (txtBox14Code.Text.Length > 0)
                cmdOK.IsEnabled = true;
            else
                cmdOK.IsEnabled = false;
        }
    }
}
