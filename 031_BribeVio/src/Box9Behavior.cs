/*
 * Box9 behavior maps drops directly, with no dialog. Every dropped column goes into one
 * Addition-type mapping on the box's simple property, created on the first drop and reused
 * afterwards.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    public class Box9Behavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            EmployeePropertyColumnMappings mapping = null;
            // Only the first mapping is reused; any later mappings are never added to here.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                mapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
            }
            else
            {
                // Created with an empty column list and added to the box before the column is
                // attached.
                mapping = new EmployeePropertyColumnMappings();
                mapping.DataSourceType = DataSourceType.Addition;
                mapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
                mapping.ImportColumns = new List<ImportColumn>();
                dropZoneBox.ViewModel.EmployeePropertyMappings.Add(mapping);
            }

            MappingSupport.AddColumnToMapping(dropZoneBox, mapping, importColumn);

            // Always reports success, so every drop that reaches MapColumn is accepted.
            return true;
        }
        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new RemoveMappingsDialog();
            removeMappingsDialog.Owner = MainWindowW2.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
        }
    }
}
