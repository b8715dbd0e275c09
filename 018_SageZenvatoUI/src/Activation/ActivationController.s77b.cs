// The activation screens' controller (Sage.Zenvato.UI.Activation), which no part holds; here only the
// member that 077's cloud-invoicing screens call when the payment cloud can't be reached.
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Activation
{
    public static partial class ActivationController
    {
        /// <summary>Tells the user that the service needs an Internet connection.</summary>
        public static void ShowNonInternetConnectionMessage()
        {
            MessageBox.Show(ApplicationSession.MainWindow,
                "Activation needs a connection to the Internet. Check the connection and try again.",
                "Activation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
