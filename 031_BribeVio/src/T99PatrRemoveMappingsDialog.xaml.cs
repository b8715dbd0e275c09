/*
 * Offers the drop zone's import columns as ticked checkboxes and removes the ones the user
 * unticks. ShowDialog stores the drop zone, sets the title and labels, and builds one checkbox for
 * each distinct column name from _getColumns. On OK, every unticked name is taken out of each
 * mapping through T99PatrMappingSupport, and then mappings with no columns left are removed. Both
 * handlers read m_dropZone, so ShowDialog has to run first.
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
    /// Interaction logic for T99PatrRemoveMappingsDialog.xaml
    /// </summary>
    public partial class T99PatrRemoveMappingsDialog
    {
        private DropZoneBox m_dropZone;

        public T99PatrRemoveMappingsDialog()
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
                // The checkbox Content holds the raw column name, which cmdOK_Click turns back
                // into a string to find matching ImportColumns.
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
                    // Duplicates are skipped with a case-sensitive check, so a column shared by
                    // several mappings shows up once, in first-seen order.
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
                    // Copying the matches with ToList keeps this loop off the live ImportColumns
                    // list that the removal call may alter.
                    foreach (ImportColumn ic in epm.ImportColumns.Where(ic => ic.ColumnName == column).ToList())
                    {
                        T99PatrMappingSupport.RemoveColumnFromMapping(m_dropZone, epm, ic.ColumnName);
                    }
                }
            }

            // Remove any empty mappings
            foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Count == 0).ToList())
            {
                // Mappings that were empty before the dialog opened are removed too. For example,
                // with columns X and Y, unticking both drops the mapping, while unticking only X
                // leaves it holding Y.
                T99PatrMappingSupport.RemoveMapping(m_dropZone, epm);
            }

            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
