/*
 * Maps a dropped import column onto a property that is kept separately for each state. ShowDialog
 * stores its arguments in fields, fills the state combo box with the first field of each line in
 * the StateList resource, sorted, and fills in the captions. On OK, the chosen state and the
 * property name form a property path. The mapping for that path is found or created, and the
 * column is added to it through T99NecMappingSupport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99NecStateMappingDialog.xaml
    /// </summary>
    public partial class T99NecStateMappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private String m_propertyName = "";
        private ImportColumn m_droppedColumn;
        private Boolean m_isStringProperty;

        public T99NecStateMappingDialog()
        {
            this.InitializeComponent();
        }

        public Boolean ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, String propertyName, String prettyPropertyName, Boolean isStringProperty)
        {
            this.m_dropZone = dropZone;
            this.m_droppedColumn = droppedColumn;
            this.m_propertyName = propertyName;
            this.m_isStringProperty = isStringProperty;

            this.cboStates.DataContext = (from l in SettingsFileReader.ParseSettingsFile(Properties.Resources.StateList)
                                          select l[0]
                                             into s
                                             orderby s
                                             select s).ToList();

            this.Title = String.Format("State Items - {0}", prettyPropertyName);
            // lblBoxName and lblCaption hold format strings from the XAML, and their placeholders
            // receive the property's display name and the dropped column's name.
            this.lblBoxName.Text = String.Format(this.lblBoxName.Text, prettyPropertyName);
            this.lblCaption.Text = String.Format(this.lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);

            // Returns true only when cmdOK_Click sets DialogResult; Cancel or closing the window
            // gives false.
            return this.ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            String propertyPath = this._getPropertyPath(this.cboStates.SelectedItem.ToString(), this.m_propertyName);

            // SingleOrDefault throws if two mappings share the path, so the list is assumed to
            // hold at most one mapping per path.
            EmployeePropertyColumnMappings item = (from epm in this.m_dropZone.ViewModel.EmployeePropertyMappings
                                                   where epm.PropertyPath == propertyPath
                                                   select epm).SingleOrDefault();
            if (item == null)
            {
                item = new EmployeePropertyColumnMappings
                {
                    ImportColumns = new List<ImportColumn>(),
                    PropertyPath = propertyPath
                };
                // String properties get DataSourceType.Single and all other properties get
                // Addition. The type is set only when the mapping is new, so an existing mapping
                // keeps its type.
                if (this.m_isStringProperty)
                    item.DataSourceType = DataSourceType.Single;
                else
                    item.DataSourceType = DataSourceType.Addition;

                this.m_dropZone.ViewModel.EmployeePropertyMappings.Add(item);
            }

            T99NecMappingSupport.AddColumnToMapping(m_dropZone, item, m_droppedColumn);

            // Setting DialogResult closes the dialog and makes ShowDialog return true.
            this.DialogResult = true;
        }

        /// <summary>
        /// For state code CA and property Wages, the path is StateItems[StateCode=CA]/Wages. The
        /// state code is inserted as given, without escaping.
        /// </summary>
        private String _getPropertyPath(String stateCode, String propertyName)
        {
            return "StateItems[StateCode=" + stateCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
