using System;
using System.Collections.Generic;

using Bratalin.NuForms.Interfaces.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
	/// <summary>
	/// Binds one payee property to a column, a literal or a sum.
	/// </summary>
	public class DelimitedImportBinding : IPropertyImportBindingDefinition<IDelimDataSource>
	{
        public string ClassName { get; set; }

        /// <summary>
        /// Gets or Sets the target property's name</summary>
        public string PropertyExpr { get; set; }

        /// <summary>
        /// Gets or Sets the source expression</summary>
        public IDelimDataSource BindTo { get; set; }

        public override string ToString()
		{
            // BindTo relies on each source's ToString; the addition source has no override of its
            // own.
            return String.Format("ClassName={0}, TargetProperty={1}, SourceExpr={2}", ClassName, PropertyExpr, BindTo);
		}

    }

    /// <summary>
    /// Contains the all importer column bindings</summary>
    public class DelimitedImportBindings : List<DelimitedImportBinding>, IPropertyImportBindingDefinitions<DelimitedImportBinding, IDelimDataSource>
    {
    }
}
