using Bratalin.NuForms.DelimitedImporter;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T95EConsentRemoveMappingsDialog.xaml
    /// </summary>
    public partial class T95EConsentRemoveMappingsDialog : Window
    {
        private DropZoneBox m_dropZone;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BribeVio.T95EConsentRemoveMappingsDialog" /> class.
        /// </summary>
        public T95EConsentRemoveMappingsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="dropZone">The drop zone.</param>
        public bool ShowDialog(DropZoneBox dropZone)
        {
            m_dropZone = dropZone;
            Title = "Remove Mappings - " + m_dropZone.DropZoneName;
            lblBoxName.Text = m_dropZone.DropZoneName;
            lblComments.Text = m_dropZone.ViewModel.Comments;
            // Every distinct mapped column gets one box, checked at first. A checked box keeps the
            // column; unchecking it marks the column for removal.
            foreach (string column in _getColumns())
            {
                pnlItems.Children.Add(new CheckBox
                {
                    Content = column,
                    IsChecked = true
                });
            }
            return ShowDialog().Value;
        }

        /// <summary>
        /// Gets the columns.
        /// </summary>
        /// <returns></returns>
        private List<string> _getColumns()
        {
            // Column names in the order first met, each listed once even when the column feeds
            // several mappings.
            List<string> list = new List<string>();
            foreach (EmployeePropertyColumnMappings employeePropertyMapping in m_dropZone.ViewModel.EmployeePropertyMappings)
            {
                foreach (ImportColumn importColumn in employeePropertyMapping.ImportColumns)
                {
                    // Matching is by ColumnName only, so two ImportColumn objects with the same
                    // name share one box.
                    if (!list.Contains(importColumn.ColumnName))
                    {
                        list.Add(importColumn.ColumnName);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Handles the Click event of the cmdOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Unchecked boxes give the columns to remove. The boxes are two-state, so IsChecked is
            // never null. Content holds the column name set in ShowDialog.
            foreach (string column in (from cb in pnlItems.Children.OfType<CheckBox>()
                                       where !cb.IsChecked.Value
                                       select cb.Content.ToString()).ToList())
            {
                // One column can feed several mappings, so every mapping is searched for each
                // removed column.
                foreach (EmployeePropertyColumnMappings employeePropertyMapping in m_dropZone.ViewModel.EmployeePropertyMappings)
                {
                    // Snapshot taken first, so a removal inside the loop does not change the
                    // sequence being enumerated.
                    foreach (ImportColumn item in (from ic in employeePropertyMapping.ImportColumns
                                                   where ic.ColumnName == column
                                                   select ic).ToList())
                    {
                        T95EConsentMappingSupport.RemoveColumnFromMapping(m_dropZone, employeePropertyMapping, item.ColumnName);
                    }
                }
            }
            // Mappings left empty are dropped in this second pass rather than in the loop above.
            // That keeps EmployeePropertyMappings unchanged while it is enumerated. A mapping that
            // had no columns before the dialog opened is also removed here, even if nothing was
            // unchecked.
            foreach (EmployeePropertyColumnMappings epm in (from epm in m_dropZone.ViewModel.EmployeePropertyMappings
                                                            where epm.ImportColumns.Count == 0
                                                            select epm).ToList())
            {
                T95EConsentMappingSupport.RemoveMapping(m_dropZone, epm);
            }
            Close();
        }

        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel leaves every mapping as it was.
            Close();
        }
    }
}
