/*
 * Hosts a single designer-built label asking the user to share the company; it adds no behavior.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Users.UserControls
{
    public partial class CloudCollaborationNotSharedControl : UserControl
    {
        public CloudCollaborationNotSharedControl()
        {
            InitializeComponent();
        }
    }
}
