using System;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.BusinessLogic.Filter
{
    /// <summary>
    /// The filter of an entity list that hides inactive records while the "hide inactive" global
    /// option is on; look-up controls listen to HideInactiveGlobalOptionChanged and reload.
    /// </summary>
    public class AMNotificationAwareInactiveFilter : PropertyFilter
    {
        private bool m_hideInactive;

        public event EventHandler HideInactiveGlobalOptionChanged;

        /// <summary>The global option; setting another value tells the listeners.</summary>
        public bool HideInactive
        {
            get { return m_hideInactive; }
            set
            {
                if (m_hideInactive != value)
                {
                    m_hideInactive = value;
                    EventHandler handler = HideInactiveGlobalOptionChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
