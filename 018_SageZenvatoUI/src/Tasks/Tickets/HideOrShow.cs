/*
 * Declares TimerUpdate, a delegate type taking no arguments and returning nothing.
 */
using System.Windows.Forms;

namespace Sage.Zenvato.UI.Tasks.Tickets
{
    public delegate void TimerUpdate();
}
