/*
 * Adds and removes import columns on the mappings of drop zone boxes for MainWindow1099Div. After
 * each single-column change, _resetInterface recomputes that column's IsMapped flag across sibling
 * boxes and raises the box's change event. Outside the initial load, it also tells the window that
 * the mapping is unsaved and refreshes the grid. Clearing a box empties each mapping column by
 * column and then removes the mapping.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class T99DivMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // Works from the front: RemoveMapping deletes the entry at index 0, so the count falls
            // to zero.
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
            // Single throws unless exactly one column in this mapping carries the name.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).Single();

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }

        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Always passes the first remaining column's name, and each call removes one column.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // Looks through every DropZoneBox under the same parent; any mapping still holding
                // a column of this name keeps the flag true.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // The initial load leaves the saved state and the grid alone.
            if (!MainWindow1099Div.Instance.m_bInitialLoadInProgress)
            {
                MainWindow1099Div.Instance.SetMappingNotSaved();
                MainWindow1099Div.Instance.RefreshGrid();
            }
        }
    }
}
