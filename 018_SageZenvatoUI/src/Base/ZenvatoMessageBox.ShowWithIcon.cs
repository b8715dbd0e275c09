using System.Windows.Forms;

namespace Sage.Zenvato.UI
{
    public partial class ZenvatoMessageBox
    {
        /// <summary>A box with its own text and no help (093's payroll GL account pages).</summary>
        public static DialogResult Show(IWin32Window owner, string text, MessageBoxIcon icon)
        {
            return Show(owner, NO_HELP_ID, text, icon);
        }
    }
}
