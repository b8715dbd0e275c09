/*
 * Dialog that shows the information text passed to its constructor and closes with DialogResult
 * true on OK. Copy places the text on the clipboard and confirms with a message box.
 */
using System.Windows;

namespace ErrorReport
{
    /// <summary>
    /// SystemRequirementsDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SystemRequirementsDialog : Window
    {
        public SystemRequirementsDialog(string infoText)
        {
            InitializeComponent();
            txtInfo.Text = infoText;
        }
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            // Copies the full text box content, including any edits the user made.
            Clipboard.SetText(txtInfo.Text);
            MessageBox.Show("Copied to Clipboard");
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
