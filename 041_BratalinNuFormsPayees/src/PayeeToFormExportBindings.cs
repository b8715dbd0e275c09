using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    /// <summary>
    /// Bindings with form-specific binding type and item number.
    /// </summary>
    public class PayeeToFormExportBindings : List<PayeeToFormExportBinding>, IPropertyExportBindingDefinitions<PayeeToFormExportBinding, string>
    {

    }
}
