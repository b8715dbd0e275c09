/*
 * Turns the payee's TinType value into a mark: "X" when the value is "x" or "1", otherwise an
 * empty string.
 */
using System;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Misc
{
    public class T99MiscTinTypeCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get { return "TINTYPECALC"; }
        }

        public string GetValue(Entity dataSource, string expr)
        {

            // ToLower makes the test case-insensitive, so an input of "X" also yields the "X"
            // mark.
            string employeeTinType = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "TinType").ToLower();
            if (employeeTinType == "x" || employeeTinType == "1")
                return "X";
            else
                return "";
        }
    }
}
