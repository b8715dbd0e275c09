/*
 * Handles drops on a T99K state income tax box by handing them to T99KStateMappingDialog with the
 * key "Withheld", the label "Income Tax" and false, and returns the dialog's result.
 * ShowManageMappingsDialog opens T99KRemoveMappingsDialog over MainWindow1099K. GetLinkText lists
 * the mapped column names one per line.
 */
using System.Linq;
using System.Windows;

namespace BribeVio
{
    public class T99KStateWithheldBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            T99KStateMappingDialog dlg = new T99KStateMappingDialog();
            dlg.Owner = MainWindow1099K.Instance;
            return dlg.ShowDialog(dropZoneBox, importColumn, "Withheld", "Income Tax", false);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            T99KRemoveMappingsDialog dlg = new T99KRemoveMappingsDialog();

            dlg.Owner = MainWindow1099K.Instance;

            dlg.ShowDialog(dropZoneBox);
        }

        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            // && binds tighter than ||. This yields "" for no mappings, or exactly one mapping
            // without columns.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 ||
                dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 &&
                dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0)
            {
                return "";
            }

            string s = "";

            // Concatenates every column name across all mappings with CRLF between them. [P] and
            // [Q] give "P\r\nQ", with no leading line break.
            foreach (EmployeePropertyColumnMappings map in dropZoneBox.ViewModel.EmployeePropertyMappings)
            {
                foreach (ImportColumn col in map.ImportColumns)
                {
                    if (s != "")
                    {
                        s += "\r\n";
                    }

                    s += col.ColumnName;
                }
            }

            return s;
        }
    }
}
