/*
 * Configures the generic payee exporter for W2USEmployee records with six resolvers from this
 * namespace: ZIP alone and city, state and ZIP for both company and payee, the nonqualified plan
 * sum, and first name with initial.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms.Payees.W2US
{
    public class W2USEmployeeToFormExporter : PayeeToFormExporter<W2USEmployee>
    {
        public W2USEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef) : 
            base(payer, bindings, new List<IValueResolver<Entity, string>>() {new CompanyZipCalculator(), 
                    new EmployeeZipCalculator(), new NonqualifiedPlansCalculator(), new CompanyCityStateZipCalculator(), 
                    new EmployeeCityStateZipCalculator(), new FirstNameAndInitialCalculator()}, formDef)
        {
        }
    }
}
