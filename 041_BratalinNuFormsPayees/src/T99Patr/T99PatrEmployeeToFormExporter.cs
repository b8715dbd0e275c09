/*
 * Configures the generic payee exporter for T99PatrEmployee records, passing the bindings, the
 * form definition and this namespace's company address, payee address and full-name resolvers.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms.Payees.T99Patr
{
    public class T99PatrEmployeeToFormExporter : PayeeToFormExporter<T99PatrEmployee>
    {
        public T99PatrEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef) : 
            base(payer, bindings, new List<IValueResolver<Entity, string>>() { new CompanyCityStateZipCalculator(), new EmployeeCityStateZipCalculator(), new FirstLastFullNameCalculator() }, formDef)
        {
        }
    }
}
