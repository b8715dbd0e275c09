using System.Collections.Generic;

namespace Sage.Zenvato.Common.Filter
{
	using DT = System.Diagnostics;


    /// <summary>
    /// Combines child filters with And or Or. The group is itself a PropertyFilter, so groups can
    /// nest.
    /// </summary>
    public class PropertyFilterGroup : PropertyFilter
    {
     	// This enum defines the set of combination operators that may be used to
        // combine subfilters into a complex expression.
    	public enum CombinationOperator
        {
            /// <summary>
            /// And is the default because it is 0.
            /// </summary>
            And = 0,
            Or
        }

        // This is the combination operator
        protected CombinationOperator m_combination;

        // List of operands or filters to join with a logical comparison operator.
        protected List<PropertyFilter> m_operands;

        #region Child/Sub filters
        public CombinationOperator Combination
        { 
		    [DT.DebuggerStepThrough()]
		    get { return m_combination;}
            [DT.DebuggerStepThrough()]
            set { m_combination = value ; }
        }

        public List<PropertyFilter> Operands 
        { 
            [DT.DebuggerStepThrough()]
            get
            {
                // Created on first read so callers can add without a null check. The list is never
                // replaced, so references to it stay valid.
                if( m_operands == null )
                    m_operands = new List<PropertyFilter>();

                return m_operands;
            }
	    }
        #endregion
    }
}
