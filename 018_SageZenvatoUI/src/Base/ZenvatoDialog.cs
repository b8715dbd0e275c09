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

        /// <summary>A dialog whose help topic is helpLevel (the first two numbers are the native dialog's style and resource id, unused here).</summary>
        public ZenvatoDialog(uint style, int resourceId, int helpLevel)
            : this()
        {
            HelpLevel = helpLevel;
        }
    }
}
