namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Factory to instantiate an action service
    /// </summary>
    public interface IActionServiceFactory
    {
        /// <summary>
        /// Returns an new action service
        /// </summary>
        IActionService Create();
    }
}
