/*
 * Makes Enter move focus like Tab by rewriting the key before dialog-key handling, keeping
 * modifiers so Shift+Enter acts as Shift+Tab.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for ZenvatoUserControl.
    /// TEAM: UIDEV
    /// LAYER: Presentation - Custom Control
    /// 
	/// </summary>
    [DesignTimeVisible(true)]
    public partial class ZenvatoUserControl : UserControl
    {
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
			if((keyData & System.Windows.Forms.Keys.KeyCode) == System.Windows.Forms.Keys.Return)
			{
				return base.ProcessDialogKey(keyData & System.Windows.Forms.Keys.Modifiers | System.Windows.Forms.Keys.Tab);
			}
			else
			{
				return base.ProcessDialogKey(keyData);
			}
        }

        /// <summary>
        /// Lets subclasses reach the base dialog-key handling without the Enter-to-Tab rewrite.
        /// </summary>
        protected bool BaseWrapperProcessDialogKey( System.Windows.Forms.Keys keyData )
        {
            return base.ProcessDialogKey( keyData );
        }
	}
}
