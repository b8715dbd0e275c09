/*
 * A group box in which Enter moves focus the way Tab does. A protected method still gives
 * subclasses the untranslated key handling.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    [DesignTimeVisible(true)]
    public class ZenvatoGroupBox : GroupBox
    {
        [SuppressMessage("Microsoft.Security", "CA2122")]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Modifier bits are kept, so Shift+Enter is passed on as Shift+Tab.
            if ((keyData & Keys.KeyCode) == Keys.Enter)
            {
                return base.ProcessDialogKey(((keyData & Keys.Modifiers) | Keys.Tab));
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Calling base here runs GroupBox's own handling, which skips the Enter-to-Tab change in
        /// the override above.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122")]
        protected bool BaseWrapperProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }
    }
}
