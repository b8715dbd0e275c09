/*
 * Never claims a payroll field: both classify methods return false without touching the field, so
 * no category, status or sequence is ever set here.
 */
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class SickTimeClasifier : PayrollFieldClassifier
    {
        public SickTimeClasifier()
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
