/*
 * Joins FirstName and MiddleInitial with one space for a form field, without trimming.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2US
{
    public class FirstNameAndInitialCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "FIRSTNAMEANDINITIAL";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string FirstName = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "FirstName");
            string MiddleInitial = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "MiddleInitial");
            // The space is always added, so "Ann" with no initial gives "Ann ", and two blanks
            // give a single space.
            return FirstName + " " + MiddleInitial;
        }
    }
}
