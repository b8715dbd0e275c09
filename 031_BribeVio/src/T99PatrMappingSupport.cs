/*
 * Keeps a drop zone box's column mappings for the MainWindow1099Patr window. Each column change
 * goes through _resetInterface, which recomputes the column's IsMapped flag from all boxes under
 * the same parent and raises the box's mappings-changed notification. Outside the initial load, it
 * also marks the mapping unsaved and refreshes the grid. Removing a mapping or clearing a box
 * first removes each column singly, so every column triggers a refresh.
 */
using Bratalin.NuForms.DelimitedImporter;
using Bratalin.NuForms.Payees;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
	public static class T99PatrMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// Each RemoveMapping call removes index 0, so the loop terminates when the list is
			// empty.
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
			// Throws if the mapping does not hold exactly one column with this name.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Taking index 0 each pass empties the column list before the mapping is removed from
			// the box.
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

				// The column stays flagged as mapped while any sibling box still links a column
				// with this name.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// Changes made during the initial load are not flagged unsaved and do not refresh the
			// grid.
			if (!MainWindow1099Patr.Instance.m_bInitialLoadInProgress)
			{
				MainWindow1099Patr.Instance.SetMappingNotSaved();
				MainWindow1099Patr.Instance.RefreshGrid();
			}
		}
	}
}
