/*
 * Builds the company city, state and ZIP line for a form field from the CompanyZip, CompanyZipExt,
 * CompanyCity and CompanyState values read by name.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99R
{
    public class CompanyCityStateZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "COMPANYCITYSTATEZIP";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string CompanyZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZip");
            string CompanyZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZipExt");
            // With extension 1234, ZIP 62701 becomes 62701-1234; an empty extension adds nothing.
            if (CompanyZipExt != "")
            {
                CompanyZip += "-";
                CompanyZip += CompanyZipExt;
            }

            string CompanyCity = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyCity");
            string CompanyState = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyState");

            // Both city and state must be non-empty for the ", " separator; otherwise they are run
            // together, and the two spaces before the ZIP always remain.
            if (CompanyCity != "" && CompanyState != "")
            {
                return CompanyCity + ", " + CompanyState + "  " + CompanyZip;
            }
            return CompanyCity + CompanyState + "  " + CompanyZip;
        }
    }
}
