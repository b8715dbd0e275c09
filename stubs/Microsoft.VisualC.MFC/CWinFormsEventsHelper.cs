// Stands in for MFC's CWinFormsEventsHelper (the managed half of an MFC control site or view that
// hosts a Windows Forms control): the native site keeps a GCHandle to it, and the hosted control is
// reached through it.
using System.Windows.Forms;

namespace Microsoft.VisualC.MFC
{
    public class CWinFormsEventsHelper
    {
        /// <summary>The Windows Forms control the site hosts.</summary>
        public Control m_pControl;
    }
}
