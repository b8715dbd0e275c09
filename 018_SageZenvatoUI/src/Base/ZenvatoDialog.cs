using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// The base of the program's dialogs: a fixed dialog frame, centred on its owner.
    /// </summary>
    public class ZenvatoDialog : BaseZenvatoForm
    {
        public ZenvatoDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
        }
    }
}
