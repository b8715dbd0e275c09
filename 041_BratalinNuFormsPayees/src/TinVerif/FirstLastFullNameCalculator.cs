/*
 * Produces the name block like the T99R version, but the company part comes from CompanyName
 * rather than Name.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.TinVerif
{
    public class FirstLastFullNameCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "FIRSTLASTFULLNAME";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string FirstName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "FirstName");
            string MiddleInitial = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "MiddleInitial");
            string LastName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "LastName");
            // Spaces join the parts untrimmed, so an empty initial yields "Ann  Lee" with two
            // spaces.
            string FirstLastName = FirstName + " " + MiddleInitial + " " + LastName;

            string CompanyName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "CompanyName");
            // Only whitespace in the person part means no person, so CompanyName is returned
            // alone.
            if (FirstLastName.Trim() == "")
            {
                return CompanyName;
            }

            if(CompanyName.Trim() == "")
            {
                return FirstLastName;
            }

            // Both present: the person line, then a newline, then CompanyName.
            return FirstLastName + "\n" + CompanyName;
        }
    }
}
