using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T95EConsent
{
    /// <summary>
    /// Lays 1095 electronic-delivery consent payees out on form pages; plain property bindings only.
    /// </summary>
    public class T95EConsentEmployeeToFormExporter : PayeeToFormExporter<T95EConsentEmployee>
    {
        public T95EConsentEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
            : base(payer, bindings, new List<IValueResolver<Entity, string>>(), formDef)
        {
        }
    }
}
