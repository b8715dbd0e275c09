/*
 * Adds NonqualifiedPlanG and NonqualifiedPlanN and writes the sum with two decimal places.
 */
using Bratalin.NuForms.Interfaces.Payees;
using System;

namespace Bratalin.NuForms.Payees.W2US
{
    public class NonqualifiedPlansCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "NONQUALIFIEDPLANS";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            // Both formatted strings must parse as decimals under the current culture, since
            // Convert.ToDecimal throws a FormatException otherwise.
            decimal NonqualifiedPlansG = Convert.ToDecimal(dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "NonqualifiedPlanG"));

            decimal NonqualifiedPlansN = Convert.ToDecimal(dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "NonqualifiedPlanN"));

            // Example: 1200.5 plus 300 gives "1500.50".
            return (NonqualifiedPlansG + NonqualifiedPlansN).ToString("0.00");        
        }
    }
}
