using System;
using System.Collections.Generic;

namespace Sage.Zenvato.Common.Filter
{
	using DT = System.Diagnostics;

    using Sage.DALRONO.RALNONO.Framework.Common;

    /// <summary>
    /// A single comparison of one property, identified by an enum value, against a value.
    /// ComparisonOperator.None together with s_Empty as the data marks an empty filter.
    /// </summary>
    public class PropertyFilter : Sage.DALRONO.RALNONO.Framework.Common.EntityFilter
    {
        /// <summary>
        /// Address negation of comparison.
        /// </summary>
		protected bool m_not;

        #region Private data members
        /// <summary>
        /// Shared sentinel that IsEmpty compares against. The constructor without arguments copies
        /// this exact pair.
        /// </summary>
        protected static KeyValuePair<System.Enum, Object> s_Empty = new KeyValuePair<System.Enum, Object>(ComparisonOperator.None, null);

        protected ComparisonOperator               m_comparison;
        protected KeyValuePair<System.Enum, Object> m_comparisonData;
        #endregion Private data members

        #region constructors
        /// <summary>
        /// Constructs an empty property filter, which is considered an
        /// empty EntityFilter for all intents and purposes.
        /// </summary>
        public PropertyFilter()
        {
            m_comparison = ComparisonOperator.None;
            m_comparisonData = s_Empty;
        }

        /// <summary>
        /// propertyValue may be a single value or a set, depending on the comparison. No check is
        /// made that the two match.
        /// </summary>
        public PropertyFilter(Enum propertyID, ComparisonOperator comparison, object propertyValue)
        {
            m_comparison = comparison;
            SetComparisonData(propertyID, propertyValue);
        }
        #endregion constructors

        #region enumerations
        /// <summary>
        /// Defines the list of comparison operators that may be used to compare
        /// a property with a value or a set of values.
        /// </summary>
        public enum  ComparisonOperator
        {
            /// <summary>
            /// Values are implicit from 0, so inserting a member shifts every later one. Append new
            /// members at the end.
            /// </summary>
            None = 0,
            EqualTo,
            LessThan,
            GreaterThan,
            LessThanEqualTo,
            GreaterThanEqualTo,
            Like,
            In,
            IsNull
        };
        #endregion

        /// <summary>
        /// Indicates whether the specified property or the associated value is negated in the comparison.
        /// </summary>
        public bool Not { [DT.DebuggerStepThrough()] get { return m_not; } [DT.DebuggerStepThrough()] set { m_not = value; } }

        /// <summary>
        /// Get/set type of comparison used in this filter; comparison types defined in ComparisonOperator.
        /// </summary>
        public PropertyFilter.ComparisonOperator Comparison { [DT.DebuggerStepThrough()] get { return m_comparison; } [DT.DebuggerStepThrough()] set { m_comparison = value; } }

        /// <summary>
        /// Get/set data member, which is a key value pair of the property ID and a property value.
        /// </summary>
        public KeyValuePair<System.Enum, Object> ComparisonData { [DT.DebuggerStepThrough()] get { return m_comparisonData; } set { m_comparisonData = value; } }

        /// <summary>
        /// Indicates whether or not the filter is emply
        /// This is an extension to the IEntityFilter interface
        /// </summary>
        public virtual bool IsEmpty
        {
            get
            {
                bool retVal = false;

                // Key and Value are compared with object ==, which is reference equality for a
                // boxed Enum. Only a pair copied from s_Empty counts as empty; a new pair built
                // from None and null does not. Not is ignored here.
                if( m_comparison == ComparisonOperator.None && s_Empty.Key == m_comparisonData.Key && s_Empty.Value == m_comparisonData.Value )
                {
                    retVal = true;
                }
                return( retVal );
            }
        }

        #region methods
        /// <summary>
        /// Replaces the whole pair. Passing ComparisonOperator.None and null does not make the
        /// filter empty (see IsEmpty).
        /// </summary>
        public void SetComparisonData(Enum propId, object propValue)
        {
            this.m_comparisonData = new KeyValuePair<Enum,object>(propId, propValue );
        }
        #endregion
    }
}
