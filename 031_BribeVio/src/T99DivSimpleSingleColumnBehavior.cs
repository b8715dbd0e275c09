/*
 * Maps one import column to a simple property on the T99Div screens. When a column is already
 * linked, the user confirms with Yes/No; the old mappings are then cleared through
 * T99DivMappingSupport and a fresh mapping receives the dropped column. ShowManageMappingsDialog
 * opens T99DivRemoveMappingsDialog, owned by MainWindow1099Div.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    //addin:MappingToolAddIn
    //Summary:T99DivSimpleSingleColumnBehavior works with a simple textbox to map a single import column to a single data field
    public class T99DivSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                EmployeePropertyColumnMappings existingEmployeePropertyColumnMapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

                // The prompt is shown only when the first mapping already holds a column. An empty
                // one is cleared silently.
                if (existingEmployeePropertyColumnMapping.ImportColumns.Count > 0)
                {
                    if (MessageBox.Show(string.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?", existingEmployeePropertyColumnMapping.ImportColumns[0].ColumnName, importColumn.ColumnName), "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        // Answering No returns false before any change, keeping the current link.
                        return false;
                    }
                }

                // Clearing precedes the Add below, so the new mapping is never passed to this
                // call.
                T99DivMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
            }

            // DataSourceType is not set on this single-column mapping.
            EmployeePropertyColumnMappings EmployeePropertyColumnMapping = new EmployeePropertyColumnMappings();
            EmployeePropertyColumnMapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
            EmployeePropertyColumnMapping.ImportColumns = new List<ImportColumn>();

            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(EmployeePropertyColumnMapping);

            // The mapping is in the view model's list before the column is attached.
            T99DivMappingSupport.AddColumnToMapping(dropZoneBox, EmployeePropertyColumnMapping, importColumn);

            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            T99DivRemoveMappingsDialog dlg = new T99DivRemoveMappingsDialog();

            dlg.Owner = MainWindow1099Div.Instance;

            dlg.ShowDialog(dropZoneBox);
        }
    }
}
