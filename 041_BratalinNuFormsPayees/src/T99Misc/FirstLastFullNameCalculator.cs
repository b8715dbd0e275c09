/*
 * Builds one display name from a payee's FirstName, MiddleInitial, LastName and Name values, each
 * read by property name through GetValueAsNuFormFormattedString.
 */
using System;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Misc
{
    public class FirstLastFullNameCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get { return "FIRSTLASTFULLNAME"; }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            var firstName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "FirstName");
            var middleInitial = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "MiddleInitial");
            var lastName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "LastName");
            // The parts are always joined with single spaces, so an empty middle initial leaves a
            // double space: "Ann", "", "Lee" gives "Ann  Lee".
            var personNames=firstName + " " + middleInitial + " " + lastName;

            var companyName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "Name");
            // With every name part empty the joined text is still two spaces, hence the Trim; when
            // both texts are present, the person's name is on the first line and Name on the
            // second.
            if (personNames.Trim() == "")
                return companyName;
            if (companyName.Trim() == "")
                return personNames;

            return personNames + "\n" + companyName;
        }
    }
}
