/*
 * Multiplies the values of its two children as doubles and reports double as its value type;
 * unlike the boolean operators it has no temporal-constraint handling.
 */
using System;

using MelmeNex.Old.Interfaces;
using System.Xml.Serialization;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Represents multiplication of two values.
    /// </summary>
    [Serializable]
    public class MultiplyOperator : BinaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        #region ctor
        //Default constructor for serialization
        public MultiplyOperator()
            : base()
        { }

        /// <summary>
        /// Calling base() rather than this() skips nothing, since the default constructor has an
        /// empty body.
        /// </summary>
        public MultiplyOperator(Expression left, Expression right) : base()
        {
            Left = left;
            Right = right;
        }
        #endregion

        #region Properties
        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(Version);
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }
        #endregion

        #region Overrides

        internal override object Evaluate(BaseWindowEventArgs args)
        {
            object leftValue = Left.Evaluate(args);
            object rightValue = Right.Evaluate(args);
            double l = Convert.ToDouble(leftValue);
            double r = Convert.ToDouble(rightValue);
 
            double value = l*r;
            OnEvaluated(value, args);

            return value;
        }
        #endregion

        #region Data
        static MultiplyOperator()
        {
            // This reports double, matching what Evaluate returns.
            ms_valueType = typeof(double);
        }
        private static Type ms_valueType;
        #endregion
    }
}
