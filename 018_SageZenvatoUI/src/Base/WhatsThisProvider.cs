using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Zenvato.InterOp.Managed;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// "What's This?" help of a window's controls: each control may have a help topic; asking for
    /// help on an enabled control opens its topic.
    /// </summary>
    public class WhatsThisProvider : Component
    {
        private readonly Dictionary<Control, int> m_ids = new Dictionary<Control, int>();
        private readonly HashSet<Control> m_enabled = new HashSet<Control>();

        public void SetWhatsThisEnabled(Control control, bool enabled)
        {
            if (enabled)
            {
                if (m_enabled.Add(control))
                    control.HelpRequested += OnHelpRequested;
            }
            else if (m_enabled.Remove(control))
            {
                control.HelpRequested -= OnHelpRequested;
            }
        }

        public void SetWhatsThisID(Control control, int id)
        {
            m_ids[control] = id;
        }

        private void OnHelpRequested(object sender, HelpEventArgs e)
        {
            Control control = (Control)sender;
            int id;
            if (!m_ids.TryGetValue(control, out id) || id == 0)
                return;
            PAWHelp.ShowOurHelp(control.Handle.ToInt32(), id);
            e.Handled = true;
        }
    }
}
