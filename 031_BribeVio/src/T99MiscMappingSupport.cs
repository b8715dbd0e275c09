/*
 * Manages the column mappings of a drop zone box for the MainWindow1099Misc window. Adding or
 * removing a column calls _resetInterface, which derives the column's IsMapped flag from all
 * sibling boxes and fires the box's mappings-changed notification. When no initial load is
 * running, it also records the mapping as unsaved and refreshes the grid. Clearing a box and
 * removing a mapping both reduce to removing one column at a time, so each column is refreshed
 * separately.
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
	public static class T99MiscMappingSupport
	{
		public static void ClearEmployeePropertyMappings(DropZoneBox dropZoneBox)
		{
			// Index 0 is always taken because RemoveMapping deletes that mapping, shortening the
			// list each pass.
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
			// Single throws when the name matches no column or more than one in this mapping.
			ImportColumn importColumn = mapping.ImportColumns.Where((ic) => ic.ColumnName == columnToRemove).Single<ImportColumn>();
			mapping.ImportColumns.Remove(importColumn);
			_resetInterface(dropZoneBox, importColumn);
		}

		public static void RemoveMapping(DropZoneBox dropZoneBox, EmployeePropertyColumnMappings mapping)
		{
			// Each removed column is refreshed in turn; the mapping leaves the box's list only
			// once it holds no columns.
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

				// Example: if two boxes link column "A" and it is removed from one, the other
				// still matches, so IsMapped stays true.
				affectedColumn.IsMapped =
					dropZoneBox
					.Parent
					.FindChildren<DropZoneBox>()
					.Where((DropZoneBox dzb) => dzb.ViewModel.EmployeePropertyMappings.Where((epm) => epm.ImportColumns.Where((ic) => ic.ColumnName == affectedColumnName).Any()).Any())
					.Any();
			}

			dropZoneBox.FireMappingsChanged();

			// While the initial load is in progress, neither the unsaved flag nor the grid is
			// touched.
			if (!MainWindow1099Misc.Instance.m_bInitialLoadInProgress)
			{
				MainWindow1099Misc.Instance.SetMappingNotSaved();
				MainWindow1099Misc.Instance.RefreshGrid();
			}
		}
	}
}
