using System;

namespace Sage.Zenvato.UI.Dashboard
{
    /// <summary>
    /// The fixed GUIDs of the dashboard's built-in pages (how a page is found again: its saved settings, the
    /// default tab of a tabbed page). The first commit names them but gives no values; these are this build's.
    /// </summary>
    public static class DashboardDefaultModules
    {
        public static readonly Guid SERVICES_CENTER_PANEL_GUID = new Guid("5a454e56-0018-4000-8000-000000000001");
        public static readonly Guid PAYMENT_CENTER_PANEL_GUID = new Guid("5a454e56-0018-4000-8000-000000000002");
        public static readonly Guid PAYA_PAYMENT_CENTER_PANEL_GUID = new Guid("5a454e56-0018-4000-8000-000000000003");
        public static readonly Guid FORTIS_PAYMENT_CENTER_PANEL_GUID = new Guid("5a454e56-0018-4000-8000-000000000004");
    }
}
