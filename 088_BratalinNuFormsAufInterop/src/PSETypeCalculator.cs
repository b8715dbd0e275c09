using System;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;

namespace Bratalin.NuForms.AufInterop
{
    // Calculates the PSE Type from the body object
    public class PSETypeCalculator : IValueResolver<Entity, string>
    {
        // Resolvername
        public string ResolverName { get { return "PSETYPECALC"; } }

        // Get the value
        public string GetValue(Entity dataSource, string expr)
        {
            // 1 in the input file maps to P, 2 in the input file maps to E (otherwise "")
            string PayeeEntityType = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "PayerEntityType").ToLower();

            // The value is read from the PayerEntityType property and lowercased first, so "P" and
            // "1" both give "P".
            if (PayeeEntityType == "p" || PayeeEntityType == "1") return "P";
            if (PayeeEntityType == "e" || PayeeEntityType == "2") return "E";

            // Any other value, including an empty one, gives an empty field.
            return "";
        }

    }
}
