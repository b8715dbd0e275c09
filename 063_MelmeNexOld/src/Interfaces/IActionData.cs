using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines an action data interface
    /// </summary>
    public interface IActionData : ICloneable
    {
        /// <summary>
        /// Gets/sets the name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets/sets the description
        /// </summary>
        string Description { get; set; }
    }
}
