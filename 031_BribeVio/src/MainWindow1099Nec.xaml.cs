/*
 * Edits the column mappings of a drop zone box for the MainWindow1099Nec window. All column
 * additions and removals funnel into _resetInterface, which sets the column's IsMapped flag from
 * every sibling box and raises the box's mappings-changed notification. Unless the initial load is
 * in progress, it also flags the mapping as unsaved and refreshes the grid. Clearing and mapping
 * removal are built from single-column removals, so the refresh runs once per column.
 */
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
	public static class T99NecMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// Removing the mapping at index 0 shrinks the list, so repeated calls empty it.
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
			// Throws unless exactly one column in the mapping carries this name.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Columns go one at a time, always from index 0, so each one's IsMapped flag is
			// recomputed before the empty mapping is detached from the box.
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

				// IsMapped is true if any DropZoneBox child of this box's parent has a mapping
				// with a column of the same name. An added column is normally found in this box,
				// while a removed one may still be found in another.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// During the initial load the mapping is not flagged unsaved and the grid is not
			// refreshed.
			if (!MainWindow1099Nec.Instance.m_bInitialLoadInProgress)
			{
				MainWindow1099Nec.Instance.SetMappingNotSaved();
				MainWindow1099Nec.Instance.RefreshGrid();
			}
		}
	}
}
