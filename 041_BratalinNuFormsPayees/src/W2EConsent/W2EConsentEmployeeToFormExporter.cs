using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2EConsent
{
    /// <summary>
    /// Lays W-2 electronic-delivery consent payees out on form pages; plain property bindings only.
    /// </summary>
    public class W2EConsentEmployeeToFormExporter : PayeeToFormExporter<W2EConsentEmployee>
    {
        public W2EConsentEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
            : base(payer, bindings, new List<IValueResolver<Entity, string>>(), formDef)
        {
        }
    }
}
