// Part of the native application stand-in: the native program's customer window (the maintenance window
// that its PEGCMD_CUSTOMERCODE command opens, see MainFrame's launch), plain: its title names the customer
// ID it was opened on (none for a new customer).
using System.Windows.Forms;

namespace PAWLegacy
{
    public class CustomerWindow : Form
    {
        public CustomerWindow(string customerID)
        {
            CustomerID = customerID;
            Text = string.IsNullOrEmpty(customerID) ? "Customer" : "Customer - " + customerID;
        }

        public string CustomerID { get; private set; }
    }
}
