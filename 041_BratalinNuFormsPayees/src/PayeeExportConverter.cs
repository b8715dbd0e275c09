/*
 * Abstract base for export converters that fixes the generic constraints. It declares two hooks
 * for subclasses: SetValue writes a string to a data object under a binding target, and
 * ConvertOtherValues takes the data object, payee and bindings.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public abstract class PayeeExportConverter<T1, T2, T3, T4, T5, T6>:IPayeeExportConverter<T1, T3, T4, T5, T6>
        where T1 : IPayee, new()
        where T2 : IValueResolver<T1, string>, new()
        where T3 : IDataObject, new()
        where T4 : IPropertyExportBindingDefinitions<T5, T6>
        where T5 : IPropertyExportBindingDefinition<T6>
    {
        protected abstract void SetValue(T3 dataObject, T6 bindTo, string value);

        protected abstract void ConvertOtherValues(T3 dataObject, T1 payee, T4 propertySources);
    }
}
