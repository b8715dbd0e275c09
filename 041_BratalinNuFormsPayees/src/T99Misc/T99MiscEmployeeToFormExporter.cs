/*
 * Sets up the generic PayeeToFormExporter for T99MiscEmployee with the caller's payer, bindings
 * and form definition. It adds four new resolvers from this namespace: the company and payee
 * city-state-ZIP lines, the TIN type mark and the full name.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Misc
{
    public class T99MiscEmployeeToFormExporter : PayeeToFormExporter<T99MiscEmployee>
    {
        public T99MiscEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
            : base(payer, bindings, new List<IValueResolver<Entity, string>>()
            {
                new CompanyCityStateZipCalculator(),
                new EmployeeCityStateZipCalculator(),
                new T99MiscTinTypeCalculator(),
                new FirstLastFullNameCalculator(),
            }, formDef)
        {
        }
    }
}
