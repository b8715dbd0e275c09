/*
 * Dialog that collects a vendor key in a text box. OK sets DialogResult to true to close it, after
 * which the caller reads the key through getVendorKey.
 */
namespace ErrorReport
{
    /// <summary>
    /// VendorKeyEntry.xaml 的交互逻辑
    /// </summary>
    public partial class VendorKeyEntry : System.Windows.Window
    {
        public VendorKeyEntry()
        {
            InitializeComponent();
        }
        public string getVendorKey()
        {
            return txtVendorKey.Text;
        }

        private void BtnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
    }
}
