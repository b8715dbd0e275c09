/*
 * Maps a dropped import column onto a per-state property of a drop zone. ShowDialog stores the
 * drop zone, column and property details, loads the state codes from the StateList resource and
 * formats the labels. cmdOK_Click then builds a StateItems path for the chosen state, reuses or
 * creates the matching mapping, and hands the column to T99MiscMappingSupport. The fields must be
 * filled by ShowDialog before OK is clicked.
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
    /// Interaction logic for T99MiscStateMappingDialog.xaml
    /// </summary>
    public partial class T99MiscStateMappingDialog
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;
        private string m_propertyName = "";
        private bool m_isStringProperty;

        public T99MiscStateMappingDialog()
        {
            InitializeComponent();
        }
        
        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, string propertyName, string prettyPropertyName, bool isStringProperty)
        {
            // Set name
            this.m_dropZone = dropZone;
            this.m_droppedColumn = droppedColumn;
            this.m_propertyName = propertyName;
            this.m_isStringProperty = isStringProperty;

            // Populate states list
            String list = BribeVio.Properties.Resources.StateList;
            // Each parsed settings row contributes its first field, and the codes are sorted
            // alphabetically for the combo box.
            List<String> states = SettingsFileReader.ParseSettingsFile(list).Select(s => s[0]).OrderBy(s => s).ToList();
            cboStates.DataContext = states;

            // Set labels to display property name
            Title = String.Format("State Items - {0}", prettyPropertyName);
            // The label's own XAML text is the format string, so its placeholders receive the
            // pretty name here, and in the caption the dropped column's name as well.
            lblBoxName.Text = String.Format(lblBoxName.Text, prettyPropertyName);
            lblCaption.Text = String.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);
            
            return this.ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Get property path
            string propertyPath = _getPropertyPath(cboStates.SelectedItem.ToString(), m_propertyName);

            // See if this property has been added
            EmployeePropertyColumnMappings mapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();

            // The lookup above uses SingleOrDefault, so null means no mapping has this path yet,
            // and two mappings sharing the path would throw.
            if (mapping == null)
            {
                // Create new mapping
                mapping = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                // String properties get DataSourceType.Single and all others get Addition.
                if (m_isStringProperty)
                {
                    mapping.DataSourceType = DataSourceType.Single;
                }
                else
                {
                    mapping.DataSourceType = DataSourceType.Addition;
                }

                // Add mapping to ViewModel
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);
            }

            // Now add column to mapping
            T99MiscMappingSupport.AddColumnToMapping(m_dropZone, mapping, m_droppedColumn);

            // Setting DialogResult closes the window and makes ShowDialog return true; Cancel only
            // calls Close, which makes it return false.
            DialogResult = true;
        }

        private string _getPropertyPath(string stateCode, string propertyName)
        {
            // For example, state code TX and property Wages give StateItems[StateCode=TX]/Wages.
            return "StateItems[StateCode=" + stateCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
