/*
 * Turns the payee's TinType into "X" when the value is x or 1, and into an empty string for
 * anything else.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99R
{
    public class T99RTinTypeCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "TINTYPECALC";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string tinType = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "TinType");
            // Lower-casing first means both "X" and "x" give the mark; "2" or an empty value gives
            // "".
            tinType = tinType.ToLower();

            if (tinType == "x" || tinType == "1")
            {
                return "X";
            }

            return "";
        }
    }
}
