/*
 * List of export bindings that also satisfies the export binding-definitions interface.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public class ExportBindings : List<ExportBinding>, IPropertyExportBindingDefinitions <ExportBinding, string>
    {

    }
}
