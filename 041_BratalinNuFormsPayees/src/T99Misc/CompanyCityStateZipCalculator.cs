/*
 * Formats the company's city, state and ZIP into one address line from the CompanyCity,
 * CompanyState, CompanyZip and CompanyZipExt values, each read by property name.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Misc
{
    public class CompanyCityStateZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get { return "COMPANYCITYSTATEZIP"; }
        }

        public string GetValue(Entity dataSource, string expr)
        {

			var companyZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZip");
            var companyZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyZipExt");

            // A non-empty extension is appended after a hyphen, so "12345" and "6789" give
            // "12345-6789".
            if (companyZipExt != "")
            {
                companyZip += "-";
                companyZip += companyZipExt;
            }
            var  companyCity = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyCity");
            var  companyState = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyState");

            // A comma is placed only when both city and state are non-empty, and two spaces always
            // come before the ZIP: "Springfield", "IL" gives "Springfield, IL  12345", while an
            // empty state gives "Springfield  12345".
            return (companyCity != "" && companyState != "") 
                ? companyCity + ", " + companyState + "  " + companyZip
                : companyCity + companyState + "  " + companyZip;
        }
    }
}
