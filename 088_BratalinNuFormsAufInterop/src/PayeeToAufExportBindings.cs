using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.AufInterop
{
    // Collection of all the Payee to Auf Export Binding Definitions
    public class PayeeToAufExportBindings : List<PayeeToAufExportBinding>, IPropertyExportBindingDefinitions<PayeeToAufExportBinding, string>
    {        
    }


}
