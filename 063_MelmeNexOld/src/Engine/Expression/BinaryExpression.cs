using System;
using System.Collections.Generic;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.Engine.Expression
{
    /// <summary>
    /// Base for expressions with two operands; keeps each child's Parent pointing here and keeps
    /// WindowExpressions equal to the union of both children's.
    /// </summary>
    [Serializable]
    public abstract class BinaryExpression : Expression
    {
        private Expression m_left;
        private Expression m_right;

        /// <summary>
        /// Left-hand side of the mathematic operation.
        /// </summary>
        public Expression Left
        {
            get { return m_left; }
            set
            {
                // Assigning the same instance again skips the reparent and the rebuild of the
                // merged window map.
                if (m_left != value)
                {
                    m_left = value;

                    if (m_left != null)
                        m_left.Parent = this;

                    // Rebuilt on every change so the merged map never holds entries from a
                    // replaced child; both children may still be null here.
                    WindowExpressions = MergeWindowExpressions(Left, Right);
                }
            }
        }

        /// <summary>
        /// Right-hand side of the mathematic operation.
        /// </summary>
        public Expression Right
        {
            get { return m_right; }
            set
            {
                if (m_right != value)
                {
                    m_right = value;

                    if (m_right != null)
                        m_right.Parent = this;

                    WindowExpressions = MergeWindowExpressions(Left, Right);
                }
            }
        }

        /// <summary>
        /// Both children must be set before this is called, since neither is checked for null.
        /// </summary>
        internal override void ResetTransientStates()
        {
            Left.ResetTransientStates();
            Right.ResetTransientStates();
        }
        #region Protected

        /// <summary>
        /// Merges window expressions from both left and right children.
        /// </summary>
        /// <param name="left">Left hand side of the mathematical expression.</param>
        /// <param name="right">Right hand side of the mathematical expression.</param>
        protected Dictionary<WindowEventKey , HashSet<Expression>> MergeWindowExpressions(Expression left, Expression right)
        {
            Dictionary<WindowEventKey, HashSet<Expression>> lhsExpressions = (left != null) ? left.WindowExpressions : null;
            Dictionary<WindowEventKey, HashSet<Expression>> rhsExpressions = (right != null) ? right.WindowExpressions : null;

            // Null, not an empty map, is returned when neither side has window expressions.
            if (lhsExpressions == null && rhsExpressions == null)
                return null;

            Dictionary<WindowEventKey, HashSet<Expression>> result = new Dictionary<WindowEventKey, HashSet<Expression>>();

            // Copy the LHS key/value pairs
            if (lhsExpressions != null)
            {
                foreach (WindowEventKey key in lhsExpressions.Keys)
                {
                    // Each set is copied so later union with the right side never alters the left
                    // child's own set.
                    result[key] = new HashSet<Expression>(lhsExpressions[key]);
                }
            }

            // Add the RHS key/value pairs
            if (rhsExpressions != null)
            {
                foreach (WindowEventKey key in rhsExpressions.Keys)
                {
                    // A key present on both sides ends with one set holding the union of both,
                    // with duplicates removed by the set.
                    if (!result.ContainsKey(key))
                        result[key] = new HashSet<Expression>();

                    result[key].UnionWith(rhsExpressions[key]);
                }
            }

            return result;
        }

        /// <summary>
        /// Numbers of different types, such as Int32 against Int64 or Double, are compared by
        /// value instead of throwing ArgumentException.
        /// </summary>
        protected static int CompareValues(IComparable left, object right)
        {
            TypeCode lc = Type.GetTypeCode(left.GetType());
            TypeCode rc = Type.GetTypeCode(right.GetType());
            if (left.GetType() != right.GetType() && lc >= TypeCode.SByte && lc <= TypeCode.Decimal && rc >= TypeCode.SByte && rc <= TypeCode.Decimal)
            {
                if (lc == TypeCode.Single || lc == TypeCode.Double || rc == TypeCode.Single || rc == TypeCode.Double)
                    return Convert.ToDouble(left).CompareTo(Convert.ToDouble(right));
                return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
            }
            return left.CompareTo(right);
        }
        #endregion
    }
}
