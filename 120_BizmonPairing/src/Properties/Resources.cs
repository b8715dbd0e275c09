using System.Drawing;
using System.Reflection;

namespace Sage.BusinessMonitor.UI.Properties
{
    /// <summary>
    /// Resources of the pairing dialog. The first commit's resource file is gone; the 16x16 window
    /// icon bitmap is shipped as an embedded PNG.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap BIZ_MON_ICONS_16
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Sage.BusinessMonitor.UI.Properties.Resources.BIZ_MON_ICONS_16.png"))
                {
                    return new Bitmap(stream);
                }
            }
        }
    }
}
