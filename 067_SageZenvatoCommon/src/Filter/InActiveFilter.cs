/*
 * Extends EntityFilter with a hide-inactive flag that is seeded from a stored machine preference
 * whenever a filter is constructed, so every derived filter starts from that option.
 */
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common.Filter
{
    public class InActiveFilter : EntityFilter
    {
        private bool m_hideInActiveRecords;

        public InActiveFilter() : base()
        {
            using (MachineUserPreferences prefs = new MachineUserPreferences())
            {
                prefs.Open(PreferenceGroup.Options, Sage.Zenvato.Common.RegistryOpenMode.Read);
                // The preferences are opened read-only, and false is the default passed to
                // GetValue. Callers can still override the flag afterwards through the setter.
                HideInActiveRecords = prefs.GetValue(Preference.Option_showactiverecordsonly_bool, false);
                 prefs.Close();
            }
        }

        public bool HideInActiveRecords
        {
            get
            {
                return m_hideInActiveRecords;
            }
            set
            {
                m_hideInActiveRecords = value;
            }
        }  
    }
}
