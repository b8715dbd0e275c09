/*
 * Boolean membership test that yields true when the left child's value is contained in the list
 * produced by the right child. Under temporal constraints a hit is logged and the answer comes
 * from the constraint test instead. A virtual root that is not being evaluated as root only
 * reports that test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.Engine.Expression
{
    [Serializable]
    public class InExpression : BinaryExpression
    {
        private const uint SCHEMA_VERSION = 2;

        static InExpression()
        {
            ms_valueType = typeof(bool);
        }

        //Default constructor for serialization
        public InExpression(): base()
        {
        }

        public InExpression(Expression left, Expression right) : this()
        {
            Left = left;
            Right = right; 
        }

        #region Properties
        public override uint Version
        {
            get { return SCHEMA_VERSION; }
            set
            {
                if (value != SCHEMA_VERSION)
                    throw new IncompatibleVersionException(SCHEMA_VERSION);
            }
        }

        internal override Type ValueType
        {
            get { return ms_valueType; }
        }
        #endregion

        #region Overridden methods
        internal override object Evaluate(BaseWindowEventArgs args)
        {
            bool val = false;
            bool result = false;

            // Non-root nodes of virtual expression trees don't evaluate or check
            // time constraints.
            if (!IsEvaluatingAsRoot && IsVirtualRoot && HasTemporalConstraints)
            {
                result = TestTemporalConstraints();
            }
            else
            {
                object leftValue = Left.Evaluate(args);
                object rightValue = Right.Evaluate(args);

                // A right value that is not an IList, such as a single value or a Pair, leaves the
                // result false rather than throwing.
                IList items = rightValue as IList;

                if (leftValue != null && rightValue != null && items != null)
                {
                    // Membership uses the list's own equality rather than CompareValues, so in a
                    // List<object> an Int32 5 does not match an Int64 5.
                    val = items.Contains(leftValue);
                }

                if (HasTemporalConstraints)
                {
                    // If there are temporal constraints, only check them when val is true
                    // Otherwise, time constraints of scope are not counted, should NOT
                    // be considered in overall count
                    if (val)
                    {
                        LogUsage();
                        result = TestTemporalConstraints();
                    }
                }
                else
                {
                    result = val;
                }

                // OnEvaluated is raised only on this path; the virtual-root branch returns its
                // constraint result without it.
                OnEvaluated(result, args);
            }
            return result;
        }
        #endregion

        private static Type ms_valueType;
    }
}
