/*
 * Local-withheld behavior: a drop opens the local mapping dialog in its "Withheld"/"Income Tax"
 * mode, which returns a local code, a state code and a tax type. These are kept as LocalItems
 * literals keyed by the local code. A literal is added only if none exists for its path. _cleanup
 * then drops LocalItems literals whose local code has no mapping left in any drop zone, resets tax
 * types, and the grid is refreshed. The manage dialog triggers the same cleanup, and the caption
 * lists columns one per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static BribeVio.MainWindowW2;

namespace BribeVio
{
    public class LocalWithheldBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            var mappingDialog = new LocalMappingDialog();
            mappingDialog.Owner = MainWindowW2.Instance;
            string localCode = "";
            string stateCode = "";
            string taxType = "";
            // On cancel the method returns false before any literal is touched.
            bool ok = mappingDialog.ShowDialog(dropZoneBox, importColumn, "Withheld", "Income Tax", false, out localCode, out stateCode, out taxType);
            if (!ok)
            {
                return false;
            }
            // Added before _cleanup, so these literals are kept only when some drop zone holds a
            // mapping path starting with "LocalItems[LocalCode=<localCode>]".
            _setLiteralValue(localCode, taxType, "TaxType");
            _setLiteralValue(localCode, stateCode, "StateCode");

            _cleanup();
            MainWindowW2.Instance.RefreshGrid();
            return true;
        }
        private void _cleanup()
        {
            // A ToList snapshot lets the loop remove from Literals while iterating.
            var liteList = MainWindowW2.Instance.Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).ToList();
            foreach (Literal literal in liteList)
            {
                int closingBracketIndex = literal.PropertyPath.IndexOf("]");
                // Prefix up to and including the first "]", so "LocalItems[LocalCode=X]/StateCode"
                // gives "LocalItems[LocalCode=X]". A path without "]" yields "", which matches any
                // mapping.
                string leftlocalPath = literal.PropertyPath.Substring(0, closingBracketIndex + 1);
                // Looks across all drop zones, so a mapping added by the wages behavior also keeps
                // these literals alive.
                var anyWages = MainWindowW2.Instance.GetDropZones().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath.StartsWith(leftlocalPath)).Any()).Any();
                if (!anyWages)
                {
                    MainWindowW2.Instance.Literals.Remove(literal);
                    Console.WriteLine("_cleanup LocalWithheldBehavior REMOVE LITERAL:" + literal.PropertyPath);
                }
            }

            MainWindowW2.Instance.ResetTaxTypes();
        }

        private static void _setLiteralValue(string localCode, string value, string propertyName)
        {
            string propertyPath = string.Format("LocalItems[LocalCode={0}]/{1}", localCode, propertyName);
            var matchingLiteral = MainWindowW2.Instance.Literals.Where(l => l.PropertyPath == propertyPath).FirstOrDefault();
            // Only missing literals are added; an existing one keeps its earlier value.
            if (matchingLiteral == null)
            {
                MainWindowW2.Instance.Literals.Add(new Literal() { PropertyPath = propertyPath, LiteralValue = value });
            }
           
        }
        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new RemoveMappingsDialog();
            removeMappingsDialog.Owner = MainWindowW2.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
            // Cleanup after removal drops literals for locals that lost their last mapping.
            _cleanup();
        }

        protected override string GetLinkText(DropZoneBox dropZoneBox)
        {
            string linkText = "";
            // CRLF-joins every column name across mappings, so [A] and [B,C] give "A\r\nB\r\nC";
            // the first branch only short-cuts empty cases.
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
