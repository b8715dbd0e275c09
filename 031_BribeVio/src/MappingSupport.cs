/*
 * Keeps the column-to-property mappings of drop zone boxes in step with the import column list and
 * MainWindowW2. Adding or removing a column edits the mapping's ImportColumns and then runs the
 * shared reset step. That step recomputes the column's IsMapped flag, raises the box's change
 * event and, outside the initial load, marks the mapping unsaved and refreshes the grid.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public static class MappingSupport
    {
        public static void ClearEmployeePropertyMappings ( DropZoneBox dropZoneBox)
        {
            // Always takes index 0, since RemoveMapping deletes that entry and the list shrinks by
            // one each pass.
            while( dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0 )
                RemoveMapping ( dropZoneBox, dropZoneBox.ViewModel.EmployeePropertyMappings[0] );
        }

        public static void AddColumnToMapping ( DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, ImportColumn columnToAdd )
        {
            mapping.ImportColumns.Add ( columnToAdd );
            _resetInterface ( dropZoneBox, columnToAdd );
        }

        public static void RemoveColumnFromMapping (  DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, string columnToRemove )
        {
            // Single throws when no column in this mapping has that name, or when more than one
            // does.
            ImportColumn importColumn = mapping.ImportColumns.Where ( ic => ic.ColumnName == columnToRemove ).Single ( );

            mapping.ImportColumns.Remove(importColumn);

            _resetInterface ( dropZoneBox, importColumn );
        }

        public static void RemoveMapping ( DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping )
        {
            // Columns leave one at a time so IsMapped is recomputed for each before the mapping
            // itself is dropped.
            while( mapping.ImportColumns.Count > 0 )
                RemoveColumnFromMapping ( dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName );

            dropZoneBox.ViewModel.EmployeePropertyMappings.Remove ( mapping );
        }

        private static void _resetInterface ( DropZoneBox dropZoneBox, ImportColumn affectedColumn )
        {
            // Update the IsMapped flag on the column listing.
            if( affectedColumn != null )
            {
                // True while any DropZoneBox under the same parent still holds a column of this
                // name, so "SSN" linked in two boxes stays mapped after removal from one.
                affectedColumn.IsMapped = dropZoneBox.Parent.FindChildren<DropZoneBox>( ).Where( dzb=> dzb.ViewModel.EmployeePropertyMappings.Where ( epm => epm.ImportColumns.Where( ic => ic.ColumnName == affectedColumn.ColumnName ).Any()).Any()).Any();
            }

            // Fire dictionary change event.
            dropZoneBox.FireMappingsChanged();

            if( !MainWindowW2.Instance.m_bInitialLoadInProgress )
            {
                MainWindowW2.Instance.SetMappingNotSaved ( );
                MainWindowW2.Instance.RefreshGrid();
            }
        }
    }
}
