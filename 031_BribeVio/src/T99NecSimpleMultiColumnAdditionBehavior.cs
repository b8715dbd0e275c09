/*
 * Adds each dropped import column to one Addition mapping for a simple drop zone box on
 * MainWindow1099Nec. The mapping is created, with the box's SimplePropertyName as its path, when
 * the box has none, and is reused after that. T99NecMappingSupport attaches the column, and
 * T99NecRemoveMappingsDialog handles removal.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99NecSimpleMultiColumnAdditionBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         EmployeePropertyColumnMappings mapping = null;
         // Reuses index 0 without touching its DataSourceType, so an existing mapping keeps its
         // type.
         if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
         {
            mapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];
         }
         else
         {
            mapping = new EmployeePropertyColumnMappings
            {
               DataSourceType = DataSourceType.Addition,
               PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
               ImportColumns = new List<ImportColumn>()
            };
            dropZoneBox.ViewModel.EmployeePropertyMappings.Add(mapping);
         }
         T99NecMappingSupport.AddColumnToMapping(dropZoneBox, mapping, importColumn);

         // Always reports success; there is no prompt or cancel path.
         return true;
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99NecRemoveMappingsDialog { Owner = MainWindow1099Nec.Instance }.ShowDialog(dropZoneBox);
      }

        #endregion
    }
}
