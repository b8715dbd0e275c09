/*
 * Handles drops on a state income tax box by handing them to StateMappingDialog with the key
 * "Withheld", the label "Income Tax" and false, and returns the dialog's result.
 * ShowManageMappingsDialog opens the removal dialog over MainWindowW2. GetLinkText lists the
 * mapped column names one per line.
 */
using System.Linq;
using System.Windows;

namespace BribeVio
{
    public class StateWithheldBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            StateMappingDialog dlg = new StateMappingDialog();
            dlg.Owner = MainWindowW2.Instance;
            return dlg.ShowDialog(dropZoneBox, importColumn, "Withheld", "Income Tax", false);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            RemoveMappingsDialog dlg = new RemoveMappingsDialog();

            dlg.Owner = MainWindowW2.Instance;

            dlg.ShowDialog(dropZoneBox);
        }

        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            // && binds tighter than ||. This returns "" for zero mappings, or for one mapping
            // holding no columns.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 ||
                dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 &&
                dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0)
            {
                return "";
            }

            string s = "";

            // Builds the text by walking all mappings and their columns in order. Mappings [P] and
            // [Q] give "P\r\nQ"; no CRLF is added before the first name.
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
