namespace MelmeNex.Rules
{
    /// <summary>
    /// provides for a very general concept of storing a record about an expression into a rule
    /// </summary>
    public abstract class ExpressionUsageRecord
    {
        /// <summary>
        /// Indicates different types of information records that can occur.
        /// </summary>
        public enum ExpressionUsageType
        {
            /// <summary>
            /// Denotes a record of type <see cref="FrequencyRecord"/>
            /// </summary>
            Frequency
        }

        /// <summary>
        /// return the type of record denoted by the instance.
        /// </summary>
        public abstract ExpressionUsageType Type { get;}
    }
}
