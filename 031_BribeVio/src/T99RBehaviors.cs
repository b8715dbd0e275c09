/*
 * Defines the drop zone behaviors for the MainWindow1099R window. The simple behavior links one
 * column per box, asks before it replaces an existing link and makes its edits through
 * T99RMappingSupport. The three state behaviors hand each drop to T99RStateMappingDialog with a
 * property name, a caption and a flag that is true only for the state ID box, and return whatever
 * that dialog returns. They share an identical GetLinkText that lists every linked column name.
 * All four open T99RRemoveMappingsDialog, owned by the main window, to manage mappings.
 */
using System.Collections.Generic;
using System.Linq;

using Bratalin.NuForms.Payees;
using System.Windows;

namespace BribeVio
{
    public class T99RSimpleSingleColumnBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn ( DropZoneBox dropZoneBox, ImportColumn importColumn )
        {
            // Each drop zone box only supports one column being assigned to it, so if there is already one assigned,
            // ask the user if they want to replace it.
            if( dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0 )
            {
                EmployeePropertyColumnMappings item = dropZoneBox.ViewModel.EmployeePropertyMappings[0];

                // If the first mapping has no columns there is nothing to lose, so the box is
                // cleared without a prompt.
                if( item.ImportColumns.Count > 0 )
                {
                    // Only the first mapping's first column is named in the prompt; answering No
                    // returns false and leaves every mapping in place.
                    if( MessageBox.Show ( string.Format ( "This operation will replace the currently linked column, \"{0}\", with the dropped column \"{1}\".  Continue?",
                                            item.ImportColumns[0].ColumnName, importColumn.ColumnName ), "Box Already Linked", MessageBoxButton.YesNo, MessageBoxImage.Exclamation ) == MessageBoxResult.No )
                        return false;
                }

                T99RMappingSupport.ClearEmployeePropertyMappings ( dropZoneBox );
            }

            // The replacement mapping targets the box's SimplePropertyName and starts with an
            // empty column list that AddColumnToMapping fills.
            EmployeePropertyColumnMappings epm = new EmployeePropertyColumnMappings ( )
                            {
                                PropertyPath = dropZoneBox.ViewModel.SimplePropertyName,
                                ImportColumns = new List<ImportColumn>( ),
                            };

            // The mapping is listed on the box before the column is added, so the support call
            // already sees it in the box.
            dropZoneBox.ViewModel.EmployeePropertyMappings.Add ( epm );

            T99RMappingSupport.AddColumnToMapping ( dropZoneBox, epm, importColumn );

            // True tells the caller the column was linked.
            return true;
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            T99RRemoveMappingsDialog dialog = new T99RRemoveMappingsDialog();
            dialog.Owner = MainWindow1099R.Instance;
            dialog.ShowDialog ( dropZoneBox );
        }
    }

    public class T99RStateIdBehavior : BehaviorBase, IDropZoneBehavior
    {
        /// <summary>
        /// The dialog decides the mapping, and its result is returned unchanged.
        /// </summary>
        public override bool MapColumn ( DropZoneBox dropZoneBox, ImportColumn importColumn )
        {
            T99RStateMappingDialog dialog = new T99RStateMappingDialog();
            dialog.Owner = MainWindow1099R.Instance;
            return dialog.ShowDialog ( dropZoneBox, importColumn, "StateId", "State ID", true );
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            T99RRemoveMappingsDialog dialog = new T99RRemoveMappingsDialog();
            dialog.Owner = MainWindow1099R.Instance;
            dialog.ShowDialog ( dropZoneBox );
        }

        protected override string GetLinkText ( DropZoneBox dropZoneBox )
        {
            // Empty text for no mappings, or for a single mapping with no columns.
            if( dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 ||
                (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 && dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0) )
            {
                return "";
            }
            else
            {
                string linkText = "";
                // Joins every column name of every mapping, in list order, with CRLF breaks;
                // mappings [A, B] and [C] give A, B and C on three lines. Two empty mappings reach
                // this branch and still yield empty text.
                foreach( EmployeePropertyColumnMappings epm in dropZoneBox.ViewModel.EmployeePropertyMappings )
                    foreach( ImportColumn col in epm.ImportColumns )
                    {
                        // The separator goes only before the second and later names, so there is
                        // no leading or trailing break.
                        if (linkText != "")
                        {
                            linkText += "\r\n";
                        }
                        linkText += col.ColumnName;
                    }

                return linkText;
            }
        }
    }

    public class T99RStateWagesBehavior : BehaviorBase, IDropZoneBehavior
    {
        /// <summary>
        /// Uses the same dialog as the state ID box, with the flag set to false.
        /// </summary>
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            T99RStateMappingDialog dialog = new T99RStateMappingDialog();
            dialog.Owner = MainWindow1099R.Instance;
            return dialog.ShowDialog(dropZoneBox, importColumn, "Wages", "Wages", false);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            T99RRemoveMappingsDialog dialog = new T99RRemoveMappingsDialog();
            dialog.Owner = MainWindow1099R.Instance;
            dialog.ShowDialog(dropZoneBox);
        }

        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            // Same empty-text rule as the state ID box.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 ||
                (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 && dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0))
            {
                return "";
            }
            else
            {
                string linkText = "";
                foreach (EmployeePropertyColumnMappings epm in dropZoneBox.ViewModel.EmployeePropertyMappings)
                    foreach (ImportColumn col in epm.ImportColumns)
                    {
                        if (linkText != "")
                        {
                            linkText += "\r\n";
                        }
                        linkText += col.ColumnName;
                    }

                return linkText;
            }
        }
    }

    public class T99RStateWithheldBehavior : BehaviorBase, IDropZoneBehavior
    {
        /// <summary>
        /// Withheld amounts use the same dialog with the flag false and the caption Income Tax.
        /// </summary>
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            T99RStateMappingDialog dialog = new T99RStateMappingDialog();
            dialog.Owner = MainWindow1099R.Instance;
            return dialog.ShowDialog(dropZoneBox, importColumn, "Withheld", "Income Tax", false);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            // Create and show the dialog.
            T99RRemoveMappingsDialog dialog = new T99RRemoveMappingsDialog();
            dialog.Owner = MainWindow1099R.Instance;
            dialog.ShowDialog(dropZoneBox);
        }

        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 ||
                (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 && dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0))
            {
                return "";
            }
            else
            {
                string linkText = "";
                // Builds the same CRLF-separated list of linked column names.
                foreach (EmployeePropertyColumnMappings epm in dropZoneBox.ViewModel.EmployeePropertyMappings)
                    foreach (ImportColumn col in epm.ImportColumns)
                    {
                        if (linkText != "")
                        {
                            linkText += "\r\n";
                        }
                        linkText += col.ColumnName;
                    }

                return linkText;
            }
        }
    }
}
