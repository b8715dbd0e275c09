/*
 * Lets the user untick import columns in a drop zone's mappings and then strips them out.
 * ShowDialog stores the drop zone, fills the header labels, and adds one ticked checkbox for each
 * distinct column name gathered by _getColumns. On OK, the unticked names are removed through
 * T99MiscMappingSupport, and any mapping left with no columns is deleted too. The drop zone field
 * is set only in ShowDialog, so the button handlers depend on that call having come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using BribeVio;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99MiscRemoveMappingsDialog.xaml
    /// </summary>
    public partial class T99MiscRemoveMappingsDialog
    {
        private DropZoneBox m_dropZone;

        public T99MiscRemoveMappingsDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone)
        {
            // Set name
            this.m_dropZone = dropZone;
            Title = "Remove Mappings - " + m_dropZone.DropZoneName;

            // Populate details
            lblBoxName.Text = m_dropZone.DropZoneName;
            lblComments.Text = m_dropZone.ViewModel.Comments;

            // Populate columns
            List<String> ImportColumns = _getColumns();
            foreach (String label in ImportColumns)
            {
                // Each checkbox's Content is the bare column name, which cmdOK_Click later reads
                // back with ToString to match against ImportColumns.
                pnlItems.Children.Add(new CheckBox { Content = label, IsChecked = true });
            }

            return this.ShowDialog().Value;
        }

        private List<String> _getColumns()
        {
            List<String> columns = new List<String>();

            foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
            {
                foreach (ImportColumn ic in epm.ImportColumns)
                {
                    // Keeps first-seen order and drops repeats, so a column used by several
                    // mappings gets a single checkbox; the name match is case-sensitive.
                    if (!columns.Contains(ic.ColumnName))
                    {
                        columns.Add(ic.ColumnName);
                    }
                }
            }

            return columns;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Look for any unticked boxes
            foreach (String column in pnlItems.Children.OfType<CheckBox>().Where(cb => !cb.IsChecked.Value).Select(cb => cb.Content.ToString()).ToList())
            {
                // Remove these columns from any mapping displays
                foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
                {
                    // The matches are copied with ToList so the loop is not enumerating
                    // ImportColumns while the support call may be changing it.
                    foreach (ImportColumn ic in epm.ImportColumns.Where(ic => ic.ColumnName == column).ToList())
                    {
                        T99MiscMappingSupport.RemoveColumnFromMapping(m_dropZone, epm, ic.ColumnName);
                    }
                }
            }

            // Remove any empty mappings
            foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Count == 0).ToList())
            {
                // This also removes mappings that were already empty when the dialog opened. For
                // example, a mapping holding X and Y goes away when both are unticked, but stays
                // with Y if only X is unticked.
                T99MiscMappingSupport.RemoveMapping(m_dropZone, epm);
            }

            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
