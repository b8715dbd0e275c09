using System.Linq;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Tagging interface used to distinguish treestructurewaec true/false values from other variables
    /// </summary>
    public interface ICriteriaTrueFalseVariable
    {
        /// <summary>
        /// Determines whether the criteria is true
        /// </summary>
        bool IsTrue { get; }

        /// <summary>
        /// Determines whether criteria is false
        /// </summary>
        bool IsFalse { get; }
    }
}
