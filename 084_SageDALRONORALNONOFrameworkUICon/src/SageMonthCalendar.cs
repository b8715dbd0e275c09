/*
 * Exposes MonthCalendar for designer use, and lets code in the same assembly create its native
 * window handle on demand through ForceToCreateHandle.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    [DesignTimeVisible(true)]
    public class SageMonthCalendar : MonthCalendar
    {
        public SageMonthCalendar() : base()
        {
        }

        internal void ForceToCreateHandle()
        {
            base.CreateHandle();
        }
    }
}
