/*
 * Lets one drop zone collect several import columns into a single Addition mapping whose values
 * are added together. Each dropped column is appended to the box's first mapping. On the first
 * drop, MapColumn creates that mapping with the box's simple property name as its path.
 * ShowManageMappingsDialog opens the removal dialog, owned by MainWindowW2.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    //addin:MappingToolAddIn
    //Summary:SimpleMultiColumnAdditionBehavior works with a simple textbox to map multiple import columns to a single data field using addition of values
    public class SimpleMultiColumnAdditionBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            EmployeePropertyColumnMappings existingEmployeePropertyColumnMapping = null;

            // Only the first mapping is ever reused. Dropping column A and then column B sends
            // both to AddColumnToMapping against the same mapping object.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                existingEmployeePropertyColumnMapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
            }
            else
            {
                existingEmployeePropertyColumnMapping = new EmployeePropertyColumnMappings();
                existingEmployeePropertyColumnMapping.DataSourceType = DataSourceType.Addition;
                existingEmployeePropertyColumnMapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
                existingEmployeePropertyColumnMapping.ImportColumns = new List<ImportColumn>();

                dropZoneBox.ViewModel.EmployeePropertyMappings.Add(existingEmployeePropertyColumnMapping);
            }

            // There is no prompt and nothing is cleared, so this always returns true.
            MappingSupport.AddColumnToMapping(dropZoneBox, existingEmployeePropertyColumnMapping, importColumn);

            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            RemoveMappingsDialog dlg = new RemoveMappingsDialog();

            // Setting Owner keeps the modal dialog above MainWindowW2 and makes it minimize along
            // with that window.
            dlg.Owner = MainWindowW2.Instance;

            dlg.ShowDialog(dropZoneBox);
        }
    }
}
