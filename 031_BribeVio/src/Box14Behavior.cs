/*
 * Box14 drop-zone behavior with the same shape as Box12's: a Box14 mapping dialog decides each
 * drop, and clicks open the shared remove dialog. The caption lists column names one per line.
 */
using System;
using System.Linq;
using System.Windows;

namespace BribeVio
{
    public class Box14Behavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            var mappingDialog = new Box14MappingDialog();
            mappingDialog.Owner = MainWindowW2.Instance;
            // The dialog's bool result is passed straight back as MapColumn's success.
            return mappingDialog.ShowDialog(dropZoneBox, importColumn);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new RemoveMappingsDialog();
            removeMappingsDialog.Owner = MainWindowW2.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
        }

        /// <summary>
        /// CRLF-joins every column of every mapping, so [A] and [B,C] give "A\r\nB\r\nC". The first
        /// branch only short-cuts the empty cases; several empty mappings still yield "" through
        /// the loop.
        /// </summary>
        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            string linkText = "";
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0 || (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 && dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0))
            {
                linkText = "";
            }
            else
            {
                foreach (EmployeePropertyColumnMappings epcm in dropZoneBox.ViewModel.EmployeePropertyMappings)
                {
                    foreach (ImportColumn importCol in epcm.ImportColumns)
                    {
                        if (linkText != "")
                        {
                            linkText += "\r\n";
                        }
                        linkText += importCol.ColumnName;
                    }
                }
            }
            return linkText;
        }
    }
}
