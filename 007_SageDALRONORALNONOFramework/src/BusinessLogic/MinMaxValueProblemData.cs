using System;

namespace Sage.DALRONO.RALNONO.Framework.BusinessLogic
{
    /// <summary>
    /// This class cares 3 properties MinValue, MaxValue and Value.
    /// This class is used in <see cref="MinMaxValueProblem"/> <see cref="TableProblem"/>
    /// and it contains all needed datas for the these objects, which use it.
    /// </summary>
    /// <typeparam name="T"><see cref="Type"/> in which the owner of this members stored.</typeparam>
    public class MinMaxValueProblemData<T>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="minValue">The allowed minimal value.</param>
        /// <param name="maxValue">The allowed maximal value.</param>
        /// <param name="value">The value which should validate.</param>
        public MinMaxValueProblemData( T minValue, T maxValue, T value)
        {
            // Holds the allowed range and the value to check against it; no check is done here,
            // and min is not required to be at most max.
            MinValue  = minValue;
            MaxValue  = maxValue;
            Value     = value;
        }

        #region Properties
        /// <summary>
        /// Gets/sets the MinValue property.
        /// </summary>
        public T MinValue { get; set; }

        /// <summary>
        /// Gets/sets the MaxValue property.
        /// </summary>
        public T MaxValue { get; set; }

        /// <summary>
        /// Gets/sets the Value property.
        /// </summary>
        public T Value { get; set; }
        #endregion
    }
}
