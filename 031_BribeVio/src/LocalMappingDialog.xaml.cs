/*
 * Collects a state and a locality for a dropped import column and maps the column to a LocalItems
 * property keyed by a local code. ShowDialog fills the state list and keeps the locality combo
 * disabled until a state is picked. After OK it returns the state, tax type code and local code
 * through out parameters. Picking a state loads that state's Local tax types behind a custom-name
 * placeholder, and picking the placeholder enables edtLocality for a typed name. cmdOK_Click
 * validates the choice and derives the local code and tax type. When a path is used for the first
 * time, it also adds TaxType and StateCode mappings beside the value mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Bratalin.NuForms.AufInterop;

namespace BribeVio
{
    public partial class LocalMappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;
        /// <summary>
        /// Chooses the DataSourceType of a new value mapping: Single for string properties,
        /// Addition otherwise.
        /// </summary>
        private bool m_isStringProperty;
        /// <summary>
        /// Placeholder item placed first in the locality list; selecting it switches to a typed
        /// custom name.
        /// </summary>
        private const string CustomLocalityNameString = "< Custom locality name >";

        private string m_propertyName = "";
        /// <summary>
        /// Set by cmdOK_Click and read back by ShowDialog after the window closes.
        /// </summary>
        private string m_taxTypeCode = "";
        private string m_localCode = "";

        public LocalMappingDialog()
        {
            InitializeComponent();
        }

        public Boolean ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, string propertyName, string prettyPropertyName, bool isStringProperty, out string localCode, out string stateCode, out string taxTypeCode)
        {
            // The out parameters start empty, so a cancelled dialog returns false with empty
            // codes.
            localCode = "";
            stateCode = "";
            taxTypeCode = "";

            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;
            m_propertyName = propertyName;
            m_isStringProperty = isStringProperty;

            // Populate the combo box of states, but disable the locality combo box till a state item is selected
            cboStates.DataContext = SettingsFileReader.ParseSettingsFile(Properties.Resources.StateList).Select(s => s[0]).OrderBy(s=>s).ToList();
            cboLocalities.IsEnabled = false;

            Title = String.Format("Local Items - {0}", prettyPropertyName);

            lblBoxName.Text = String.Format(lblBoxName.Text, prettyPropertyName);
            // lblCaption's format has two slots: {0} takes the readable property name and {1} the
            // column name.
            lblCaption.Text = String.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);

            if (ShowDialog().Value)
            {
                // SelectedItem is non-null here because cmdOK_Click rejects a missing state before
                // it sets DialogResult.
                stateCode = cboStates.SelectedItem.ToString();
                taxTypeCode = m_taxTypeCode;
                localCode = m_localCode;

                return true;
            }

            return false;

        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);

                return;
            }
            // Text covers both a picked item and text typed without picking one.
            if (String.IsNullOrEmpty(cboLocalities.Text))
            {
                MessageBox.Show("A locality name must be selected or entered", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                
                return;
            }

            // Set a default value for the tax type
            m_taxTypeCode = "2000";
            // When no list item is selected, the typed text becomes the local code and the tax
            // type stays at the default 2000.
            m_localCode = cboLocalities.Text;

            TaxTypeItem taxTypeItem = null;

            if (cboLocalities.SelectedIndex != -1)
            {
                taxTypeItem = (TaxTypeItem)cboLocalities.SelectedItem;
                if (taxTypeItem.Name == CustomLocalityNameString)
                {
                    m_localCode = edtLocality.Text;
                    m_localCode = m_localCode.Trim();

                    if (m_localCode == "")
                    {
                        MessageBox.Show("A locality name must be selected or entered", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);

                        return;
                    }

                    // After trimming, a custom name must be 1 to 6 characters long.
                    if (m_localCode.Length > 6)
                    {
                        MessageBox.Show("The Custom locality name is limited to 6 character maximum", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);

                        return;
                    }

                    foreach (EmployeePropertyColumnMappings item in m_dropZone.ViewModel.EmployeePropertyMappings)
                    {
                        // Splitting on '[', ']' and '=' puts the bracketed key at index 2, so
                        // "LocalItems[LocalCode=ABC]/Value" gives "LocalItems", "LocalCode", "ABC"
                        // and "/Value". Every path in the list that has a bracketed key is
                        // compared, ignoring case, not only LocalItems paths.
                        var parts = item.PropertyPath.Split(new Char[] { '[', ']', '=' });
                        var custom = parts.Length > 2 ? parts[2].ToUpper() : "";
                        if (custom  == m_localCode.ToUpper())
                        {
                            MessageBox.Show("The Custom locality name must be unique.  The locality name \"" + m_localCode + "\" is already being used", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                            
                            return;
                        }
                    }
                
                }
                else
                {
                    // A listed locality supplies both the local code, taken from its W2Name, and
                    // its own tax type code, replacing the default.
                    m_localCode = taxTypeItem.W2Name;
                    m_taxTypeCode = taxTypeItem.TaxTypeCode.ToString();
                }
            }


            // For example, local code ABC with property Tax gives "LocalItems[LocalCode=ABC]/Tax".
            string propertyPath = _getPropertyPath(m_localCode,m_propertyName);

            // If there is an existing mapping with that property path, use it

            EmployeePropertyColumnMappings existingMapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();
            // The companion TaxType and StateCode mappings are added only together with a new
            // value mapping. A later drop on an existing path adds the column alone.
            if (existingMapping == null)
            {
                // Create a new mapping
                existingMapping = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                if (m_isStringProperty)
                    existingMapping.DataSourceType = DataSourceType.Single;
                else
                    existingMapping.DataSourceType = DataSourceType.Addition;
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(existingMapping);

                // Create the tax type item
                propertyPath = _getPropertyPath(m_localCode, "TaxType");
                // This dialog adds no column to the companion mappings. The tax type and state
                // codes themselves reach the caller through ShowDialog's out parameters.
                EmployeePropertyColumnMappings taxType = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                taxType.DataSourceType = DataSourceType.Addition;
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(taxType);

                // Create the state mapping item
                propertyPath = _getPropertyPath(m_localCode, "StateCode");
                EmployeePropertyColumnMappings state = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                state.DataSourceType = DataSourceType.Addition;
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(state);
            }

            MappingSupport.AddColumnToMapping(m_dropZone, existingMapping, m_droppedColumn);

            // A true DialogResult makes the inner ShowDialog return true, which lets the overload
            // fill its out parameters.
            this.DialogResult = true;
            Close();
        }

        private string _getPropertyPath(string localCode, string propertyName)
        {
            return "LocalItems[LocalCode=" + localCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cboStates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Enable or disable the locality combo box
            cboLocalities.IsEnabled = (cboStates.SelectedItem != null);

            if (cboLocalities.IsEnabled)
            {
                // Selecting a new state, populate the locality combo box
                TaxTypeItem item = new TaxTypeItem();
                item.Name = CustomLocalityNameString;

                // The list is rebuilt on each state change from the TaxTypes entries whose State
                // equals the chosen state and whose Category is Local. The placeholder is then
                // inserted at index 0.
                List<TaxTypeItem> lst = new List<TaxTypeItem>
                    (TaxTypes.Instance.Where(tt => tt.State == cboStates.SelectedItem.ToString() && tt.Category == "Local").ToList());
                lst.Insert(0, item);

                cboLocalities.DataContext = lst;
            }
        }

        private void cboLocalities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example after typed text;
            // edtLocality then keeps its previous enabled state.
            if (cboLocalities.SelectedIndex != -1)
            {
                TaxTypeItem item = (TaxTypeItem)cboLocalities.SelectedItem;
                if (item.Name == CustomLocalityNameString)
                    edtLocality.IsEnabled = true;
                else
                    edtLocality.IsEnabled = false;
            }
        }
    }
}
