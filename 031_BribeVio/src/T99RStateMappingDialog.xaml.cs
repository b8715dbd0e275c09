/*
 * Window that links a dropped column to a per-state property. ShowDialog stores the drop zone,
 * column and property name, fills the state list, formats the captions, then blocks. OK builds a
 * StateItems path for the chosen state, reuses or creates the mapping for that path, adds the
 * column and closes with a true result. Without a selected state, OK shows an error and the dialog
 * stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99RStateMappingDialog.xaml
    /// </summary>
    public partial class T99RStateMappingDialog : System.Windows.Window
    {
        private DropZoneBox m_dropZone = null;
        private ImportColumn m_droppedColumn = null;
        private string m_propertyName = "";
        /// <summary>
        /// Sets the data source type of a newly created mapping: Single when true, Addition
        /// otherwise.
        /// </summary>
        private bool m_isStringProperty;

        public T99RStateMappingDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, string propertyName, string prettyPropertyName, bool isStringProperty)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;
            m_propertyName = propertyName;
            m_isStringProperty = isStringProperty;

            // The state codes are the first field of each row parsed from the StateList resource,
            // sorted alphabetically.
            cboStates.DataContext = SettingsFileReader.ParseSettingsFile(BribeVio.Properties.Resources.StateList).Select(s => s[0]).OrderBy(s => s).ToList();

            this.Title = string.Format("State Items - {0}", prettyPropertyName);
            // The label texts from the XAML act as format templates: {0} takes the pretty name,
            // and in the caption {1} takes the column name.
            lblBoxName.Text = string.Format(lblBoxName.Text, prettyPropertyName);
            lblCaption.Text = string.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);

            return this.ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                string propertyPath = this._getPropertyPath(cboStates.SelectedItem.ToString(), m_propertyName);
                // SingleOrDefault expects at most one mapping per path and throws if two share it.
                var mapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();
                if (mapping == null)
                {
                    mapping = new EmployeePropertyColumnMappings() { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                    if (m_isStringProperty)
                    {
                        mapping.DataSourceType = DataSourceType.Single;
                    }
                    else
                    {
                        mapping.DataSourceType = DataSourceType.Addition;
                    }

                    m_dropZone.ViewModel.EmployeePropertyMappings.Add(mapping);
                }

                T99RMappingSupport.AddColumnToMapping(m_dropZone, mapping, m_droppedColumn);
                // Setting DialogResult closes the window and makes ShowDialog return true; Cancel
                // only closes, which makes it return false.
                this.DialogResult = true;
            }
        }

        private string _getPropertyPath(string stateCode, string propertyName)
        {
            // For state NY and property Wages this gives "StateItems[StateCode=NY]/Wages".
            return "StateItems[StateCode=" + stateCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
