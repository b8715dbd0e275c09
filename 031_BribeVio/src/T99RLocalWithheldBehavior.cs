/*
 * Handles the local tax withheld drop zone box on MainWindow1099R and keeps the window's locality
 * literals matched to its mappings. T99RLocalMappingDialog is shown with the key "Withheld" and
 * the label "Tax Withheld". When it succeeds, its local code, state code and tax type become
 * literals under LocalItems[LocalCode=...]. A cleanup pass then removes locality literals that no
 * drop zone mapping path refers to and resets tax types. The cleanup also runs after mappings are
 * managed, and a successful drop refreshes the grid.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BribeVio
{
   public class T99RLocalWithheldBehavior : BehaviorBase, IDropZoneBehavior
   {
      #region IDropZoneBehavior

      override public bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
      {
         String localCode;
         String stateCode;
         String taxType;

         var mapDialog = new T99RLocalMappingDialog { Owner = MainWindow1099R.Instance };
         // A false result ends the drop right away, with no literals written and no refresh.
         if (!mapDialog.ShowDialog(dropZoneBox, importColumn, "Withheld", 
            "Tax Withheld", false, out localCode, out stateCode, out taxType))
         {
            return false;
         }

         // Both literals are added before _cleanup runs. They are kept only if some drop zone
         // mapping path contains their locality prefix.
         _setLiteralValue(localCode, taxType, "TaxType");
         _setLiteralValue(localCode, stateCode, "StateCode");
         _cleanup();
         MainWindow1099R.Instance.RefreshGrid();
         return true;
      }

      private void _cleanup() 
      {
         // Filtering into a List first lets the loop remove entries from Literals while
         // enumerating the copy.
         var localLiterals = MainWindow1099R.Instance.Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).ToList();
         foreach (MainWindow1099R.Literal localLit in localLiterals)
         {
            // Keeps the text up to and including the first "]", e.g. "LocalItems[LocalCode=X]" from
            // "LocalItems[LocalCode=X]/StateCode".
            int startingIndex = localLit.PropertyPath.IndexOf("]");
            // If the path holds no "]", startingIndex is -1 and the prefix is "". Every path
            // contains "", so the literal stays as long as any mapping exists.
            String localPath = localLit.PropertyPath.Substring(0, startingIndex + 1);

            // A literal is kept while any drop zone's mapping path contains that locality.
            if (!MainWindow1099R.Instance.GetDropZones().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Any(
               epm => epm.PropertyPath.Contains(localPath))).Any())
            {
               MainWindow1099R.Instance.Literals.Remove(localLit);
            }
         }
         // Called after every cleanup, whether or not anything was removed.
         MainWindow1099R.Instance.ResetTaxTypes();
      }

      /// <summary>
      /// The literal is added only if no literal has this exact path, so an earlier value for the
      /// same local code is kept, not overwritten.
      /// </summary>
      private static void _setLiteralValue(string localCode, string value, string propertyName)
      {
         // For example, local code "X" and property "TaxType" give
         // "LocalItems[LocalCode=X]/TaxType".
         var propertyPath = $"LocalItems[LocalCode={localCode}]/{propertyName}";
         if (!MainWindow1099R.Instance.Literals.Where(l => l.PropertyPath == propertyPath).Any())
         {
            MainWindow1099R.Instance.Literals.Add(
               new MainWindow1099R.Literal { PropertyPath = propertyPath, LiteralValue = value });
         }
      }

      override protected void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
      {
         new T99RRemoveMappingsDialog { Owner = MainWindow1099R.Instance }.ShowDialog(dropZoneBox);
         // Cleanup follows the dialog so literals left without a matching mapping are removed.
         _cleanup();
      }
 
      override protected String GetLinkText(DropZoneBox dropZoneBox)
      {
         // Returns "" when there are no mappings or one empty mapping. Otherwise every mapped
         // column name is joined with CRLF, in list order.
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
