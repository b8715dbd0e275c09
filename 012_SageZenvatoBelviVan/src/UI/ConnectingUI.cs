using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.Zenvato.BelviVan.Properties;
using Sage.Zenvato.UI;

namespace Sage.Zenvato.BelviVan.UI
{
    /// <summary>
    /// The ConnectingUI is a dialog box that is displayed while connecting to the online service,
    /// to tell the user what is going on while the connection is made.
    /// </summary>
    public partial class ConnectingUI : BaseZenvatoForm
    {
        /// <summary>
        /// Constructor for the ConnectingUI. 
        /// </summary>        
        public ConnectingUI()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which would otherwise overwrite the localized
            // title and message with the designer defaults.
            this.Text = ResourceManager.Instance.GetString("Connecting.UI.Dialog.Title");
            this.m_messageLabel.Text = ResourceManager.Instance.GetString("Connecting.UI.Dialog.Message");
        }
    }
}
