/*
 * Returns only the payee ZIP, with ZipExt appended after a hyphen when it is not empty.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2US
{
    public class EmployeeZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "EMPLOYEEZIP";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string employeeZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "Zip");
            string employeeZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "ZipExt");

            string combinedEmployeeZip = employeeZip;
            // Example: 62701 and 1234 give 62701-1234; an empty extension leaves 62701 unchanged.
            if (employeeZipExt != "")
            {
                combinedEmployeeZip += "-";
                combinedEmployeeZip += employeeZipExt;
            }

            return combinedEmployeeZip;
        }
    }
}
