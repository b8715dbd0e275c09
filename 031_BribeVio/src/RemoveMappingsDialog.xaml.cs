/*
 * Lists every import column mapped in a drop zone as a checked box and, on OK, strips the
 * unchecked columns from all of that zone's mappings. ShowDialog builds the boxes from _getColumns
 * and then opens the window. cmdOK first removes each unchecked column through MappingSupport and
 * only afterwards deletes mappings left with no columns, so a mapping emptied by the first pass is
 * caught by the second. Cancel leaves the mappings unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for RemoveMappingsDialog.xaml
    /// </summary>
    public partial class RemoveMappingsDialog : Window
    {
        private DropZoneBox m_dropZone;

        public RemoveMappingsDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone)
        {
            this.m_dropZone = dropZone;

            Title = "Remove Mappings - " + m_dropZone.DropZoneName;
            lblBoxName.Text = m_dropZone.DropZoneName;
            lblComments.Text = m_dropZone.ViewModel.Comments;

            // Add the mapped column names
            foreach (String columnName in _getColumns())
            {
                // Every box starts checked, so only the columns the user unchecks are removed.
                pnlItems.Children.Add(new CheckBox
                {
                    Content = columnName,
                    IsChecked = true
                });
            }

            return base.ShowDialog().Value;
        }

        /// <summary>
        /// Returns all the unique columns mapped against in the drop zone.
        /// </summary>
        /// <returns></returns>
        private List<String> _getColumns()
        {
            // Columns keep the order in which they first appear, and a name shared by several
            // mappings is listed once. For mappings [Col1, Col2] and [Col2, Col3] the result is
            // Col1, Col2, Col3.
            List<String> columns = new List<string>();
            foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
            {
                foreach (ImportColumn ic in epm.ImportColumns)
                {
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
            // For every CheckBox that is unchecked, remove the column name assoicated with it
            foreach (String column in pnlItems.Children.OfType<CheckBox>().Where(cb => cb.IsChecked.Value == false).
                                        Select(cb => cb.Content.ToString()).ToList())
            {
                foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
                {
                    // ToList copies the matching columns first, so the loop does not walk a
                    // collection that the removal call may change.
                    foreach (ImportColumn ic in epm.ImportColumns.Where(ic => ic.ColumnName == column).ToList())
                    {
                        MappingSupport.RemoveColumnFromMapping(m_dropZone, epm, ic.ColumnName);
                    }
                }
            }

            // Remove any mappings that have zero columns
            foreach (var epm in m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Count == 0).ToList())
            {
                // The filter also catches mappings that already had no columns before the dialog
                // opened, and ToList again snapshots the matches before removal.
                MappingSupport.RemoveMapping(m_dropZone, epm);
            }

            // DialogResult is not set here, so ShowDialog returns false after OK as well as after
            // Cancel.
            Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
