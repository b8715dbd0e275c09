/*
 * Sets up the generic PayeeToFormExporter for SsnVerifEmployee with the caller's payer, bindings
 * and form definition, plus one resolver: the SsnVerif full-name calculator.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.SsnVerif
{
    public class SsnVerifEmployeeToFormExporter : PayeeToFormExporter<SsnVerifEmployee>
    {
        public SsnVerifEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef)
            : base(payer, bindings, new List<IValueResolver<Entity, string>>()
            {
                new FirstLastFullNameCalculator()
            }, formDef)
        {
        }
    }
}
