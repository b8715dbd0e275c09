/*
 * Shows a boolean grid column as localized "active" or "inactive" text from the Misc strings, with
 * no drawn check mark.
 */
using System.Text;

namespace Privolia.UI.Controls.GridView
{
    public class ActiveColumn : BooleanColumn
    {
        public ActiveColumn()
            : base()
        {
            DrawMark = false;
            TrueString = Sage50UIControlSupport.Instance.GetString("Misc", "MISCACTIVE");
            FalseString = Sage50UIControlSupport.Instance.GetString("Misc", "MISCINACTIVE");
        }
    }
}
