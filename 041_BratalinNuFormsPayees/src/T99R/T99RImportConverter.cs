/*
 * Narrows the generic payee import converter to T99REmployee; it adds no members and stays
 * abstract.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99R
{
    public abstract class T99RImportConverter<T2, T3, T4, T5, T6> : PayeeImportConverter<T99REmployee, T2, T3, T4, T5, T6> where T2 : IValueResolver<T3, T6>, new() where T3 : IDataObject where T4 : IPropertyImportBindingDefinitions<T5, T6> where T5 : IPropertyImportBindingDefinition<T6>
    {
    }
}
