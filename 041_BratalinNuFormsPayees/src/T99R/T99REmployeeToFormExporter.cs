/*
 * Configures the generic payee exporter for T99REmployee records, passing resolvers named
 * COMPANYCITYSTATEZIP, EMPLOYEECITYSTATEZIP, TINTYPECALC and FIRSTLASTFULLNAME from this
 * namespace.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms.Payees.T99R
{
    public class T99REmployeeToFormExporter : PayeeToFormExporter<T99REmployee>
    {
        public T99REmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef) : 
            base(payer, bindings, new List<IValueResolver<Entity, string>>() { new CompanyCityStateZipCalculator(), new EmployeeCityStateZipCalculator(), new T99RTinTypeCalculator(), new FirstLastFullNameCalculator() }, formDef)
        {
        }
    }
}
