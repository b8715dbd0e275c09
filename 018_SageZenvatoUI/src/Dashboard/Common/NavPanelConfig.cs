using System;
using System.Collections;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.UI.Dashboard.UserControls
{
    /// <summary>
    /// A dashboard page's settings, kept with the user's dashboard settings (the NavAids_Settings preferences):
    /// "&lt;page&gt;.DefaultMenu", the tab (by its page GUID) a tabbed page shows first, and "&lt;tab GUID&gt;.Show",
    /// whether a tab shows its content (shown unless set otherwise).
    /// </summary>
    public class NavPanelConfig
    {
        private readonly NavMgr.PanelIds m_panelId;

        public NavPanelConfig(NavMgr.PanelIds panelId)
        {
            m_panelId = panelId;
        }

        /// <summary>The page's settings by name (only those that are set).</summary>
        public Hashtable LoadSettings()
        {
            var settings = new Hashtable();
            using (var preferences = new MachineUserPreferences(PreferenceGroup.NavAids_Settings, RegistryOpenMode.Read))
            {
                string defaultMenu = preferences.GetValue(m_panelId + ".DefaultMenu", string.Empty);
                if (!string.IsNullOrEmpty(defaultMenu))
                    settings["DefaultMenu"] = defaultMenu;
            }
            return settings;
        }

        /// <summary>Whether the tab of the page GUID shows its content.</summary>
        public bool LoadShowHideSettingForCurrentPanel(Guid panelGuid)
        {
            using (var preferences = new MachineUserPreferences(PreferenceGroup.NavAids_Settings, RegistryOpenMode.Read))
                return preferences.GetValue(panelGuid + ".Show", true);
        }
    }
}
