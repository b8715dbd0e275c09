/*
 * Holds one export binding row: a source class name, a property expression and a destination name,
 * with ToString listing all three.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public class ExportBinding:IPropertyExportBindingDefinition<string>
    {
        public string ClassName { get; set; }
        public string PropertyExpr { get; set; }
        public string BindTo { get; set; }

        public override string ToString()
        {
            return string.Format("SourceClassName = {0}, PropertyExpr = {1}, BindTo = {2}", ClassName, PropertyExpr, BindTo);
        }
    }
}
