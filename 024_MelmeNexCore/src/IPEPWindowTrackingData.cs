namespace MelmeNex.Core
{

    /// <summary>
    /// This interface is for pushing a data-driven model of rule execution
    /// unopinionated to the data storage.
    /// </summary>
    /// <remarks>
    /// Can be implemented to a datatable, a custom service, a database service, etc.
    /// </remarks>
    public interface IPEPWindowTrackingData
    {
        /// <summary>
        /// One record per window for a context, machine and user on the date captured.
        /// </summary>
        string ContextID { get; set; }
        string WindowName { get; set; }
        string MachineId { get; set; }
        string UserId { get; set; }
        System.DateTime DateCaptured { get; set; }
        int ActivationCount { get; set; }
        /// <summary>
        /// Stored as an int; the unit is not fixed by this interface.
        /// </summary>
        int ActivationTime { get; set; }
    }


}
