/*
 * Links any number of dropped import columns to one simple drop zone box on MainWindow1099Misc.
 * All of them go into a single mapping, whose path is the box's SimplePropertyName and whose type
 * is DataSourceType.Addition. That mapping is created on the first drop and reused on later drops.
 * T99MiscMappingSupport attaches each column, and T99MiscRemoveMappingsDialog handles removal.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace BribeVio
{
    public class T99MiscSimpleMultiColumnAdditionBehavior : BehaviorBase, IDropZoneBehavior
    {
        #region IDropZoneBehavior

        override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            EmployeePropertyColumnMappings mapping = null;
            // Only the first mapping is reused. Its DataSourceType is not reset here, so a box
            // that already has a mapping keeps that mapping's type.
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
                // The new mapping is stored on the box before the column is attached, so the next
                // drop finds it at index 0.
                dropZoneBox.ViewModel.EmployeePropertyMappings.Add(mapping);
            }
            T99MiscMappingSupport.AddColumnToMapping(dropZoneBox, mapping, importColumn);

            // Always true: unlike the single-column behaviour, nothing here asks the user to
            // confirm.
            return true;
        }


        override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            new T99MiscRemoveMappingsDialog { Owner = MainWindow1099Misc.Instance }.ShowDialog(dropZoneBox);
        }

        #endregion
    }
}
