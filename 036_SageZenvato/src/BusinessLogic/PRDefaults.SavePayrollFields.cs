using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    public partial class PRDefaults
    {
        /// <summary>
        /// Saves the payroll fields with the defaults (as other records save their details): a field's
        /// category, name or calculation changed by the payroll setup and the reclassify utility (093)
        /// reaches the company.
        /// </summary>
        protected override void PerformSave(DbOperationContext dbOperation)
        {
            base.PerformSave(dbOperation);
            if (m_fields != null)
            {
                m_fields.Save();
            }
        }
    }
}
