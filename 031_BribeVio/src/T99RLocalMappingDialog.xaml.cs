/*
 * Maps a dropped import column onto a property of a state's locality, which is either a local tax
 * type picked from the list or a custom name typed by the user. Picking a state in cboStates fills
 * cboLocalities with that state's Local tax types from TaxTypes.Instance, headed by a custom-name
 * entry that unlocks edtLocality. On OK, the handler settles the local code and tax type code and
 * builds a LocalItems path. On first use of that locality it adds the property mapping plus empty
 * TaxType and StateCode mappings, then attaches the column through T99RMappingSupport. After a
 * confirmed close, ShowDialog copies the chosen state, tax type code and local code into its out
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Bratalin.NuForms.AufInterop;

namespace BribeVio
{
    /// <summary>
    /// Interaction logic for T99RLocalMappingDialog.xaml
    /// </summary>
    public partial class T99RLocalMappingDialog
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;
        private string m_propertyName = "";
        private string m_taxTypeCode = "";
        private string m_localCode = "";
        private bool m_isStringProperty;

        /// <summary>
        /// Placeholder name of the first cboLocalities entry; both handlers compare against it to
        /// tell the custom entry from a real tax type.
        /// </summary>
        private const string CustomLocalityNameString = "< Custom locality name >";

        public T99RLocalMappingDialog()
        {
            InitializeComponent();
        }
       
        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn, string propertyName, string prettyPropertyName, bool isStringProperty, out String localCode, out String stateCode, out String taxTypeCode)
        {
            // The out parameters are set to empty strings first, so they hold empty values
            // whenever the dialog is cancelled.
            localCode = "";
            stateCode = "";
            taxTypeCode = "";

            // Set name
            this.m_dropZone = dropZone;  
            this.m_droppedColumn = droppedColumn;
            this.m_propertyName = propertyName;
            this.m_isStringProperty = isStringProperty;

            // Populate states list
            String list = BribeVio.Properties.Resources.StateList;
            List<String> states = SettingsFileReader.ParseSettingsFile(list).Select(s => s[0]).OrderBy(s => s).ToList();
            cboStates.DataContext = states;

            // Localities stay disabled until a state is chosen, because their list depends on that
            // choice.
            cboLocalities.IsEnabled = false;

            // Set labels to display property name
            Title = String.Format("Local Items - {0}", prettyPropertyName);
            lblBoxName.Text = String.Format(lblBoxName.Text, prettyPropertyName);
            lblCaption.Text = String.Format(lblCaption.Text, prettyPropertyName, droppedColumn.ColumnName);

            if (this.ShowDialog().Value)
            {
                // cmdOK_Click sets DialogResult only after a state has been selected, so
                // SelectedItem is not null here.
                stateCode = cboStates.SelectedItem.ToString();
                taxTypeCode = this.m_taxTypeCode;
                localCode = this.m_localCode;
                return true;
            }
            else
            {
                return false;
            }
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (cboStates.SelectedItem == null)
            {
                MessageBox.Show("A state must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (String.IsNullOrEmpty(cboLocalities.Text))
            {
                MessageBox.Show("A locality name must be selected or entered", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            this.m_localCode = cboLocalities.Text;
            // This value stays as the tax type code when the text was typed without picking an
            // item or when the custom entry was picked; only a real list item replaces it.
            this.m_taxTypeCode = "2000";
            TaxTypeItem tax = null;

            // SelectedIndex -1 means the text was typed without picking an item. That text becomes
            // the local code as-is, without the length and uniqueness checks applied to the custom
            // entry.
            if (cboLocalities.SelectedIndex != -1)
            {
                // A dropdown selection made, 
                tax = (TaxTypeItem)cboLocalities.SelectedItem;

                if (tax.Name == CustomLocalityNameString)
                {
                    m_localCode = edtLocality.Text;
                    m_localCode = m_localCode.Trim();

                    if (String.IsNullOrEmpty(m_localCode))
                    {
                        MessageBox.Show("A locality name must be selected or entered", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    // Custom names longer than six characters after trimming are refused.
                    if (m_localCode.Length>6)
                    {
                        MessageBox.Show("The Custom locality name is limited to 6 character maximum", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }

                    // Check if this locality name has already been used
                    foreach (EmployeePropertyColumnMappings epm in m_dropZone.ViewModel.EmployeePropertyMappings)
                    {
                        // Splitting LocalItems[LocalCode=ABC]/Wages on '[', ']' and '=' yields
                        // LocalItems, LocalCode, ABC and /Wages, so index 2 is the code.
                        // Upper-casing both sides makes the comparison ignore case.
                        if (epm.PropertyPath.Split('[', ']', '=')[2].ToUpper() == m_localCode.ToUpper())
                        {
                            MessageBox.Show("The Custom locality name must be unique.  The locality name \"" + m_localCode + "\" is already being used", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                }
                else
                {
                    // A real tax type supplies its W2Name as the local code and its TaxTypeCode as
                    // the tax type code.
                    this.m_localCode = tax.W2Name;
                    this.m_taxTypeCode = tax.TaxTypeCode.ToString();
                }
            }
            

            // Get property path
            string propertyPath = _getPropertyPath(m_localCode, m_propertyName);

            // See if this property has been added
            EmployeePropertyColumnMappings mapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();

            // No mapping with this path means the locality is new for this property. The TaxType
            // and StateCode mappings are added alongside it with no columns, and only the first
            // mapping receives the dropped column below.
            if (mapping == null)
            {
                // New locality, also add a TaxType drop zone and StateCode drop zone

                // Create new mapping
                mapping = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
               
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

                // Add TaxType drop zone - LocalItems[LocalCode=ESD]/TaxType
                propertyPath = _getPropertyPath(m_localCode, "TaxType");
                EmployeePropertyColumnMappings mapping2 = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                mapping2.DataSourceType = DataSourceType.Addition;
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(mapping2);

                // Add StateCode drop zone - LocalItems[LocalCode=ESD]/StateCode
                propertyPath = _getPropertyPath(m_localCode, "StateCode");
                EmployeePropertyColumnMappings mapping3 = new EmployeePropertyColumnMappings { ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
            
                mapping3.DataSourceType = DataSourceType.Addition;
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(mapping3);
            }

            // Now add column to mapping
            T99RMappingSupport.AddColumnToMapping(m_dropZone, mapping, m_droppedColumn);

            // Setting DialogResult to true is what lets ShowDialog copy the selections into its
            // out parameters.
            this.DialogResult = true;
            Close();
        }

        private string _getPropertyPath(string localCode, string propertyName)
        {
            // For example, local code ABC and property Wages give LocalItems[LocalCode=ABC]/Wages.
            return "LocalItems[LocalCode=" + localCode + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cboStates_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cboLocalities.IsEnabled = (cboStates.SelectedItem != null);

            if (cboLocalities.IsEnabled)
            {
                TaxTypeItem tx = new TaxTypeItem();
                tx.Name = CustomLocalityNameString;
                // Only tax types whose State equals the selected code and whose Category is Local
                // are listed, and the custom entry is inserted at index 0 ahead of them.
                var taxTypeItems = Bratalin.NuForms.AufInterop.TaxTypes.Instance.Where(tt => tt.State == cboStates.SelectedItem.ToString() && tt.Category == "Local").ToList();
                taxTypeItems.Insert(0,tx);
                cboLocalities.DataContext = taxTypeItems;
            }
        }

        private void cboLocalities_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // When nothing is selected, such as while the user is typing, edtLocality keeps
            // whatever enabled state it already had.
            if (cboLocalities.SelectedIndex != -1)
            {
                if (((TaxTypeItem)cboLocalities.SelectedItem).Name == CustomLocalityNameString)
                {
                    edtLocality.IsEnabled = true;
                    return;
                }
                edtLocality.IsEnabled = false;
            }
        }
    }
}
