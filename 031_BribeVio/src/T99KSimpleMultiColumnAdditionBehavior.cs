/*
 * Lets one drop zone on the T99K screens build a single Addition mapping from several import
 * columns. MapColumn reuses the box's first mapping, or on the first drop creates one with the
 * box's simple property name, then appends the column through T99KMappingSupport.
 * ShowManageMappingsDialog opens T99KRemoveMappingsDialog over MainWindow1099K.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    //addin:MappingToolAddIn
    //Summary:T99KSimpleMultiColumnAdditionBehavior works with a simple textbox to map multiple import columns to a single data field using addition of values
    public class T99KSimpleMultiColumnAdditionBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            EmployeePropertyColumnMappings existingEmployeePropertyColumnMapping = null;

            // Only the first mapping is reused. Drops of A and then B both go to
            // AddColumnToMapping against that one mapping.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                existingEmployeePropertyColumnMapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
            }
            else
            {
                existingEmployeePropertyColumnMapping = new EmployeePropertyColumnMappings();
                // The Addition type is set only when this method creates the mapping. A reused
                // mapping keeps its own type.
                existingEmployeePropertyColumnMapping.DataSourceType = DataSourceType.Addition;
                existingEmployeePropertyColumnMapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
                existingEmployeePropertyColumnMapping.ImportColumns = new List<ImportColumn>();

                dropZoneBox.ViewModel.EmployeePropertyMappings.Add(existingEmployeePropertyColumnMapping);
            }

            // There is no prompt and no clearing step, so every drop returns true.
            T99KMappingSupport.AddColumnToMapping(dropZoneBox, existingEmployeePropertyColumnMapping, importColumn);

            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            T99KRemoveMappingsDialog dlg = new T99KRemoveMappingsDialog();

            dlg.Owner = MainWindow1099K.Instance;

            dlg.ShowDialog(dropZoneBox);
        }
    }
}
