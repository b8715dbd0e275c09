/*
 * A modal window that lets the user either reopen a .tdx mapping file from a folder or choose to
 * create a new one. The ShowDialog overload fills the combo box, and if the folder has no mapping
 * files it returns false without showing anything. The radio buttons switch the combo box on or
 * off. cmdOK_Click reads that enabled state to decide whether to store the selected name or an
 * empty one in m_mappingFileName. The overload then joins the folder, that name and ".tdx".
 */
using System.Windows;

namespace BribeVio.Support
{
    /// <summary>
    /// Interaction logic for OpenMappingFileDialog.xaml
    /// </summary>
    public partial class OpenMappingFileDialog : Window
    {
        /// <summary>
        /// This is empty after Cancel, and also after OK when "create new" was chosen.
        /// </summary>
        private string m_mappingFileName = "";

        public OpenMappingFileDialog()
        {
            InitializeComponent();
        }

        public bool ShowDialog(string sFilePath, out string sFilePathName, string formName)
        {
            sFilePathName = "";
            // The contents of both radio buttons and the label are format templates, and formName
            // fills each {0} placeholder.
            radBtnCreateNew.Content = string.Format(radBtnCreateNew.Content.ToString(), formName);
            radBtnSelectPrevious.Content = string.Format(radBtnSelectPrevious.Content.ToString(), formName);
            lblText.Text = string.Format(lblText.Text, formName);
            _getMappingFileList(sFilePath);

            //if no files to show, just return false
            if (this.cboMappingFiles.Items.Count < 1)
                return false;

            if (this.ShowDialog() == true)
            {
                // When "create new" was chosen the name is empty, so the result is just the folder
                // plus ".tdx". The method still returns true in that case.
                sFilePathName = sFilePath + m_mappingFileName + ".tdx";
                return true;
            }
            else
            {
                //user canceled file open
                return false;
            }

        }

        private void _getMappingFileList(string sFilePath)
        {
            string[] filePaths = System.IO.Directory.GetFiles(sFilePath, "*.tdx");            
            foreach (var filePath in filePaths)
            {
                string sTmp = filePath;
                // The folder prefix and the ".tdx" text are removed so the combo box shows bare
                // names.
                sTmp = sTmp.Remove(0, sFilePath.Length);
                sTmp = sTmp.Replace(".tdx", "");
                this.cboMappingFiles.Items.Add(sTmp);
            }

            //select the first one so user doesn't have to if there is only 1
            if(this.cboMappingFiles.Items.Count == 1)
                this.cboMappingFiles.SelectedIndex = 0;
        }

        private void cmdOK_Click(object sender, RoutedEventArgs e)
        {
            // An enabled combo box means "select previous" is checked, so a name is required.
            // Otherwise OK means "create new".
            if (this.cboMappingFiles.IsEnabled)
            {
                if (string.IsNullOrEmpty(this.cboMappingFiles.Text))
                {
                    MessageBox.Show("Select a mapping name or choose Create a new one", "Data Mapping Select", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                m_mappingFileName = this.cboMappingFiles.Text;
            }
            else
            {
                m_mappingFileName = "";
            }
            this.DialogResult = true;
            this.Close();
        }

        private void cmdCancel_Click(object sender, RoutedEventArgs e)
        {
            m_mappingFileName = "";
            this.DialogResult = false;
            this.Close();

        }

        /// <summary>
        /// Disabling the combo box is the signal cmdOK_Click uses to treat OK as "create new".
        /// </summary>
        private void radBtnCreateNew_Checked(object sender, RoutedEventArgs e)
        {
            this.cboMappingFiles.IsEnabled = false;
        }

        private void radBtnSelectPrevious_Checked(object sender, RoutedEventArgs e)
        {
            this.cboMappingFiles.IsEnabled = true;
        }

        private void radBtnCreateNew_Unchecked(object sender, RoutedEventArgs e)
        {

        }
    }
}
