/*
 * A modal window where the user names a .tdx mapping file to save, either by typing a new name or
 * picking an existing one. The ShowDialog overload lists the folder's current mapping names and
 * shows the window. cmdOK_Click stores the entered text, and the overload returns the folder +
 * name + ".tdx". Unlike the delete dialog, a typed ".tdx" ending is not stripped, so "Vendors.tdx"
 * would yield "Vendors.tdx.tdx".
 */
using System.Windows;

namespace BribeVio.Support
{
    /// <summary>
    /// Interaction logic for SaveMappingFileDialog.xaml
    /// </summary>
    public partial class SaveMappingFileDialog : Window
    {
        private string m_mappingFileName = "";

        public SaveMappingFileDialog()
        {            
            InitializeComponent();
            
        }

        public bool ShowDialog(string sFilePath, out string sFilePathName, string formName)
        {            
            sFilePathName = "";
            lblText.Text = string.Format(lblText.Text, formName);
            // The existing names are listed so the user can choose one to overwrite or type a new
            // one.
            _getMappingFileList(sFilePath);
            if(this.ShowDialog() == true)
            {
                // The folder is joined to the name directly, so it must end with a directory
                // separator.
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
                // For example, folder "Maps\" and file "Maps\Vendors.tdx" give the entry
                // "Vendors".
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
            // Empty text keeps the dialog open; any non-empty text is accepted as it stands.
            if(string.IsNullOrEmpty(this.cboMappingFiles.Text))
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
