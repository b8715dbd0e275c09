using System;
using Sage.Zenvato.Common.Filter;

namespace Sage.Zenvato.BusinessLogic.Filter
{
    /// <summary>
    /// The sales-rep filter (only sales reps, or everyone but them) of an employee list that
    /// tells its listeners when the "hide inactive records" option it carries changes.
    /// </summary>
    public class AMNotificationAwareSalesRepFilter : SalesRepFilter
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
