/*
 * Nonqualified-plans behavior: each drop is decided by a NonqualifiedPlansMappingDialog whose
 * result becomes the link's acceptance. Clicks on a mapped box open the shared remove dialog, and
 * the caption uses the base "+"/"," format.
 */
using System.Windows;

namespace BribeVio
{
    public class NonqualifiedPlansBehavior : BehaviorBase, IDropZoneBehavior
    {
        public override bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn)
        {
            var mappingDialog = new NonqualifiedPlansMappingDialog();
            mappingDialog.Owner = MainWindowW2.Instance;
            return mappingDialog.ShowDialog(dropZoneBox, importColumn);
        }

        protected override void ShowManageMappingsDialog(DropZoneBox dropZoneBox)
        {
            var removeMappingsDialog = new RemoveMappingsDialog();
            removeMappingsDialog.Owner = MainWindowW2.Instance;
            removeMappingsDialog.ShowDialog(dropZoneBox);
        }
    }
}
