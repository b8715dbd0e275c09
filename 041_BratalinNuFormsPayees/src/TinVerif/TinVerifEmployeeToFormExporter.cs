/*
 * Configures the generic payee exporter for TinVerifEmployee records with two resolvers: the
 * lower-casing TIN type one and the CompanyName-based full-name one.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms.Payees.TinVerif
{
    public class TinVerifEmployeeToFormExporter : PayeeToFormExporter<TinVerifEmployee>
    {
        public TinVerifEmployeeToFormExporter(Payer payer, List<PayeeToFormExportBinding> bindings, FormDefinition formDef) : 
            base(payer, bindings, new List<IValueResolver<Entity, string>>() { new TinVerifTinTypeCalculator(), new FirstLastFullNameCalculator() }, formDef)
        {
        }
    }
}
