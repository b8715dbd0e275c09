/*
 * Handles the drop zone box mappings for MainWindowW2EConsent; each mapping pairs a property path
 * with import columns. Adding and removing work one column at a time and always end in
 * _resetInterface. That method refreshes the column's IsMapped flag from all sibling boxes and
 * fires the box's change event. Outside the initial load, it also marks the mapping unsaved and
 * refreshes the grid.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class W2EConsentMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // The front mapping is removed on each pass, so the loop stops when the list is empty.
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
            // Single throws unless exactly one column in the mapping has this name.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).Single();

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }

        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Columns are removed before the mapping so each one's IsMapped flag is updated.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // Stays true while any DropZoneBox under the same parent has a mapping holding a
                // column of this name.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // During the initial load, saving state and the grid are left untouched.
            if (!MainWindowW2EConsent.Instance.m_bInitialLoadInProgress)
            {
                MainWindowW2EConsent.Instance.SetMappingNotSaved();
                MainWindowW2EConsent.Instance.RefreshGrid();
            }
        }
    }
}
