/*
 * Window that lets the user unlink columns from one drop zone. ShowDialog lists each distinct
 * column name in the box's mappings as a pre-checked checkbox. On OK, every unchecked name is
 * removed from each mapping through T99RMappingSupport, and mappings left with no columns are then
 * removed too. Cancel closes without touching the mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99RRemoveMappingsDialog.xaml
    /// </summary>
    public partial class T99RRemoveMappingsDialog : System.Windows.Window
    {
        /// <summary>
        /// The box being edited; set by ShowDialog and read by the OK handler.
        /// </summary>
        private DropZoneBox m_dropZone = null;

        public T99RRemoveMappingsDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone)
        {
            m_dropZone = dropZone;
            Title = "Remove Mappings - " + m_dropZone.DropZoneName;
            lblBoxName.Text = m_dropZone.DropZoneName;
            lblComments.Text = m_dropZone.ViewModel.Comments;

            List<string> columns = _getColumns();
            foreach (string column in columns)
            {
                var cb = new System.Windows.Controls.CheckBox();
                cb.Content = column;
                // Checkboxes start checked, so only the names the user unticks are removed.
                cb.IsChecked = true;
                pnlItems.Children.Add(cb);
            }

            return this.ShowDialog().Value;
        }

        /// <summary>
        /// Names are de-duplicated, so a column linked under two mappings gets one checkbox, and OK
        /// removes it from both.
        /// </summary>
        private List<string> _getColumns()
        {
            List<string> columns = new List<string>();
            foreach (EmployeePropertyColumnMappings epcm in m_dropZone.ViewModel.EmployeePropertyMappings)
            {
                foreach (ImportColumn importCol in epcm.ImportColumns)
                {
                    if (!columns.Contains(importCol.ColumnName))
                    {
                        columns.Add(importCol.ColumnName);
                    }
                }
            }
            return columns;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // The checkbox content is the column name, so unchecked boxes map straight back to
            // names.
            List<CheckBox> controlsToRemove = pnlItems.Children.OfType<CheckBox>().Where(cb => !(cb.IsChecked.Value)).ToList();
            List<string> columns = controlsToRemove.Select(cb => cb.Content.ToString()).ToList();

            foreach (string column in columns)
            {
                foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
                {
                    // Snapshot of the matching columns, taken before any removal call runs on this
                    // mapping.
                    List<ImportColumn> importCols = epm.ImportColumns.Where(ic => ic.ColumnName == column).ToList();
                    foreach (ImportColumn importCol in importCols)
                    {
                        T99RMappingSupport.RemoveColumnFromMapping(m_dropZone, epm, importCol.ColumnName);
                    }
                }
            }

            // Runs after all column removals, so a mapping emptied by several unchecked names is
            // removed once. The empty mappings are collected into a list before any RemoveMapping
            // call.
            List<EmployeePropertyColumnMappings> nodeList = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.ImportColumns.Count == 0).ToList();
            foreach (EmployeePropertyColumnMappings node in nodeList)
            {
                T99RMappingSupport.RemoveMapping(m_dropZone, node);
            }

            this.Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
