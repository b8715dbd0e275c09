/*
 * Claims no payroll fields: both classify methods return false and leave the field as it was, so
 * this class never sets a category or sequence.
 */
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class VacationClasifier : PayrollFieldClassifier
    {
        public VacationClasifier()
            : base()
        {
        }

        public override bool ClassifyEmployeeField(PayrollField employeeFieldToBeClassified)
        {
            return false;
        }

        public override bool ClassifyCompanyField(PayrollField companyFieldToBeClassified)
        {
            return false;
        }
    }
}
