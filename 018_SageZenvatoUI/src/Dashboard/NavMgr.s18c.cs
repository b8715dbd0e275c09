// What CloudConnect calls on the dashboard, held here only until the dashboard's own NavMgr
// (src/Dashboard/NavMgr.cs, the dashboard group) is in the tree: the csproj leaves this file out
// once that file exists.
namespace Sage.Zenvato.UI.Dashboard
{
    public class NavMgr
    {
        /// <summary>The dashboard the host shows; none without the host window.</summary>
        public static NavMgr Instance { get; private set; }

        public void RefreshSageDriveLabel()
        {
        }

        public void ShowSmartPostingLink(bool show)
        {
        }
    }
}
