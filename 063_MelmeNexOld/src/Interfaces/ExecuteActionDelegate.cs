using MelmeNex.Old.Engine;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the ExecuteAction delegate
    /// </summary>
    public delegate void ExecuteActionDelegate(object sender, ActionDataContainer dataContainer);
}
