/*
 * Abstract PayeeImportConverter with the payee type fixed to T99MiscEmployee; T2 must resolve T3
 * data to T6 and have a parameterless constructor.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.T99Misc
{
    public abstract class T99MiscImportConverter<T2, T3, T4, T5, T6> : PayeeImportConverter<T99MiscEmployee, T2, T3, T4, T5, T6>
        where T2 : IValueResolver<T3, T6>, new()
        where T3 : IDataObject
        where T4 : IPropertyImportBindingDefinitions<T5, T6>
        where T5 : IPropertyImportBindingDefinition<T6>
    {}
}
