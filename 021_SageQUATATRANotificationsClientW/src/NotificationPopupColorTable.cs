/*
 * A menu colour table whose single override gives selected menu items a fixed colour parsed from
 * an HTML hex code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.QUATATRA.Notifications.Client.WinForms
{
    class NotificationPopupColorTable: ProfessionalColorTable
    {

        public override Color MenuItemSelected
        {
            get { return ColorTranslator.FromHtml("#006046"); }
        }
    }    
}
