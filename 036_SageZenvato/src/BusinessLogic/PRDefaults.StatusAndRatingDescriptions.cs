using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // The employment statuses and review ratings the company names (093's employee window lists them).
    public partial class PRDefaults
    {
        private PrimitiveOwnedArray<string> m_employeeStatusDescriptions;
        private PrimitiveOwnedArray<string> m_reviewRatingDescriptions;

        public PrimitiveOwnedArray<string> EmployeeStatusDescriptions
        {
            get
            {
                if (m_employeeStatusDescriptions == null)
                    m_employeeStatusDescriptions = new PrimitiveOwnedArray<string>(this, "EmployeeStatusDescriptions", MyDHO.EmployeeStatusDescriptions);
                return m_employeeStatusDescriptions;
            }
        }

        public PrimitiveOwnedArray<string> ReviewRatingDescriptions
        {
            get
            {
                if (m_reviewRatingDescriptions == null)
                    m_reviewRatingDescriptions = new PrimitiveOwnedArray<string>(this, "ReviewRatingDescriptions", MyDHO.ReviewRatingDescriptions);
                return m_reviewRatingDescriptions;
            }
        }
    }
}
