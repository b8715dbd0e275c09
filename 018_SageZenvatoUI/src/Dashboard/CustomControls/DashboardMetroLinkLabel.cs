using System.Windows.Forms;
using Sage.Zenvato.UI.Controls;
using Sage.Zenvato.UI.Dashboard.Common;

namespace Sage.Zenvato.UI.Dashboard.CustomControls
{
    /// <summary>A dashboard link: clicking it starts the task its Tag names.</summary>
    public class DashboardMetroLinkLabel : MetroLinkLabel
    {
        protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
        {
            base.OnLinkClicked(e);
            if (Tag is TaskManager.StockTasks.Commands)
                TaskManager.StockTasks.Execute((TaskManager.StockTasks.Commands)Tag);
        }
    }
}
