/*
 * Dialog that collects a URL in a text box. OK sets DialogResult to true, which closes it, and the
 * caller then reads the entered text through getUrl.
 */
namespace ErrorReport
{
    /// <summary>
    /// SupportUrl.xaml 的交互逻辑
    /// </summary>
    public partial class SupportUrl : System.Windows.Window
    {
        public SupportUrl()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        public string getUrl()
        {
            return txtUrl.Text;
        }
    }
}
