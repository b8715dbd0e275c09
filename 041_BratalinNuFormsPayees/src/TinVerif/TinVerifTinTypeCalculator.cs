/*
 * Passes the payee's TinType through lower-cased with no mapping; unlike the T99R calculator with
 * the same resolver name, "X" becomes "x".
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.TinVerif
{
    public class TinVerifTinTypeCalculator : IValueResolver<Entity, string>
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
            tinType = tinType.ToLower();

            return tinType;
        }
    }
}
