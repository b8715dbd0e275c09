/*
 * Formats the payee's own city, state and ZIP into one address line from the City, State, Zip and
 * ZipExt values, each read by property name.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Int
{
    public class EmployeeCityStateZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get { return "EMPLOYEECITYSTATEZIP"; }
        }

        public string GetValue(Entity dataSource, string expr)
        {
		    var employeeZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "Zip");
            var employeeZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "ZipExt");

            // A non-empty extension is appended after a hyphen, so "12345" and "6789" give
            // "12345-6789".
            if (employeeZipExt != "")
            {
                employeeZip += "-";
                employeeZip += employeeZipExt;
            }
            var  employeeCity = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "City");
            var  employeeState = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "State");

            // A comma is placed only when both city and state are non-empty, and two spaces always
            // come before the ZIP: "Springfield", "IL" gives "Springfield, IL  12345", while an
            // empty city gives "IL  12345".
            return (employeeCity != "" && employeeState != "") 
                ? employeeCity + ", " + employeeState + "  " + employeeZip
                : employeeCity + employeeState + "  " + employeeZip;
        }
    }
}
