using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Sage.Zenvato.UI.ProcessFlow.Properties
{
    /// <summary>
    /// The panel's images, looked up by name. The part's own picture table is not in the repository;
    /// 018's (Sage.Zenvato.UI.Properties.Resources) holds the same pictures under the same names.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                    s_resourceManager = new ResourceManager("Sage.Zenvato.UI.Properties.Resources", typeof(Sage.Zenvato.UI.ZenvatoForm).Assembly);
                return s_resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static Bitmap Image(string name)
        {
            try
            {
                return (Bitmap)ResourceManager.GetObject(name, Culture);
            }
            catch (MissingManifestResourceException)
            {
                return null;
            }
        }

        internal static Bitmap ProcessFlowBackground { get { return Image("ProcessFlowBackground"); } }
        internal static Bitmap Workflow_panel_tab_open_bgtile { get { return Image("Workflow_panel_tab_open_bgtile"); } }
        internal static Bitmap Workflow_panel_tab_open_no_bg { get { return Image("Workflow_panel_tab_open_no_bg"); } }
    }
}
