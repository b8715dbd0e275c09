/*
 * Keeps one import column linked to a simple drop zone box on MainWindow1099Nec. When a column is
 * already linked, the user confirms the replacement with Yes/No. Otherwise, or after Yes,
 * T99NecMappingSupport clears all mappings, and a new mapping for SimplePropertyName gets the
 * dropped column.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99NecSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
         {
            var mapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
            // Only the first column of the first mapping is checked and shown. Mappings with no
            // columns are cleared without a prompt.
            if (mapping.ImportColumns.Count > 0)
            {
               if (MessageBox.Show($"This operation will replace the currently linked column, \"{mapping.ImportColumns[0].ColumnName}\", with " +
                  $"the dropped column \"{importColumn.ColumnName}\".  Continue?", "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
               {
                  // On No, nothing is cleared and false tells the caller the drop was not mapped.
                  return false;
               }
            } 
            T99NecMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
         }

         // The mappings are always cleared before this point, so the new mapping becomes the only
         // one, at index 0; its DataSourceType stays at the default.
         EmployeePropertyColumnMappings newMapping = new EmployeePropertyColumnMappings
         {
            PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
            ImportColumns = new List<ImportColumn>()
         };
         dropZoneBox.ViewModel.EmployeePropertyMappings.Add(newMapping);

         T99NecMappingSupport.AddColumnToMapping(dropZoneBox, newMapping, importColumn);

         return true;
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99NecRemoveMappingsDialog { Owner = MainWindow1099Nec.Instance }.ShowDialog(dropZoneBox);
      }
      #endregion
   }
}
