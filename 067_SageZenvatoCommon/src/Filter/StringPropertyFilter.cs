using DT = System.Diagnostics;

namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Text match. It defaults to the Like comparison, with ExactMatch and case-insensitive as the
    /// field defaults.
    /// </summary>
    public class StringPropertyFilter : PropertyFilter
    {
        // This enum defines the comparison mode for Like comparison with all cases.
        public enum LikeComparisonMode
        {
            /// <summary>
            /// Mode takes effect only with the Like comparison. ExactMatch is the default because
            /// it is 0.
            /// </summary>
            ExactMatch = 0,
            BeginsWith,
            Contains,
            EndsWith
        }
        protected LikeComparisonMode m_likeMode;
        protected bool m_caseSensitive;

        /// <summary>
        /// Constructs a string property filter by assigning the 
        /// data memebers with default values.
        /// </summary>
        public StringPropertyFilter()
        {
            m_comparison = PropertyFilter.ComparisonOperator.Like;
        }

        /// <summary>
        /// Specifies the mode to be applied in a like-comparison operation.
        /// </summary>
        public LikeComparisonMode Mode { [DT.DebuggerStepThrough()] get { return m_likeMode; } [DT.DebuggerStepThrough()] set { m_likeMode = value; } }

        /// <summary>
        /// Specifies whether the like-comparison operator should be case-sensitive
        /// or case-insensitive.
        /// </summary>
        public bool CaseSensitive { [DT.DebuggerStepThrough()] get { return m_caseSensitive; } [DT.DebuggerStepThrough()] set { m_caseSensitive = value; } }
    }
}
