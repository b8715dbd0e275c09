using Sage.Zenvato.UI.Controls;

namespace Sage.Zenvato.UI.Maintenance
{
    /// <summary>
    /// A maintenance window as its controller sees it: the look-up box (SDE) that names the record
    /// shown.
    /// </summary>
    public interface IMaintenanceView
    {
        EntitySDE SDE { get; }
    }
}
