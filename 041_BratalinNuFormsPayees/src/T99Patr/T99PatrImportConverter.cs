/*
 * Narrows the generic payee import converter to T99PatrEmployee, repeating the base constraints;
 * it adds no members and stays abstract.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Patr
{
    public abstract class T99PatrImportConverter<T2, T3, T4, T5, T6> : PayeeImportConverter<T99PatrEmployee, T2, T3, T4, T5, T6> where T2 : IValueResolver<T3, T6>, new() where T3 : IDataObject where T4 : IPropertyImportBindingDefinitions<T5, T6> where T5 : IPropertyImportBindingDefinition<T6>
    {
    }
}
