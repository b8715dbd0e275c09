using System;

namespace MelmeNex.Rules
{
    /// <summary>
    /// Used to store pairs of items.
    /// </summary>
    [Serializable]
    public class Pair
    {
        /// <summary>
        /// First element in the pair.
        /// </summary>
        public object First { get; set; }
        /// <summary>
        /// Second element in the pair.
        /// </summary>
        public object Second { get; set; }
    }
}
