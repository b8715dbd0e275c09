/*
 * Returns only the company ZIP, with CompanyZipExt appended after a hyphen when it is not empty.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2US
{
    public class CompanyZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "COMPANYZIP";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string companyZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZip");
            string companyZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZipExt");

            string combinedCompanyZip = companyZip;
            // Example: 62701 and 1234 give 62701-1234; 62701 with an empty extension stays 62701.
            if (companyZipExt != "")
            {
                combinedCompanyZip += "-";
                combinedCompanyZip += companyZipExt;
            }

            return combinedCompanyZip;
        }
    }
}
