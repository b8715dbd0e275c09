using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the status codes of the engine
    /// </summary>
    [Flags]
    public enum StatusCode
    {
        /// <summary>
        /// Enabled is 0, so it means no flags are set; test it by equality, not with HasFlag.
        /// </summary>
        Enabled = 0,
        None = Enabled,
        Unset = Enabled,
        IncompatibleContext = 1,
        UserRequestDisabled = 2,
        ConfigurationDisabled = 4,
        UnrecoverableError = 8,
        /// <summary>
        /// No engine or hook exists to hold a status.
        /// </summary>
        Unknown = 16
    }
}
