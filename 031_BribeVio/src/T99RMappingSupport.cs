/*
 * Handles the column mappings of a drop zone box for the MainWindow1099R window. Column additions
 * and removals both call _resetInterface, which resets the column's IsMapped flag from every box
 * sharing the parent and fires the box's mappings-changed notification. If no initial load is
 * under way, it also flags the mapping unsaved and refreshes the grid. Clearing and mapping
 * removal are composed of single-column removals, so the refresh happens once for each column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;

namespace BribeVio
{
	public static class T99RMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// RemoveMapping drops the mapping at index 0, so repeating it empties the list.
			while (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
			{
				RemoveMapping(dropZoneBox, dropZoneBox.ViewModel.EmployeePropertyMappings[0]);
			}
		}

		public static void AddColumnToMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, ImportColumn columnToAdd)
		{
			mapping.ImportColumns.Add(columnToAdd);
			_resetInterface(dropZoneBox, columnToAdd);
		}

		public static void RemoveColumnFromMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping, string columnToRemove)
		{
			// Single throws when no column, or more than one, in the mapping has this name.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Columns are removed from index 0 until none remain; only then is the mapping
			// detached from the box.
			while (mapping.ImportColumns.Count > 0)
			{
				RemoveColumnFromMapping(dropZoneBox, mapping, mapping.ImportColumns[0].ColumnName);
			}

			dropZoneBox.ViewModel.EmployeePropertyMappings.Remove(mapping);
		}

		private static void _resetInterface(DropZoneBox dropZoneBox, ImportColumn affectedColumn)
		{
			if (affectedColumn != null)
			{
				var affectedColumnName = affectedColumn.ColumnName;

				// IsMapped is true while any DropZoneBox under the same parent still has a mapping
				// with a column of this name.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// Suppressed during the initial load, so loading does not mark the mapping unsaved or
			// refresh the grid.
			if (!MainWindow1099R.Instance.m_bInitialLoadInProgress)
			{
				MainWindow1099R.Instance.SetMappingNotSaved();
				MainWindow1099R.Instance.RefreshGrid();
			}
		}
	}
}
