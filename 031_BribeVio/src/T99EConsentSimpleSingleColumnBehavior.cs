/*
 * Maps a dropped import column onto a drop zone box that holds at most one column, using
 * T99EConsentMappingSupport for the edits. A drop onto a box that is already linked asks the user
 * before replacing the link. If the user declines, the box is left unchanged and the method
 * returns false. Otherwise the box is cleared, given one new mapping for its simple property, and
 * that mapping receives the column. Managing the box's mappings opens
 * T99EConsentRemoveMappingsDialog, owned by MainWindow1099EConsent.
 */
using System.Collections.Generic;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public class T99EConsentSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            // Each drop zone box only supports one column being assigned to it, so if there is already one assigned,
            // ask the user if they want to replace it.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                EmployeePropertyColumnMappings item = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

                // A mapping with no columns is cleared without asking.
                if (item.ImportColumns.Count > 0)
                {
                    if (MessageBox.Show(string.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?",
                                            item.ImportColumns[0].ColumnName, importColumn.ColumnName), "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        return false;
                }

                T99EConsentMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
            }

            EmployeePropertyColumnMappings epm = new EmployeePropertyColumnMappings()
            {
                PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
                ImportColumns = new List<ImportColumn>(),
            };

            // The mapping is in the box's list before the column is added, so anything the support
            // call reads from the box already includes it.
            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(epm);

            T99EConsentMappingSupport.AddColumnToMapping(dropZoneBox, epm, importColumn);

            // True tells the caller the column was linked.
            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            T99EConsentRemoveMappingsDialog dialog = new T99EConsentRemoveMappingsDialog();
            dialog.Owner = MainWindow1099EConsent.Instance;
            dialog.ShowDialog(dropZoneBox);
        }
    }
}
