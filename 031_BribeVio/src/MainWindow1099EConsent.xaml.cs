/*
 * Edits the column mappings held by a drop zone box and keeps the MainWindow1099EConsent window in
 * step. Every column add or remove goes through _resetInterface, which recomputes that column's
 * IsMapped flag across sibling boxes and raises the box's mappings-changed notification. Once the
 * initial load has finished, it also marks the mapping unsaved and refreshes the grid. Clearing a
 * box removes each mapping, and removing a mapping first removes its columns one by one, so each
 * column gets its own refresh.
 */
using Bratalin.NuForms.DelimitedImporter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
	public static class T99EConsentMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// Item 0 is always taken because RemoveMapping deletes it from this list, so the loop
			// ends when the list is empty.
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
			// Single throws if no column, or more than one column, in this mapping has the given
			// name.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Each pass removes item 0 through RemoveColumnFromMapping, which shrinks the list and
			// refreshes that column's state before the mapping itself is dropped.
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

				// The column counts as mapped while any box under the same parent still links it
				// by name; removing it from one of two linking boxes leaves IsMapped true.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// While m_bInitialLoadInProgress is set, changes neither mark the mapping unsaved nor
			// refresh the grid, though the notification above still fires.
			if (!MainWindow1099EConsent.Instance.m_bInitialLoadInProgress)
			{
				MainWindow1099EConsent.Instance.SetMappingNotSaved();
				MainWindow1099EConsent.Instance.RefreshGrid();
			}
		}
	}
}
