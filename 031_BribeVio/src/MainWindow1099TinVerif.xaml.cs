/*
 * Maintains a drop zone box's column mappings for the MainWindowTinVerif window. Each column
 * addition or removal calls _resetInterface, which recalculates the column's IsMapped flag over
 * all sibling boxes and fires the box's mappings-changed notification. After the initial load, it
 * also marks the mapping unsaved and refreshes the grid. Clearing removes mappings one at a time,
 * and each mapping loses its columns one at a time first, so every column triggers a refresh.
 */
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
	public static class TinVerifMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// Works because each RemoveMapping call deletes the mapping at index 0.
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
			// Single fails with an exception when the name matches no column or several.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Removing item 0 each pass empties the list; the mapping is detached only after all
			// its columns are gone.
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

				// A column is marked mapped while any box sharing this box's parent still lists a
				// column with that name, so removal from one box does not clear it if another box
				// links it.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// Skipped while m_bInitialLoadInProgress is set, so loading does not mark the mapping
			// unsaved.
			if (!MainWindowTinVerif.Instance.m_bInitialLoadInProgress)
			{
				MainWindowTinVerif.Instance.SetMappingNotSaved();
				MainWindowTinVerif.Instance.RefreshGrid();
			}
		}
	}
}
