/*
 * Shared drag-and-drop handling for a drop-zone box. Subclasses decide how a dropped import column
 * becomes a mapping (MapColumn) and which dialog manages existing mappings, while this base class
 * handles the events. A drop first checks whether the column is already in use. If this box
 * already holds it, the drop is refused; if sibling boxes hold it, the user must confirm. Only
 * then is MapColumn called, and the link is marked accepted when it succeeds. A click either shows
 * a hint or opens the manage dialog. After mappings change, the caption is rebuilt through the
 * overridable GetLinkText, and the link icon shows only while some mapping holds a column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BribeVio
{
    public abstract class BehaviorBase
    {

        /// <summary>
        /// Returns true when the column was linked; a false result leaves IsLinkAccepted unset in
        /// OnLinkDropped.
        /// </summary>
        public abstract bool MapColumn(DropZoneBox dropZoneBox, ImportColumn importColumn);
        protected abstract void ShowManageMappingsDialog(DropZoneBox dropZoneBox);
        public void OnLinkDropped(object sender, ColumnDroppedEventArgs e)
        {
            DropZoneBox dropZoneBox = (DropZoneBox)sender;
            if (e.DroppedColumn.IsMapped)
            {
                // Siblings are found through the box's parent, so only boxes under the same parent
                // are checked; the list includes this box itself.
                var dropZones = dropZoneBox.Parent.FindChildren<DropZoneBox>().ToList();
                List<string> mappedDropZones = new List<string>();
                foreach (var dzb in dropZones)
                {
                    // Matching is by column name, not by object identity.
                    var epmListWithColumn = dzb.ViewModel.EmployeePropertyMappings.Where(p => p.ImportColumns.Any(ic => ic.ColumnName == e.DroppedColumn.ColumnName)).ToList();
                    if (epmListWithColumn.Any())
                    {
                        // Returns as soon as this box is reached in the scan, so no confirmation
                        // is asked even when other boxes also hold the column.
                        if (dzb.DropZoneName == dropZoneBox.DropZoneName)
                        {
                            MessageBox.Show("This column is already linked to this box.", "Link Column", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        else
                        {
                            if (!mappedDropZones.Contains(dzb.DropZoneName))
                            {
                                mappedDropZones.Add(dzb.DropZoneName);
                            }
                        }
                    }
                }
                if (mappedDropZones.Count > 0)
                {
                    // Joins the names, then turns the last comma into "and": ["Box 1","Box 2","Box
                    // 3"] becomes "Box 1, Box 2, Box 3", and the splice gives "Box 1, Box 2 and
                    // Box 3". A single name has no comma and stays as is.
                    string mappedDropZonesCommaList = mappedDropZones.Aggregate((c, i) => c + ", " + i);
                    int lastCommaIndex = mappedDropZonesCommaList.LastIndexOf(",");
                    if (lastCommaIndex != -1)
                    {
                        mappedDropZonesCommaList = mappedDropZonesCommaList.Substring(0, lastCommaIndex) + " and" + mappedDropZonesCommaList.Substring(lastCommaIndex + 1);
                    }
                    var result = MessageBox.Show(string.Format("The column selected is already mapped to {0}.  Link this column to {1} as well?", mappedDropZonesCommaList, dropZoneBox.ViewModel.DropZoneName), "Link Column", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                    // Any answer other than Yes, including closing the message box, cancels the
                    // drop.
                    if (result != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }
            }
            bool success = MapColumn(dropZoneBox, e.DroppedColumn);
            if (!success)
            {
                return;
            }
            // Reached only when MapColumn returned true.
            e.IsLinkAccepted = true;
        }
        public void OnDropZoneClicked(object sender)
        {
            DropZoneBox dropZoneBox = (DropZoneBox)sender;
            // A box whose mappings exist but hold no columns still opens the manage dialog.
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count == 0)
            {
                MessageBox.Show("Drag a column from the left onto this box to link the items and create a mapping.", "Drop Zone Clicked", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                ShowManageMappingsDialog(dropZoneBox);
            }
        }
        public void OnMappingsChanged(object sender)
        {
            DropZoneBox dropZoneBox = (DropZoneBox)sender;
            dropZoneBox.ViewModel.LinkText = GetLinkText(dropZoneBox);
            // Reset first so the icon hides once the last column is removed; it turns back on at
            // the first mapping that still has a column.
            dropZoneBox.ViewModel.ShowLinkIcon = false;
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                for (int i = 0; i < dropZoneBox.ViewModel.EmployeePropertyMappings.Count; i++)
                {
                    if (dropZoneBox.ViewModel.EmployeePropertyMappings[i].ImportColumns.Count > 0)
                    {
                        dropZoneBox.ViewModel.ShowLinkIcon = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Builds "A+B,C" style text: columns of one mapping are joined with "+", and mappings with
        /// ",". For mappings [A,B] and [C], the text grows "A", then "A+B". The second mapping then
        /// appends "," to give "A+B,", and C follows directly because the text ends with a comma,
        /// giving "A+B,C". Mappings with no columns add nothing.
        /// </summary>
        protected virtual string GetLinkText(DropZoneBox dropZoneBox)
        {
            string linkText = "";
            if (dropZoneBox.ViewModel.EmployeePropertyMappings.Count > 0)
            {
                foreach (EmployeePropertyColumnMappings epcm in dropZoneBox.ViewModel.EmployeePropertyMappings)
                {
                    if (epcm.ImportColumns.Count > 0 && linkText != "" && !linkText.EndsWith(","))
                    {
                        linkText += ",";
                    }
                    foreach (ImportColumn importCol in epcm.ImportColumns)
                    {
                        if (linkText != "" && !linkText.EndsWith(","))
                        {
                            linkText += "+";
                        }
                        linkText += importCol.ColumnName;
                    }
                }
            }
            if (linkText == "")
            {
                linkText = "";
            }
            return linkText;
        }
    }
}
