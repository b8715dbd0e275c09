/*
 * Handles a state income tax withheld drop zone box on the MainWindow1099Int window. A dropped
 * import column is mapped by a T99IntStateMappingDialog, called with the key "Withheld" and the
 * label "Income Tax", and that dialog's bool is the drop result. Managing mappings opens
 * T99IntRemoveMappingsDialog, and the link text lists every column mapped to the box.
 */
using System;
using System.Linq;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99IntStateWithheldBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         // The main window owns the dialog, and this method adds no logic of its own: whatever
         // ShowDialog returns is passed straight back.
         var mapDialog = new T99IntStateMappingDialog { Owner = MainWindow1099Int.Instance };
         return mapDialog.ShowDialog(dropZoneBox, importColumn, "Withheld",
            "Income Tax", false);
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99IntRemoveMappingsDialog { Owner = MainWindow1099Int.Instance }.ShowDialog(dropZoneBox);
      }
 
      override protected String GetLinkText(DropZoneBox dropZoneBox)
      {
         // Returns empty for no mappings, or for one mapping with no columns. Otherwise it joins
         // every column name of every mapping with CRLF, so columns A, B and C give "A\r\nB\r\nC".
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
