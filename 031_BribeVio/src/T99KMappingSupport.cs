/*
 * Edits the import-column lists of drop zone box mappings for MainWindow1099K and keeps each
 * column's IsMapped flag in step. Column removal looks the column up by name and takes the first
 * match. Every change then goes through _resetInterface, which recomputes IsMapped across sibling
 * boxes and fires the box's change event. Outside the initial load, it also marks the mapping
 * unsaved and refreshes the grid. Clearing a box removes mapping after mapping from the front of
 * its list.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class T99KMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // RemoveMapping deletes the mapping at index 0, so the list shrinks on each pass until
            // empty.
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
            // Takes the first column in the mapping that matches the name; throws if none matches.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).First();

            // The list's Remove is given the exact object found above, so only that one column
            // leaves the mapping.
            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }
        
        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Each pass removes the first column matching the name at index 0, so the count drops
            // by one and the loop ends even when names repeat.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // Searches every DropZoneBox child of the parent; a column of this name in any of
                // their mappings keeps the flag true.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // The initial load changes only the flag and fires the event.
            if (!MainWindow1099K.Instance.m_bInitialLoadInProgress)
            {
                MainWindow1099K.Instance.SetMappingNotSaved();
                MainWindow1099K.Instance.RefreshGrid();
            }
        }
    }
}
