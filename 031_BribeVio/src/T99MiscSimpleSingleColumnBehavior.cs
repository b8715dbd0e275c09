/*
 * Keeps exactly one import column linked to a simple drop zone box on MainWindow1099Misc. If the
 * box already has a linked column, a Yes/No prompt asks before replacing it. On Yes, or when the
 * mappings have no columns, T99MiscMappingSupport clears all existing mappings. A fresh mapping
 * for SimplePropertyName then receives the dropped column.
 */
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99MiscSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
         {
            var mapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
            // Only the first mapping's first column is named in the prompt. If that first mapping
            // has no columns, the prompt is skipped and the box is cleared without asking.
            if (mapping.ImportColumns.Count > 0)
            {
               if (MessageBox.Show($"This operation will replace the currently linked column, \"{mapping.ImportColumns[0].ColumnName}\", with " +
                  $"the dropped column \"{importColumn.ColumnName}\".  Continue?", "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
               {
                  // Answering No leaves every existing mapping untouched and reports the drop as
                  // not mapped.
                  return false;
               }
            } 
            T99MiscMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
         }

         // No DataSourceType is set, so the new mapping keeps that property's default, unlike the
         // Addition mapping of the multi-column behaviour.
         EmployeePropertyColumnMappings newMapping = new EmployeePropertyColumnMappings
         {
            PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
            ImportColumns = new List<ImportColumn>()
         };
         dropZoneBox.ViewModel.EmployeePropertyMappings.Add(newMapping);

         T99MiscMappingSupport.AddColumnToMapping(dropZoneBox, newMapping, importColumn);

         return true;
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99MiscRemoveMappingsDialog { Owner = MainWindow1099Misc.Instance }.ShowDialog(dropZoneBox);
      }
      #endregion
   }
}
