/*
 * Builds the company's one-line city, state and ZIP text, reading CompanyZip, CompanyZipExt,
 * CompanyCity and CompanyState from the data source by name.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2US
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
            // The hyphen and extension are added only when CompanyZipExt is not empty.
            if (CompanyZipExt != "")
            {
                CompanyZip += "-";
                CompanyZip += CompanyZipExt;
            }

            string CompanyCity = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyCity");
            string CompanyState = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyState");

            // Example: Springfield, IL, 62701-1234 gives "Springfield, IL  62701-1234"; if either
            // part is missing there is no comma, as in "Springfield  62701-1234".
            if (CompanyCity != "" && CompanyState != "")
            {
                return CompanyCity + ", " + CompanyState + "  " + CompanyZip;
            }
            return CompanyCity + CompanyState + "  " + CompanyZip;
        }
    }
}
