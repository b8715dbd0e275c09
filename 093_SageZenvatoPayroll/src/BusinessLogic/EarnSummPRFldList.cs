using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// The payroll field amounts of the employees' earnings summaries that pass a filter (how
    /// often a field has been paid).
    /// </summary>
    public class EarnSummPRFldList
    {
        public EntityFilter Filter { get; set; }

        /// <summary>The number of amounts that pass the filter (all when there is none).</summary>
        public int Count
        {
            get
            {
                using (DbOperationContext operation = EarnSummPRFldDLO.Instance.GetDbOperationContext(true))
                {
                    return EarnSummPRFldDLO.Instance.LoadAll(Filter ?? new EntityFilter(), operation).Count;
                }
            }
        }
    }
}
