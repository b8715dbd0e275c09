/*
 * Claims no payroll fields: ClassifyEmployeeField and ClassifyCompanyField both return false and
 * leave the field unchanged, so no category or sequence is assigned.
 */
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class RetirementClasifier : PayrollFieldClassifier
    {
        public RetirementClasifier()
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
