// Stands in for the native application's message filter (PAWLegacy.PAWMessageFilter of the host's
// mixed image), which pre-translates the messages of its own MFC windows (their accelerators and dialog
// keys) before the managed loop dispatches them. The stand-in's windows are WinForms windows that
// translate their own keys, so no message is taken out of the loop.
using System.Windows.Forms;

namespace PAWLegacy
{
    public class PAWMessageFilter
    {
        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }
    }
}
