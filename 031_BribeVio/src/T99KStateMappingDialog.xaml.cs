using Bratalin.NuForms.DelimitedImporter;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99KStateMappingDialog.xaml
    /// </summary>
    public partial class T99KStateMappingDialog : Window
    {
        private DropZoneBox m_dropZone;

        private ImportColumn m_droppedColumn;

        private bool m_isStringProperty;

        private string m_propertyName = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BribeVio.T99KStateMappingDialog" /> class.
        /// </summary>
        public T99KStateMappingDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="dropZone">The drop zone.</param>
        /// <param name="droppedColumn">The dropped column.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="prettyPropertyName">Name of the pretty property.</param>
        /// <param name="isStringProperty">if set to <c>true</c> [is string property].</param>
        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, string propertyName, string prettyPropertyName, bool isStringProperty)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;
            m_propertyName = propertyName;
            m_isStringProperty = isStringProperty;
            // ItemsSource="{Binding}" binds to DataContext, so this fills the list. Each StateList
            // entry must have at least one field; its first field is the state code, and the codes
            // are sorted by the default string comparer.
            cboStates.DataContext = SettingsFileReader.ParseSettingsFile(Properties.Resources.StateList).Select((List<string> s) => s[0]).OrderBy((string s) => s)
                .ToList();
            Title = $"State Items - {prettyPropertyName}";
            // The XAML text is a format template. Formatting overwrites it, so a second ShowDialog
            // on the same instance finds no placeholder; use one instance per call.
            lblBoxName.Text = string.Format(lblBoxName.Text, prettyPropertyName);
            // {0} is the display name of the property, {1} the dropped column's name.
            lblCaption.Text = string.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);
            return ShowDialog().Value;
        }

        /// <summary>
        /// Handles the Click event of the cmdOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // With no state chosen, the dialog stays open and no mapping is changed.
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            string text = _getPropertyPath(cboStates.SelectedItem.ToString(), m_propertyName);
            // Reuse the mapping for this path if there is one, so the column joins it rather than
            // creating a duplicate. SingleOrDefault throws if two mappings share a path, so at
            // most one may exist per path.
            EmployeePropertyColumnMappings employeePropertyColumnMappings = (from epm in m_dropZone.ViewModel.EmployeePropertyMappings
                                                                             where epm.PropertyPath == text
                                                                             select epm).SingleOrDefault();
            if (employeePropertyColumnMappings == null)
            {
                employeePropertyColumnMappings = new EmployeePropertyColumnMappings
                {
                    ImportColumns = new System.Collections.Generic.List<ImportColumn>(),
                    PropertyPath = text
                };
                // Only a new mapping gets a type here: Single for a string property, Addition for
                // any other. An existing mapping keeps its type.
                if (m_isStringProperty)
                {
                    employeePropertyColumnMappings.DataSourceType = DataSourceType.Single;
                }
                else
                {
                    employeePropertyColumnMappings.DataSourceType = DataSourceType.Addition;
                }
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(employeePropertyColumnMappings);
            }
            // Runs for both a new and an existing mapping.
            T99KMappingSupport.AddColumnToMapping(m_dropZone, employeePropertyColumnMappings, m_droppedColumn);
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Gets the property path.
        /// </summary>
        /// <param name="stateCode">The state code.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        private string _getPropertyPath(string stateCode, string propertyName)
        {
            // For stateCode "OH" and propertyName "Wages" this gives
            // "StateItems[StateCode=OH]/Wages". The match above compares this exact text, so the
            // format must stay the same.
            return "StateItems[StateCode=" + stateCode + "]/" + propertyName;
        }

        /// <summary>
        /// Handles the Click event of the cmdCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
