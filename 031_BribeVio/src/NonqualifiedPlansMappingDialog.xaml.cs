/*
 * Lets the user assign a dropped import column to one of two nonqualified plan properties, G or N.
 * ShowDialog stores the drop zone and column in fields and fills the caption before the window
 * opens. The OK handler reads those fields back, finds or creates the mapping for the chosen
 * plan's property path and adds the column to it through MappingSupport. Cancel closes without
 * touching any mapping, so the caller gets false.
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
    /// Interaction logic for NonqualifiedPlansMappingDialog.xaml
    /// </summary>
    public partial class NonqualifiedPlansMappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;

        public NonqualifiedPlansMappingDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;

            // The caption's designer text acts as a format template, and its {0} placeholder
            // receives the dropped column's name.
            lblCaption.Text = String.Format(lblCaption.Text, droppedColumn.ColumnName);

            // ShowDialog yields true only when OK has set DialogResult, and false after Cancel.
            return base.ShowDialog().Value;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            if (optPlanG.IsChecked == false && optPlanN.IsChecked == false)
            {
                MessageBox.Show("A nonqualified plan must be selected", "Map Import Column", MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                return;
            }

            String propertyPath = _getPropertyPath();
            // SingleOrDefault expects at most one mapping per property path in the view model, and
            // a second match would throw.
            EmployeePropertyColumnMappings epmc =
                m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).
                    SingleOrDefault();
            if (epmc == null)
            {
                // A new plan mapping starts with an empty column list and Addition as its source
                // type, while an existing mapping keeps its own type.
                epmc = new EmployeePropertyColumnMappings
                            {
                                DataSourceType = DataSourceType.Addition,
                                ImportColumns = new List<ImportColumn>(),
                                PropertyPath = propertyPath
                            };
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(epmc);
            }

            MappingSupport.AddColumnToMapping(m_dropZone, epmc, m_droppedColumn);

            DialogResult = true;
            Close();
        }

        private String _getPropertyPath()
        {
            // This is reached only after cmdOK has made sure one option is checked, so anything
            // other than G means N.
            if (optPlanG.IsChecked.GetValueOrDefault())
            {
                // Plan G is selected
                return "NonqualifiedPlanG";
            }
            else
            {
                // Plan N is selected
                return "NonqualifiedPlanN";
            }
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
