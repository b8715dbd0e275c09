using System;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;

namespace Bratalin.NuForms.AufInterop
{
    // Calculates the TIN Type from the payer object
    public class TinTypeCalculator : IValueResolver<Entity,string>
    {
        // Resolvername
        public string ResolverName { get { return "TINTYPECALC"; } }

        // Get the value
        public string GetValue(Entity dataSource, string expr)
        {
            // "x" or "1" in the input file maps to 1
            string TinType = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "TinType").ToLower();
            // The value is lowercased first, so "X" matches as well. Every other value gives "".
            if (TinType == "x" || TinType == "1")
            {
                return "1";
            }

            // All others map to nothing
            return "";
        }

    }
}
