/*
 * Maps a dropped import column to a per-state property chosen from a combo box of states,
 * recording the mapping through T99DivMappingSupport. ShowDialog keeps the drop zone, column,
 * property name and string flag in fields, loads the states and formats the title and labels. The
 * OK handler turns the selected state and property name into a property path, reuses or creates
 * the mapping for that path and adds the column to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99DivStateMappingDialog.xaml
    /// </summary>
    public partial class T99DivStateMappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;
        private String m_propertyName = "";
        /// <summary>
        /// When a mapping has to be created, this flag picks Single for string properties and
        /// Addition for the rest.
        /// </summary>
        private bool m_isStringProperty;

        public T99DivStateMappingDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, String propertyName, String prettyPropertyName, bool isStringProperty)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;
            m_propertyName = propertyName;
            m_isStringProperty = isStringProperty;
            // The states are the first field of each row parsed from the StateList resource,
            // sorted alphabetically and bound as the combo box's data context.
            cboStates.DataContext =
                SettingsFileReader.ParseSettingsFile(BribeVio.Properties.Resources.StateList).Select(s => s[0]).
                    OrderBy(s => s).ToList();
            Title = String.Format("State Items - {0}", prettyPropertyName);
            // The designer text of both labels serves as a format template: lblBoxName receives
            // the readable property name, and lblCaption receives it along with the column name.
            lblBoxName.Text = String.Format(lblBoxName.Text, prettyPropertyName);
            lblCaption.Text = String.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);

            return base.ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // Do not allow an option that is not in the list, that causes problems wit the mapping file
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                return;
            }

            String propertyPath = _getPropertyPath(cboStates.SelectedItem.ToString(), m_propertyName);
            // SingleOrDefault expects a property path to occur at most once among the mappings,
            // and it throws on a duplicate.
            EmployeePropertyColumnMappings epmc =
                m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).
                    SingleOrDefault();
            if (epmc == null)
            {
                epmc = new EmployeePropertyColumnMappings
                {
                    ImportColumns = new List<ImportColumn>(),
                    PropertyPath = propertyPath
                };
                // The source type is chosen only for a new mapping, while an existing mapping
                // keeps its current type.
                if (m_isStringProperty)
                {
                    epmc.DataSourceType = DataSourceType.Single;   
                }
                else
                {
                    epmc.DataSourceType = DataSourceType.Addition;
                }
                
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(epmc);
            }

            T99DivMappingSupport.AddColumnToMapping(m_dropZone, epmc, m_droppedColumn);

            // Assigning DialogResult closes the modal window, and ShowDialog then returns true.
            DialogResult = true;
        }

        private String _getPropertyPath(String stateCode, String propertyName)
        {
            // State code AB and property Wages, for example, yield StateItems[StateCode=AB]/Wages.
            return "StateItems[StateCode=" + stateCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
