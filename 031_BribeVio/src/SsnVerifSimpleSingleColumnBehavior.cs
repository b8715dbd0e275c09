/*
 * Maps one import column to a simple property for the SSN verification screens. It follows the
 * single-column flow: confirm before replacing a linked column, clear, then add a fresh mapping.
 * It uses SsnVerifMappingSupport and opens SsnVerifRemoveMappingsDialog over MainWindow1099Nec.
 */
using Bratalin.NuForms.DelimitedImporter;
using System.Collections.Generic;
using System.Windows;

namespace BribeVio
{
    //addin:MappingToolAddIn
    //Summary:SsnVerifSimpleSingleColumnBehavior works with a simple textbox to map a single import column to a single data field
    public class SsnVerifSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                EmployeePropertyColumnMappings existingEmployeePropertyColumnMapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

                // The warning is shown only if the first mapping already has a column. An empty
                // first mapping is cleared without asking.
                if (existingEmployeePropertyColumnMapping.ImportColumns.Count > 0)
                {
                    if (MessageBox.Show(string.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?", existingEmployeePropertyColumnMapping.ImportColumns[0].ColumnName, importColumn.ColumnName), "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        // Returning false on No leaves the mappings untouched, because clearing
                        // has not yet run.
                        return false;
                    }
                }

                // This clear must come before the Add below, or it would also act on the new
                // mapping.
                SsnVerifMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
            }

            // No DataSourceType is assigned here, unlike the addition behaviors.
            EmployeePropertyColumnMappings EmployeePropertyColumnMapping = new EmployeePropertyColumnMappings();
            EmployeePropertyColumnMapping.PropertyPath = dropZoneBox.ViewModel.SimplePropertyName;
            EmployeePropertyColumnMapping.ImportColumns = new List<ImportColumn>();

            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(EmployeePropertyColumnMapping);

            // The column is attached only after the mapping is already in the view model's list.
            SsnVerifMappingSupport.AddColumnToMapping(dropZoneBox, EmployeePropertyColumnMapping, importColumn);

            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            SsnVerifRemoveMappingsDialog dlg = new SsnVerifRemoveMappingsDialog();

            dlg.Owner = MainWindow1099Nec.Instance;

            dlg.ShowDialog(dropZoneBox);
        }
    }
}
