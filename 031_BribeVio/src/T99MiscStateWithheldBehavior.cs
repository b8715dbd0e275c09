/*
 * Handles the state income tax withheld drop zone box on MainWindow1099Misc. A dropped column is
 * mapped by T99MiscStateMappingDialog with the key "Withheld", the label "Income Tax" and the flag
 * false, and the dialog's bool is returned unchanged. T99MiscRemoveMappingsDialog manages existing
 * mappings, and the link text lists their column names.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99MiscStateWithheldBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         var mapDialog = new T99MiscStateMappingDialog { Owner = MainWindow1099Misc.Instance };
         // The dialog decides whether a mapping is made; this method only passes its result back.
         return mapDialog.ShowDialog(dropZoneBox, importColumn, "Withheld",
            "Income Tax", false);
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99MiscRemoveMappingsDialog { Owner = MainWindow1099Misc.Instance }.ShowDialog(dropZoneBox);
      }
 
      override protected String GetLinkText(DropZoneBox dropZoneBox)
      {
         // Returns "" when the box has no mappings or one mapping with no columns. Otherwise every
         // column name is joined with CRLF, so mappings holding [A] and [B, C] give "A\r\nB\r\nC".
         if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 0
            || (dropZoneBox.ViewModel.EmployeePropertyMappings.Count() == 1 && dropZoneBox.ViewModel.EmployeePropertyMappings[0].ImportColumns.Count == 0))
         {
            return "";
         }

         String text = "";
         foreach (var element in dropZoneBox.ViewModel.EmployeePropertyMappings)
         {
            foreach (var column in element.ImportColumns)
            {
               if (text != "")
               {
                  text += "\r\n";
               }
               text += column.ColumnName;
            }
         }
         return text;
      }
      #endregion
   }
}
