/*
 * Classifies employee payroll fields named Medical or Dental, compared case-insensitively, as
 * medical or dental benefit accounts. Each matched field is then linked to the company field with
 * the same name plus _ER. The lookup table is static: the first instance builds it and every later
 * instance reuses it. Company fields are never claimed here.
 */
using System.Collections.Generic;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Payroll.BusinessLogic
{
    public class InsuranceClasifier : PayrollFieldClassifier
    {
        static List<PayrollFieldClassifier.ClassificationMatch> m_employeeMatchList;

        public InsuranceClasifier()
            : base()
        {
            // Built only once because every instance shares the list; later constructors find it
            // non-null and skip building it.
            if (m_employeeMatchList == null)
            {
                // m_employeeMatchList is intentionally static
                m_employeeMatchList = new List<PayrollFieldClassifier.ClassificationMatch>();
                m_employeeMatchList.Add(new PayrollFieldClassifier.ClassificationMatch("Medical", PayrollFieldCategory.PayrollBenefits, PayrollBenefitType.MedicalAccount));
                m_employeeMatchList.Add(new PayrollFieldClassifier.ClassificationMatch("Dental", PayrollFieldCategory.PayrollBenefits, PayrollBenefitType.DentalAccount));
            }
        }

        public override bool ClassifyEmployeeField(PayrollField employeeFieldToBeClassified)
        {
            // The cross-link result is ignored, so a matched field counts as classified even when
            // no _ER company field is found.
            bool classified = Classify(m_employeeMatchList, employeeFieldToBeClassified);
            if (classified)
                CrossLinkCompanyField(employeeFieldToBeClassified);

            return classified;
        }
        
        public override bool ClassifyCompanyField(PayrollField companyFieldToBeClassified)
        {
            return false;
        }
    }
}
