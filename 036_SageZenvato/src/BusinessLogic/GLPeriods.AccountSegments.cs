using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class GLPeriods
    {
        /// <summary>
        /// True when account IDs are made of more than one segment (the general ledger defaults
        /// define two or more segments of some length).
        /// </summary>
        public bool AccountSegmentsInUse()
        {
            int defined = 0;
            AccountSegmentData[] segments = AccountSegments;
            if (segments != null)
            {
                foreach (AccountSegmentData segment in segments)
                {
                    if (segment != null && segment.Length > 0)
                        defined++;
                }
            }
            return defined > 1;
        }
    }
}
