/*
 * Claims no payroll fields. Both the employee and company classify methods return false and leave
 * the field untouched, so they never assign a category, status or sequence.
 */
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class FlexSpendingAccountClasifier : PayrollFieldClassifier
    {
        public FlexSpendingAccountClasifier()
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
