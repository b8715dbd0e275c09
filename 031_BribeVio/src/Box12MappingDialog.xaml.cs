/*
 * Lets the user pick a W-2 Box 12 code for a dropped import column and records that column in the
 * drop zone's property mappings. ShowDialog fills pnlItems with code and description pairs, then
 * blocks until the window closes. For filing year 2010 the pairs come from an embedded settings
 * resource, and for other years from that year's SQLite tax table. Checking a radio button stores
 * its code in m_lastCodeSelected. cmdOK_Click turns that code into a Box12Items property path,
 * reuses or creates the mapping for it, and adds the column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Bratalin.NuForms.AufInterop;
using System.Data.SQLite;
using System.Text;

namespace BribeVio
{
    public partial class Box12MappingDialog : Window
    {
        private DropZoneBox m_dropZone;
        private ImportColumn m_droppedColumn;
        /// <summary>
        /// Empty means no radio button has been checked yet, and cmdOK_Click refuses to continue in
        /// that case.
        /// </summary>
        private String m_lastCodeSelected = "";

        public Box12MappingDialog()
        {
            InitializeComponent();
        }

        public Boolean ShowDialog(DropZoneBox dropZone, ImportColumn droppedColumn)
        {
            m_dropZone = dropZone;
            m_droppedColumn = droppedColumn;

            // The caption's own text is the format string, and its {0} receives the dropped
            // column's name.
            lblCaption.Text = String.Format(lblCaption.Text, droppedColumn.ColumnName);

            if (MainWindowW2.Instance.GetFilingYear() == 2010)
            {
                // Each parsed settings line is indexed as fields: the first is the code and the
                // second is the description.
                List<Box12InfoItem> codes = SettingsFileReader.ParseSettingsFile(Properties.Resources.Box12Info2010)
                    .Select(l => new Box12InfoItem { Code = l[0], Desc = l[1] }).ToList();

                pnlItems.DataContext = codes;
            }
            else
            {
                // The SQLite database file is looked up in the application's base directory.
                string dataFilePath = AppDomain.CurrentDomain.BaseDirectory + "BratalinData.sqlite";
                string connstr = string.Format("Data Source={0}", dataFilePath);
                List<Box12InfoItem> codes = new List<Box12InfoItem>();
                using (SQLiteConnection connection = new SQLiteConnection(connstr))
                {
                    string year = MainWindowW2.Instance.GetFilingYear().ToString();
                    StringBuilder builder = new StringBuilder();
                    // The table name is built from the filing year, so 2023 reads from
                    // TaxTable2023; only active rows in category W2 and subcategory Box12 are
                    // returned.
                    builder.Append("SELECT active, category, subcategory, name, w2Name FROM TaxTable");
                    builder.Append(year);
                    builder.Append(" WHERE category = 'W2' AND subcategory = 'Box12' AND active != 0;");
                    using (SQLiteCommand command = new SQLiteCommand(builder.ToString(), connection))
                    {
                        connection.Open();

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 3 is name, and the description is the text after its
                                // second '-', so "A - B - Deferrals" yields "Deferrals". With no
                                // '-', or with only one, the second search returns -1 and
                                // Substring(0) keeps the whole name.
                                String line = reader.GetValue(3).ToString();
                                
                                int plusIndex = line.IndexOf('-');
                                int secondPlusIndex = line.IndexOf('-', plusIndex + 1);

                                // The code comes from the w2Name column, not from the name text.
                                String code = reader.GetValue(4).ToString();
                                code = code.Trim();

                                String desc = line.Substring(secondPlusIndex + 1);
                                desc = desc.Trim();


                                Box12InfoItem boxItem = new Box12InfoItem { Code = code, Desc = desc };
                                codes.Add(boxItem);
                            }
                        }
                    }
                }

                pnlItems.DataContext = codes;
            }

            // The parameterless ShowDialog returns a nullable bool. Closing through Cancel leaves
            // DialogResult unset, which reads as false here.
            return ShowDialog().Value;
        }

		/// <summary>
		/// One row bound into pnlItems: a Box 12 code and its description text.
		/// </summary>
		class Box12InfoItem
		{
			public String Code { get; set; }
			public String Desc { get; set; }
		}

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {

            if (m_lastCodeSelected == "")
            {
                MessageBox.Show("A Box 12 code must be selected", "Create Box 12 Mapping", MessageBoxButton.OK, MessageBoxImage.Hand);

                return;
            }

            // Code D yields "Box12Items[Code=D]/Value". SingleOrDefault below throws if two
            // mappings share a path, so at most one mapping per path is assumed.
            string propertyPath = _getPropertyPath(m_lastCodeSelected, "Value");

            // If there is an existing mapping with that property path, use it

            EmployeePropertyColumnMappings existingMapping = m_dropZone.ViewModel.EmployeePropertyMappings.Where(epm => epm.PropertyPath == propertyPath).SingleOrDefault();
            if (existingMapping == null)
            {
                // Create a new mapping
                existingMapping = new EmployeePropertyColumnMappings { DataSourceType = DataSourceType.Addition, ImportColumns = new List<ImportColumn>(), PropertyPath = propertyPath };
                // New Box 12 mappings use Addition, and a later drop on the same code finds and
                // reuses this mapping.
                m_dropZone.ViewModel.EmployeePropertyMappings.Add(existingMapping);
            }

            MappingSupport.AddColumnToMapping(m_dropZone, existingMapping, m_droppedColumn);

            DialogResult = true;
            Close();

        }

        private string _getPropertyPath(string box12Code, string propertyName)
        {
            return "Box12Items[Code=" + box12Code + "]/" + propertyName;
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Each radio button's DataContext is the Box12InfoItem it was bound to. Only the most
            // recently checked button's code is kept.
            m_lastCodeSelected = ((Box12InfoItem)(((RadioButton)sender).DataContext)).Code;
        }
    }
}
