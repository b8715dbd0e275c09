/*
 * Edits the column mappings of drop zone boxes for MainWindowSsnVerif and keeps each import
 * column's IsMapped flag current. Every add or remove of a column ends in _resetInterface. That
 * method checks all sibling boxes and fires the box's mappings-changed event. Unless the initial
 * load is running, it also flags the mapping as unsaved and refreshes the grid.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class SsnVerifMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // Index 0 is reused on each pass because RemoveMapping takes that mapping out of the
            // list.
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
            // Throws if the name matches no column of this mapping, or more than one.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).Single();

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }

        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Emptying the mapping through RemoveColumnFromMapping, rather than dropping it whole,
            // resets each column's IsMapped flag.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // Searches every DropZoneBox child of the box's parent; the flag is false only
                // when none of their mappings has a column with this name.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // While the initial load runs, only the flag and the event are updated.
            if (!MainWindowSsnVerif.Instance.m_bInitialLoadInProgress)
            {
                MainWindowSsnVerif.Instance.SetMappingNotSaved();
                MainWindowSsnVerif.Instance.RefreshGrid();
            }
        }
    }
}
