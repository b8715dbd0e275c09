/*
 * Links a dropped import column to a drop zone box that keeps only one column, making its edits
 * through TinVerifMappingSupport. If the box is already linked, the user confirms the replacement;
 * answering No returns false and changes nothing. On confirmation the box's mappings are cleared
 * and a fresh mapping for its simple property is added and given the column. The manage-mappings
 * action opens TinVerifRemoveMappingsDialog owned by MainWindow1099Nec.
 */
using System.Collections.Generic;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public class TinVerifSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            // Each drop zone box only supports one column being assigned to it, so if there is already one assigned,
            // ask the user if they want to replace it.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                EmployeePropertyColumnMappings item = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

                // An existing mapping without columns is cleared with no prompt.
                if (item.ImportColumns.Count > 0)
                {
                    if (MessageBox.Show(string.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?",
                                            item.ImportColumns[0].ColumnName, importColumn.ColumnName), "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
                        return false;
                }

                TinVerifMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
            }

            EmployeePropertyColumnMappings epm = new EmployeePropertyColumnMappings()
            {
                PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
                ImportColumns = new List<ImportColumn>(),
            };

            // The mapping is added to the box before the column, so the support call sees it
            // already in the box.
            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(epm);

            TinVerifMappingSupport.AddColumnToMapping(dropZoneBox, epm, importColumn);

            // Returns true once the column is linked.
            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            TinVerifRemoveMappingsDialog dialog = new TinVerifRemoveMappingsDialog();
            dialog.Owner = MainWindow1099Nec.Instance;
            dialog.ShowDialog(dropZoneBox);
        }
    }
}
