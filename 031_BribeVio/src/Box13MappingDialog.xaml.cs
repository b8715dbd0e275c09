/*
 * Lets the user assign a dropped import column to one of three Box 13 flag properties of the
 * employee. ShowDialog stores the drop zone and column and then blocks. cmdOK_Click requires one
 * option to be checked and gets a property name for it from _getPropertyPath. It then reuses or
 * creates a Single mapping for that path and adds the column. Setting DialogResult to true closes
 * the modal window, so OK needs no explicit Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BribeVio
{
    public partial class Box13MappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;

        public Box13MappingDialog()
        {
            InitializeComponent();
        }

        public Boolean ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;

            lblCaption.Text = String.Format(lblCaption.Text, droppedColumn.ColumnName);

            return ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, so this compares each option against an explicit false.
            if (optRetirementPlan.IsChecked == false && optStatutoryEmployee.IsChecked == false && optThirdPartySickPay.IsChecked == false)
            {
                MessageBox.Show("A Box 13 item must be selected", "Map Import Column", MessageBoxButton.OK, MessageBoxImage.Hand);

                return;
            }

            string propertyPath = _getPropertyPath();

            // If there is an existing mapping with that property path, use it

            EmployeePropertyColumnMappings existingMapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();
            if (existingMapping == null)
            {
                // Create a new mapping
                existingMapping = new EmployeePropertyColumnMappings { DataSourceType = DataSourceType.Single, ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                // Box 13 mappings use DataSourceType.Single, unlike the Addition used for the
                // code-keyed boxes.
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(existingMapping);
            }

            MappingSupport.AddColumnToMapping(m_dropZone, existingMapping, m_droppedColumn);

            DialogResult = true;

        }

        private string _getPropertyPath()
        {
            // Options are tested in order. The final branch returns Is3rdSickPay without checking
            // its radio button, because cmdOK_Click has already rejected the case where none is
            // checked.
            if (optRetirementPlan.IsChecked == true)
            {
                return "IsRetirementPlan";
            }
            else if (optStatutoryEmployee.IsChecked == true)
            {
                return "IsStatutoryEmployee";
            }
            else
            {
                return "Is3rdSickPay";
            }

        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
