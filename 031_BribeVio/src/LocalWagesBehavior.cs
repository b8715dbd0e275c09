/*
 * Local-wages behavior: a drop opens the local mapping dialog in its "Wages" mode, which returns a
 * local code, a state code and a tax type. These are stored as shared literals keyed by the local
 * code unless a literal for that path already exists. Then _cleanup removes every LocalItems
 * literal whose local code no longer has a mapping in any drop zone, before tax types are reset
 * and the grid refreshed. Removing mappings through the manage dialog runs the same cleanup, and
 * the caption lists columns one per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static BribeVio.MainWindowW2;

namespace BribeVio
{
    public class LocalWagesBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            var mappingDialog = new LocalMappingDialog();
            mappingDialog.Owner = MainWindowW2.Instance;
            string localCode = "";
            string stateCode = "";
            string taxType = "";
            // The out values are only used when the dialog returns true; on cancel nothing else
            // changes.
            bool ok = mappingDialog.ShowDialog(dropZoneBox, importColumn, "Wages", "Wages", false, out localCode, out stateCode, out taxType);
            if (!ok)
            {
                return false;
            }
            // Literals are added before _cleanup, so they survive only if some drop zone now holds
            // a mapping under the same LocalItems[LocalCode=...] prefix.
            _setLiteralValue(localCode, taxType, "TaxType");
            _setLiteralValue(localCode, stateCode, "StateCode");
            _cleanup();
            MainWindowW2.Instance.RefreshGrid();

            return true;
        }
        private void _cleanup()
        {
            // Iterates a ToList snapshot so literals can be removed from Literals inside the loop.
            var liteList = MainWindowW2.Instance.Literals.Where(l => l.PropertyPath.StartsWith("LocalItems")).ToList();
            foreach (Literal literal in liteList)
            {
                int closingBracketIndex = literal.PropertyPath.IndexOf("]");
                // Cuts the path at the first "]", so "LocalItems[LocalCode=X]/TaxType" gives
                // "LocalItems[LocalCode=X]". With no "]", IndexOf gives -1 and the prefix is "",
                // which every mapping path starts with.
                string leftlocalPath = literal.PropertyPath.Substring(0, closingBracketIndex + 1);
                // Checks the mappings of every drop zone, not only wages boxes, so a literal is
                // kept while any box maps a property of that local.
                var anyWages = MainWindowW2.Instance.GetDropZones().Where(dzb => dzb.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath.StartsWith(leftlocalPath)).Any()).Any();
                if (!anyWages)
                {
                    MainWindowW2.Instance.Literals.Remove(literal);
                    Console.WriteLine("_cleanup LocalWagesBehavior REMOVE LITERAL:" + literal.PropertyPath);
                }
            }

            MainWindowW2.Instance.ResetTaxTypes();
        }

        private static void _setLiteralValue(string localCode, string value, string propertyName)
        {
            string propertyPath = string.Format("LocalItems[LocalCode={0}]/{1}", localCode, propertyName);
            var matchingLiteral = MainWindowW2.Instance.Literals.Where(l => l.PropertyPath == propertyPath).FirstOrDefault();
            // An existing literal is left with its old value, so a later drop with a different tax
            // type or state code does not update it.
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
            // Runs after the dialog closes, so literals for locals whose last mapping was removed
            // are dropped.
            _cleanup();
        }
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
