/*
 * ImportBinding pairs a payee property path with the name the import value is read by, plus a
 * class name. ImportBindings is the list form that matches the import definitions interface.
 */
using System.Collections.Generic;
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees
{
    public class ImportBinding : IPropertyImportBindingDefinition<string>
    {
        public string ClassName { get; set; }
        public string PropertyExpr { get; set; }
        public string BindTo { get; set; }

        public override string ToString()
        {
            return string.Format("ClassName = {0}, PropertyName = {1}, BindTo = {2}", ClassName, PropertyExpr, BindTo);
        }
    }

    public class ImportBindings : List<ImportBinding>, IPropertyImportBindingDefinitions<ImportBinding, string>
    {

    }
}
