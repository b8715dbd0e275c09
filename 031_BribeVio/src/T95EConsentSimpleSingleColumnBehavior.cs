/*
 * Drop behaviour that lets a drop zone box link to a single import column. A drop that would
 * replace an existing link asks the user first, then clears the box's mappings and builds one new
 * mapping from the box's simple property name. The manage-mappings action opens a modal
 * T95EConsentRemoveMappingsDialog owned by MainWindow1095EConsent.Instance.
 */
using Bratalin.NuForms.DelimitedImporter;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
	public class T95EConsentSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
	{
		public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
		{
			if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
			{
				var existingMapping = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

				// The question is asked only when the first mapping already has a column;
				// answering No returns false and leaves the current link in place.
				if (existingMapping.ImportColumns.Count > 0 &&
					MessageBox.Show(
						String.Format("This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?",
							existingMapping.ImportColumns[0].ColumnName,
							importColumn.ColumnName
						),
						"Box Already Linked",
						MessageBoxButton.YesNo,
						MessageBoxImage.Exclamation
					) == MessageBoxResult.No)
				{
					return false;
				}
				else
				{
					// Reached on Yes, or without asking when the first mapping holds no columns.
					T95EConsentMappingSupport.ClearEmployeePropertyMappings(dropZoneBox);
				}
			}

			// The new mapping starts empty and gets the dropped column through AddColumnToMapping
			// below.
			var mapping = new EmployeePropertyColumnMappings()
			{
				PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
				ImportColumns = new List<ImportColumn>()
			};

			dropZoneBox.ViewModel.EmployeePropertyMappings.Add(mapping);

			T95EConsentMappingSupport.AddColumnToMapping(dropZoneBox, mapping, importColumn);

			// True tells the caller the dropped column was linked.
			return true;
		}

		protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
		{
			var mmd = new T95EConsentRemoveMappingsDialog() { Owner = MainWindow1095EConsent.Instance };
			mmd.ShowDialog(dropZoneBox);
		}
	}
}
