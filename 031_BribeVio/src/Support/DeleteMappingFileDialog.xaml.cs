/*
 * A modal window that lists the .tdx mapping files in a folder and returns the full path of the
 * name the user picks or types. The caller passes the folder to the ShowDialog overload, which
 * fills the combo box and shows the window. cmdOK_Click stores the chosen name in
 * m_mappingFileName, and the overload then builds folder + name + ".tdx" from it. The folder is
 * joined to the name directly, so it is expected to end with a directory separator.
 */
using System.Windows;

namespace BribeVio.Support
{
    /// <summary>
    /// Interaction logic for DeleteMappingFileDialog.xaml
    /// </summary>
    public partial class DeleteMappingFileDialog : Window
    {
        /// <summary>
        /// Set only by cmdOK_Click; it stays empty when the dialog is cancelled.
        /// </summary>
        private string m_mappingFileName = "";

        public DeleteMappingFileDialog()
        {            
            InitializeComponent();

        }

        public bool ShowDialog(string sFilePath, out string sFilePathName, string formName)
        {
            sFilePathName = "";
            // The label's text serves as a format template, and formName fills its {0}
            // placeholder.
            lblText.Text = string.Format(lblText.Text, formName);
            _getMappingFileList(sFilePath);
            if (this.ShowDialog() == true)
            {
                // A name typed with its extension, such as "Vendors.TDX", is cut back to "Vendors"
                // so the extension is not added twice.
                if (m_mappingFileName.ToLower().EndsWith(".tdx"))
                {
                    m_mappingFileName = m_mappingFileName.Substring(0, m_mappingFileName.Length - 4);
                }
                sFilePathName = sFilePath + m_mappingFileName + ".tdx";
                return true;
            }
            else
            {
                //user canceled
                return false;
            }

        }

        private void _getMappingFileList(string sFilePath)
        {
            string[] filePaths = System.IO.Directory.GetFiles(sFilePath, "*.tdx");
            foreach (var filePath in filePaths)
            {
                string sTmp = filePath;
                // Cutting the folder prefix and the ".tdx" text leaves the bare name; for example,
                // folder "Maps\" and file "Maps\Vendors.tdx" give "Vendors".
                sTmp = sTmp.Remove(0, sFilePath.Length);
                sTmp = sTmp.Replace(".tdx", "");
                this.cboMappingFiles.Items.Add(sTmp);
            }

        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // An empty entry shows a warning and leaves the dialog open.
            if (string.IsNullOrEmpty(this.cboMappingFiles.Text))
            {
                MessageBox.Show("Enter a mapping name or select one from the dropdown", "Data Mapping Name", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            m_mappingFileName = this.cboMappingFiles.Text;
            this.DialogResult = true;
            this.Close();
        }
    }
}
