/*
 * Maintains the drop zone box mappings for MainWindow1099Int, each a property path with a list of
 * import columns. Adding a column appends it to a mapping, and removing one takes out the single
 * column with the given name. Both paths finish in _resetInterface, which updates IsMapped from
 * all sibling boxes and fires the box's change event. After the initial load, it also marks the
 * mapping unsaved and refreshes the grid.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class T99IntMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // Index 0 is always the next mapping because RemoveMapping removes it from the list.
            while (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
                RemoveMapping(dropZoneBox, dropZoneBox.ViewModel.EmployeePropertyMappings[0]);
        }

        public static void AddColumnToMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, ImportColumn columnToAdd)
        {
            mapping.ImportColumns.Add(columnToAdd);
            _resetInterface(dropZoneBox, columnToAdd);
        }

        public static void RemoveColumnFromMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, string columnToRemove)
        {
            // Throws when the name is absent from this mapping or appears on more than one column.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).Single();

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }

        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Removing column by column lets each column's IsMapped flag be recomputed before the
            // mapping goes.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // True if any DropZoneBox under the same parent still has a mapping with a column
                // of this name.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // During the initial load the mapping is not marked unsaved and the grid is not
            // refreshed.
            if (!MainWindow1099Int.Instance.m_bInitialLoadInProgress)
            {
                MainWindow1099Int.Instance.SetMappingNotSaved();
                MainWindow1099Int.Instance.RefreshGrid();
            }
        }
    }
}
