using Bratalin.NuForms.Interfaces.Payees;
using Bratalin.NuForms.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
    /// <summary>
    /// Payee Importer - reads delimited File</summary>
    /// <typeparam name="T">[Required] Strongly typed IPayee object type</typeparam>
    public class DelimitedPayeeImportConverter<T> : PayeeImportConverter<T, DelimitedValueResolver, DelimitedLine, DelimitedImportBindings, DelimitedImportBinding, IDelimDataSource> where T : IPayee, new()
    {
		/// <summary>
		/// Left empty, so only the bindings set payee values.
		/// </summary>
		public override void ConvertOtherValues(T payee, DelimitedLine importData, DelimitedImportBindings propertySources)
        {
		}
    }
}
