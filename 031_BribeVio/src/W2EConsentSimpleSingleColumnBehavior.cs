/*
 * Single-column behavior for W2EConsent boxes: a drop replaces whatever the box was linked to.
 * When a column is already present, the user must confirm first. The mappings are then passed to
 * ClearEmployeePropertyMappings, and one fresh mapping on the box's simple property is added that
 * holds only the dropped column. Clicks open the W2EConsent remove dialog.
 */
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    public class W2EConsentSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                EmployeePropertyColumnMappings epm = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
                // Only the first mapping's first column is named in the prompt. When that mapping
                // has no columns there is no prompt, but the clear call still runs.
                if (epm.ImportColumns.Count > 0)
                {
                    var result = MessageBox.Show(string.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?",
                        epm.ImportColumns[0].ColumnName, importColumn.ColumnName),
                        "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.No)
                    {
                        // Returning false leaves the existing link untouched and the drop
                        // unaccepted.
                        return false;
                    }
                }
                W2EConsentMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
            }

            // The new mapping gets no explicit DataSourceType, unlike the Addition mappings
            // created elsewhere.
            EmployeePropertyColumnMappings mapping = new EmployeePropertyColumnMappings();
            mapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
            mapping.ImportColumns = new List<ImportColumn>();
            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(mapping);
            W2EConsentMappingSupport.AddColumnToMapping(dropZoneBox, mapping, importColumn);
            return true;
        }
        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new W2EConsentRemoveMappingsDialog();
            // Owned by MainWindowW2EConsent rather than MainWindowW2, unlike the other behaviors.
            removeMappingsDialog.Owner = MainWindowW2EConsent.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
        }
    }
}
