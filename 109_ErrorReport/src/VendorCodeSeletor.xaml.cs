/*
 * Dialog for choosing a vendor code from a combo box. The combo is filled with a built-in code
 * list sorted at construction, or with a list supplied through VendorList. After OK closes the
 * dialog with DialogResult true, getVendorCode returns the combo's text.
 */
using System;

namespace ErrorReport
{
    /// <summary>
    /// VendorCodeSeletor.xaml 的交互逻辑
    /// </summary>
    public partial class VendorCodeSeletor : System.Windows.Window
    {
        string[] vendorsList = { 
        "STL032","SUM043","SUR041","SYN053","VST060","ABR036","ACB039","ACM038",
        "ACP040","ACW028", "AFG052","AGR025","AGS004","AIP030", "AKM011","APO042", 
        "ASY003","ATX000", "BBD019","BGT048", "BIS049","BWG024","CGR002","CHT014", 
        "CYM012","DED006","EBS033","FMB054","FUN055","GPD001","MAS026","MCC050","MIP007",
        "MYW017","OSA020","OST021","PDI051","PTW008","QBW005","RHS056","RWS009","SCW044",
        "SDW046","SFH057","SIP037","SLM023","SMB029","SNP031","STA034","STC035" };
        public VendorCodeSeletor()
        {
            InitializeComponent();
            // Sorts the array in place alphabetically with the default string comparison, so
            // ABR036 comes first and VST060 last.
            System.Array.Sort(vendorsList);
            cmbVendorCode.ItemsSource = vendorsList;
        }

        private void BtnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }
        public string getVendorCode()
        {
            return cmbVendorCode.Text;
        }
        public void VendorList(string[] vendors)
        {
            // Only an array with two or more codes replaces the built-in list. An empty or
            // single-item array leaves the sorted defaults, and a supplied list is shown in the
            // caller's order.
            if (vendors.Length>1)
            {
                cmbVendorCode.ItemsSource = vendors;
            }
        }
    }
}
