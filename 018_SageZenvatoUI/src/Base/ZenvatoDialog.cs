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

        /// <summary>A dialog with its help map id (027's reminders and update list pass 0, 0 and the id).</summary>
        public ZenvatoDialog(int parentWindow, int dialogId, int helpLevel) : this()
        {
            HelpLevel = helpLevel;
        }
    }
}
