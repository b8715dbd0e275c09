namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// static class for defining the Trigger Kinds
    /// </summary>
    public static class TriggerKinds
    {
        /// <summary>
        /// Activate window kind
        /// </summary>
        public const string ActivateWindowKind = "ActivateWindowKind";

        /// <summary>
        /// Create window kind
        /// </summary>
        public const string CreateWindowKind = "CreateWindowKind";

        /// <summary>
        /// Destroy window kind
        /// </summary>
        public const string DestroyWindowKind = "DestroyWindowKind";

        /// <summary>
        /// Engine shutdown kind
        /// </summary>
        public const string EngineShutdownKind = "EngineShutdownKind";

        /// <summary>
        /// Window focus kind
        /// </summary>
        public const string WindowFocusKind = "WindowFocusKind";
    }

    /// <summary>
    /// Defines a trigger
    /// </summary>
    public interface ITrigger
    {
        /// <summary>
        /// Defines what kind of Trigger this is
        /// </summary>
        string TriggerKind { get; }

        /// <summary>
        /// Evaluate the Trigger
        /// </summary>
        bool Evaluate();

        /// <summary>
        /// Check trigger and send signal
        /// </summary>
        void EvaluateAndSignal();
    }
}
