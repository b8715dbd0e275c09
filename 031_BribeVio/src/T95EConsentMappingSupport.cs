/*
 * Manages drop zone box mappings for MainWindow1095EConsent, where each mapping ties a property
 * path to a list of import columns. Columns are added or removed one at a time, and each change is
 * followed by _resetInterface. It recomputes the column's IsMapped flag over all boxes sharing the
 * same parent and has the box fire its change event. Once the initial load is over, it also marks
 * the mapping unsaved and refreshes the grid.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class T95EConsentMappingSupport
    {
        public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
        {
            // Ends because every RemoveMapping call removes the mapping at index 0.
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
            // The name must match exactly one column in this mapping, or Single throws.
            ImportColumn importColumn = mapping.ImportColumns.Where(ic => ic.ColumnName == columnToRemove).Single();

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface(dropZoneBox, importColumn);
        }

        public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
        {
            // Each column goes through RemoveColumnFromMapping, so its IsMapped flag is recomputed
            // before the mapping leaves the list.
            while (mapping.ImportColumns.Count > 0)
                RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
        }

        private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
        {
            // Update the IsMapped flag on the column listing.
            if (affectedColumn != null)
            {
                // A column linked to two boxes keeps IsMapped true until both links are removed.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Where(ic => ic.ColumnName == affectedColumn.ColumnName).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            // Skipped during the initial load, so loading does not mark the mapping unsaved.
            if (!MainWindow1095EConsent.Instance.m_bInitialLoadInProgress)
            {
                MainWindow1095EConsent.Instance.SetMappingNotSaved();
                MainWindow1095EConsent.Instance.RefreshGrid();
            }
        }
    }
}
