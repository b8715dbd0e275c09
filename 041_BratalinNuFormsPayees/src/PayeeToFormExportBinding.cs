using System;

namespace Bratalin.NuForms.Payees
{
    /// <summary>
    /// Adds how the field is filled and, for repeaters, which slot on the page it occupies.
    /// </summary>
    public class PayeeToFormExportBinding : ExportBinding
    {
        public PayeeToFormBindingType BindingType { get; set; }
        /// <summary>
        /// Required for Repeater bindings; the summary reads .Value and throws when it is null.
        /// </summary>
        public Nullable<int> ItemNumber { get; set; }

        public override string ToString()
        {
            return string.Format("FieldName = {0}, SourceClassName = {1}, PropertyExpr = {2}, BindingType = {3}, ItemNumber = {4}", this.BindTo, this.ClassName, this.PropertyExpr, this.BindingType, this.ItemNumber);
        }
    }
}
