namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The event args handler for engine shutdown event
    /// </summary>
    public delegate void EngineShutdownHandler(object sender);
}
