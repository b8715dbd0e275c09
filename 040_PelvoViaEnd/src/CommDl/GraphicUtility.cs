using System.Drawing;
using System.Windows.Forms;

namespace PelvoVia.CommDl
{
    /// <summary>
    /// The launcher's shared graphics helper (its library is not in the repo).
    /// </summary>
    public static class GraphicUtility
    {
        /// <summary>The icon common to the tool's windows: the running program's own icon.</summary>
        public static Icon GetCommonAppIcon()
        {
            return Icon.ExtractAssociatedIcon(Application.ExecutablePath);
        }
    }
}
