/*
 * Produces the recipient name block: the person's first, middle-initial and last names, the Name
 * value, or both on two lines.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Patr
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
            // Parts are joined with single spaces and not trimmed, so a missing initial leaves a
            // double space, as in "Ann  Lee".
            string FirstLastName = FirstName + " " + MiddleInitial + " " + LastName;

            string CompanyName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "Name");
            // A person part that is only spaces counts as absent, and Name is returned alone.
            if (FirstLastName.Trim() == "")
            {
                return CompanyName;
            }

            if (CompanyName.Trim() == "")
            {
                return FirstLastName;
            }

            // With both present, the person line comes first and Name follows after a newline.
            return FirstLastName + "\n" + CompanyName;
        }
    }
}
