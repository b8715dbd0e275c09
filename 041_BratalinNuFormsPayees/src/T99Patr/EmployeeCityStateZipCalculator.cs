/*
 * Builds the payee's own one-line city, state and ZIP text from the Zip, ZipExt, City and State
 * properties of Payee, in the same layout as the company version.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Patr
{
    public class EmployeeCityStateZipCalculator : IValueResolver<Entity, string>
    {
        public string ResolverName
        {
            get
            {
                return "EMPLOYEECITYSTATEZIP";
            }
        }

        public string GetValue(Entity dataSource, string expr)
        {
            string employeeZip = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "Zip");
            string employeeZipExt = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "ZipExt");


            // A blank extension leaves the ZIP unchanged; otherwise it is appended after a hyphen.
            if (employeeZipExt != "")
            {
                employeeZip += "-";
                employeeZip += employeeZipExt;
            }

            string City = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "City");
            string State = dataSource.GetType().GetValueAsNuFormFormattedString(dataSource, "State");
            // The comma appears only when both parts are present; with both empty the result is
            // two spaces followed by the ZIP.
            if (City != "" && State != "")
            {
                return City + ", " + State + "  " + employeeZip;
            }
            return City + State + "  " + employeeZip;
        }
    }
}
