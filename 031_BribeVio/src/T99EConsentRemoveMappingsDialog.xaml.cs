/*
 * Lets the user pick which import columns to drop from a drop zone's mappings. ShowDialog stores
 * the drop zone in m_dropZone, shows its name and comments, and lists each distinct mapped column
 * name as a checked box. On OK, each unchecked name is removed from every mapping through
 * T99EConsentMappingSupport, and mappings left with no columns are then removed. Cancel only
 * closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99EConsentRemoveMappingsDialog.xaml
    /// </summary>
    public partial class T99EConsentRemoveMappingsDialog : Window
    {
        private DropZoneBox m_dropZone;

        public T99EConsentRemoveMappingsDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Call this instead of the parameterless ShowDialog, because the other members read
        /// m_dropZone and only this method sets it. The boxes start checked, so only columns the
        /// user clears are removed.
        /// </summary>
        public Boolean ShowDialog(DropZoneBox dropZone)
        {
            m_dropZone = dropZone;

            this.Title = "Remove Mappings - " + this.m_dropZone.DropZoneName;

            lblBoxName.Text = this.m_dropZone.DropZoneName;
            lblComments.Text = this.m_dropZone.ViewModel.Comments;

            foreach (var column in _getColumns())
            {
                pnlItems.Children.Add(new CheckBox
                                          {
                                              Content = column,
                                              IsChecked = true
                                          });
            }
            return base.ShowDialog().Value;
        }

        private List<String> _getColumns()
        {
            var retVal = new List<String>();

            // The where clause runs lazily against retVal as it grows, so each name is added once,
            // in first-seen order. For example, mappings with columns [A, B] and [B, C] yield A,
            // B, C.
            foreach (var column in from EmployeePropertyColumnMappings epm in this.m_dropZone.ViewModel.EmployeePropertyMappings
                                   from ImportColumn importColumn in epm.ImportColumns
                                   where !retVal.Contains(importColumn.ColumnName)
                                   select importColumn)
                retVal.Add(column.ColumnName);

            return retVal;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            foreach (var column in (from cb in pnlItems.Children.OfType<CheckBox>()
                                    where !cb.IsChecked.Value
                                    select cb.Content.ToString()).ToList())
            {
                // Each list of matching columns is copied with ToList before the removal calls, so
                // the loop does not enumerate ImportColumns while it may be changing. The later
                // empty-mapping pass is also copied first, and it removes mappings that were
                // already empty when the dialog opened.
                foreach (var epm in this.m_dropZone.ViewModel.EmployeePropertyMappings)
                    foreach (var importColumn in (from ic in epm.ImportColumns
                                                  where ic.ColumnName == column
                                                  select ic).ToList())
                        T99EConsentMappingSupport.RemoveColumnFromMapping(m_dropZone, epm, importColumn.ColumnName);
            }

            //check for empty mappings
            foreach (var epm in (from EmployeePropertyColumnMappings epm in this.m_dropZone.ViewModel.EmployeePropertyMappings
                                 where epm.ImportColumns.Count == 0
                                 select epm).ToList())
                T99EConsentMappingSupport.RemoveMapping(m_dropZone, epm);

            this.Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
