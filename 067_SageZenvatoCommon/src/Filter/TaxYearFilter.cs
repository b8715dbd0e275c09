using DT = System.Diagnostics;

namespace Sage.Zenvato.Common.Filter
{
	/// <summary>
	/// In this filter, the data classes act like filters so the filter is really just a
	/// MaximumTaxYear but it has to change via programming interface function calls
	/// so everything has to be exposed as a property.
	/// </summary>
    public class TaxYearFilter : Sage.DALRONO.RALNONO.Framework.Common.EntityFilter
    {
        /// <summary>
        /// 0 after construction. The class itself gives 0 no special meaning and does not
        /// range-check the value.
        /// </summary>
        private int m_maxTaxYear;

        /// <summary>
        /// Empty constructor for filter.
        /// </summary>
        public TaxYearFilter()
        {
            m_maxTaxYear = 0;
        }

        /// <summary>
        /// Highest tax year to import from source.
        /// </summary>
        public int MaxTaxYear
        {
            [DT.DebuggerStepThrough()]
            get { return m_maxTaxYear; }
            [DT.DebuggerStepThrough()]
            set { m_maxTaxYear = value; }
        }
    }
}
