using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees.T99Misc;

namespace Bratalin.NuForms.Payees.T99K
{
    /// <summary>
    /// Lays 1099-K payees out on form pages, with the calculators the other 1099 forms use.
    /// </summary>
    public class T99KEmployeeToFormExporter : PayeeToFormExporter<T99KEmployee>
    {
        public T99KEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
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
