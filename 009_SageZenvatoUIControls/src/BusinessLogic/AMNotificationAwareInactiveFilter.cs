using System;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.BusinessLogic.Filter
{
    /// <summary>
    /// The inactive-records filter of an entity list that tells its listeners when the "hide
    /// inactive records" option it carries changes; look-up controls listen and reload.
    /// </summary>
    public class AMNotificationAwareInactiveFilter : InActiveFilter
    {
        public event EventHandler HideInactiveGlobalOptionChanged;

        /// <summary>The option; setting another value tells the listeners.</summary>
        public new bool HideInActiveRecords
        {
            get { return base.HideInActiveRecords; }
            set
            {
                if (base.HideInActiveRecords != value)
                {
                    base.HideInActiveRecords = value;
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
