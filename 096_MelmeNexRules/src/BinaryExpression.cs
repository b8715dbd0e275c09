/*
 * Holds two child expressions, sets itself as their parent, and rebuilds a merged
 * WindowExpressions map from both children's event keys whenever either child is replaced.
 * Subclasses evaluate Left and Right themselves and can use CompareValues to order mixed numeric
 * types by value, or FixUpIntegers to widen integer pairs. ResetTransientStates passes the reset
 * down to both children.
 */
using System;
using System.Collections.Generic;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;
    using MelmeNex.Shared.Logging;

    /// <summary>
    /// the base for all expressions that take 2 arguments
    /// </summary>
    [Serializable]
    public abstract class BinaryExpression : Expression
    {
        #region Members
        private Expression m_left;
        private Expression m_right;
        #endregion

        #region Public Members

        public Expression Left
        {
            get { return m_left; }
            set
            {
                if (m_left != value)
                {
                    m_left = value;
                    if (m_left != null)
                    {
                        m_left.Parent = this;
                    }
                    // The map is rebuilt from both current children rather than patched, so keys
                    // that came only from a replaced child are dropped.
                    WindowExpressions = MergeWindowExpressions(Left, Right);
                }
            }
        }

        public Expression Right
        {
            get
            {
                return m_right;
            }

            set
            {
                if (m_right != value)
                {
                    m_right = value;
                    if (m_right != null)
                    {
                        m_right.Parent = this;
                    }
                    WindowExpressions = MergeWindowExpressions(Left, Right);
                }
            }
        }

        /// <summary>
        /// called when the root element in the CallStack is evaluated
        /// </summary>
        internal override void ResetTransientStates()
        {
            // Both children must be set before a reset, since each one is called directly.
            Left.ResetTransientStates();
            Right.ResetTransientStates();
        }
        #endregion
        #region Protected Helpers
        /// <summary>
        /// merges the window expression keys for child cache
        /// </summary>
        /// <returns>the merged child keys to listen for</returns>
        protected Dictionary<WindowEventKey, HashSet<Expression>> MergeWindowExpressions(Expression left, Expression right)
        {
            var leftChildCache = left != null ? left.WindowExpressions : null;
            var rightChildCache = right != null ? right.WindowExpressions : null;

            // With no keys on either side this returns null, not an empty dictionary.
            if (leftChildCache == null && rightChildCache == null)
            {
                return null;
            }
            var collection = new Dictionary<WindowEventKey, HashSet<Expression>>();

            if (leftChildCache != null)
            {
                foreach (WindowEventKey key in leftChildCache.Keys)
                {
                    // Each set is copied, so merging the right side never adds to the left child's
                    // own sets.
                    collection[key] = new HashSet<Expression>(leftChildCache[key]);
                }
            }
            if (rightChildCache != null)
            {
                foreach (WindowEventKey key in rightChildCache.Keys)
                {
                    if (!collection.ContainsKey(key))
                    {
                        collection[key] = new HashSet<Expression>();
                    }
                    // UnionWith skips duplicates, so an expression listed under the same key by
                    // both children appears once.
                    collection[key].UnionWith(rightChildCache[key]);
                }
            }

            return collection;
        }

        protected void FixUpIntegers(ref object i1, ref object i2)
        {
            // Only pairs whose type names both begin with "Int" are widened: Int32 5 and Int64 5
            // both become Int64. UInt32 does not match.
            if(i1.GetType().Name.StartsWith("Int") && i2.GetType().Name.StartsWith("Int"))
            {
                i1 = Convert.ToInt64(i1);
                i2 = Convert.ToInt64(i2);
            }
        }

        /// <summary>
        /// Numbers of different types, such as Int32 against Int64 or Double, are compared by
        /// value instead of throwing ArgumentException.
        /// </summary>
        protected static int CompareValues(IComparable left, object right)
        {
            TypeCode lc = Type.GetTypeCode(left.GetType());
            TypeCode rc = Type.GetTypeCode(right.GetType());
            // The SByte to Decimal type code range covers every integral type plus Single, Double
            // and Decimal. Values of the same type skip the conversion.
            if (left.GetType() != right.GetType() && lc >= TypeCode.SByte && lc <= TypeCode.Decimal && rc >= TypeCode.SByte && rc <= TypeCode.Decimal)
            {
                if (lc == TypeCode.Single || lc == TypeCode.Double || rc == TypeCode.Single || rc == TypeCode.Double)
                    return Convert.ToDouble(left).CompareTo(Convert.ToDouble(right));
                // Integer mixes, or integers against Decimal, go through decimal, which holds
                // every integral value exactly.
                return Convert.ToDecimal(left).CompareTo(Convert.ToDecimal(right));
            }
            // For mismatched non-numeric types, CompareTo can throw ArgumentException, which the
            // comparison expressions catch and log.
            return left.CompareTo(right);
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor for binary expression
        /// </summary>
        protected BinaryExpression()
        {
        }
        #endregion
    }
}
