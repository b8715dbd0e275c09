using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99EConsent
{
    /// <summary>
    /// Lays 1099 electronic-delivery consent payees out on form pages; plain property bindings only.
    /// </summary>
    public class T99EConsentEmployeeToFormExporter : PayeeToFormExporter<T99EConsentEmployee>
    {
        public T99EConsentEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
            : base(payer, bindings, new List<IValueResolver<Entity, string>>(), formDef)
        {
        }
    }
}
