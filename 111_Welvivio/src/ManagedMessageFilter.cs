/*
 * Windows Forms message filter that forwards messages to a shared PAWMessageFilter, except those
 * in the 0xC000 to 0xFFFF range Windows reserves for registered messages.
 */
using System.Windows.Forms;
using System.Security;
using PAWLegacy;

namespace Welvivio
{
    [SuppressUnmanagedCodeSecurity]
    public class ManagedMessageFilter : System.Windows.Forms.IMessageFilter
    {
        static readonly int REGISTERED_MSG_MIN = 0xC000;
        static readonly int REGISTERED_MSG_MAX = 0xFFFF;
        
        static PAWMessageFilter filter = new PAWMessageFilter();

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg >= REGISTERED_MSG_MIN && m.Msg <= REGISTERED_MSG_MAX)
            {
                // Returning false lets these messages dispatch normally.
                return false;
            }
            else
            {
                return filter.PreFilterMessage(ref m);
            }
         }
      }
  }
