using System;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Holds two values, such as the bounds of a range.
    /// </summary>
    [Serializable]
    public class Pair
    {
        /// <summary>
        /// First value of the pair.
        /// </summary>
        public object First { get; set; }

        /// <summary>
        /// Second value of the pair.
        /// </summary>
        public object Second { get; set; }
    }
}
