/*
 * Narrows the generic payee import converter to W2USEmployee; it adds no members and stays
 * abstract.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.W2US
{
    public abstract class ImportConverter<T2, T3, T4, T5, T6> : PayeeImportConverter<W2USEmployee, T2, T3, T4, T5, T6> where T2 : IValueResolver<T3, T6>, new() where T3 : IDataObject where T4 : IPropertyImportBindingDefinitions<T5, T6> where T5 : IPropertyImportBindingDefinition<T6>
    {
    }

}
