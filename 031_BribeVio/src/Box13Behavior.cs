/*
 * Box13 drop-zone behavior: drops go through a Box13 mapping dialog, clicks open the shared remove
 * dialog, and the caption shows a single column name.
 */
using System;
using System.Linq;
using System.Windows;

namespace BribeVio
{
    public class Box13Behavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            var mappingDialog = new Box13MappingDialog();
            mappingDialog.Owner = MainWindowW2.Instance;
            // The dialog's result becomes MapColumn's success.
            return mappingDialog.ShowDialog(dropZoneBox, importColumn);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new RemoveMappingsDialog();
            removeMappingsDialog.Owner = MainWindowW2.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
        }

        /// <summary>
        /// Shows only the first column of the first mapping. Further columns or mappings are left
        /// out, and an empty first mapping gives "" even if later mappings hold columns.
        /// </summary>
        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 || dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0)
            {
                return "";
            }
            return dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns[0].ColumnName;
        }
    }
}
