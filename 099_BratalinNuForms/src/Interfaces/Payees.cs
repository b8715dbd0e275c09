using System.Collections.Generic;

// The payee interfaces that the NuForms parts name (Bratalin.NuForms.Interfaces.Payees); written from
// their uses in 041, 088, 105 and 031. They sit here, in the lowest part that all their users reach.
namespace Bratalin.NuForms.Interfaces.Payees
{
    /// <summary>Anything a value resolver can read: payees, the payer, a delimited line.</summary>
    public interface IDataObject
    {
    }

    public interface IEntity : IDataObject
    {
    }

    public interface IPayer : IEntity
    {
    }

    public interface IPayee : IEntity
    {
    }

    /// <summary>Gives the text for one binding expression on a data object; the resolver with an
    /// empty name is the plain property one.</summary>
    public interface IValueResolver<TData, TExpr>
    {
        string ResolverName { get; }
        string GetValue(TData dataSource, TExpr expr);
    }

    public interface IPropertyImportBindingDefinition<TSource>
    {
        string ClassName { get; set; }
        string PropertyExpr { get; set; }
        TSource BindTo { get; set; }
    }

    public interface IPropertyImportBindingDefinitions<TBinding, TSource> : IList<TBinding>
        where TBinding : IPropertyImportBindingDefinition<TSource>
    {
    }

    public interface IPropertyExportBindingDefinition<TTarget>
    {
        string ClassName { get; set; }
        string PropertyExpr { get; set; }
        TTarget BindTo { get; set; }
    }

    public interface IPropertyExportBindingDefinitions<TBinding, TTarget> : IList<TBinding>
        where TBinding : IPropertyExportBindingDefinition<TTarget>
    {
    }

    /// <summary>Fills a new payee from one item of imported data.</summary>
    public interface IPayeeImportConverter<TPayee, TData, TBindings, TBinding, TSource>
        where TPayee : IPayee, new()
        where TData : IDataObject
        where TBindings : IPropertyImportBindingDefinitions<TBinding, TSource>
        where TBinding : IPropertyImportBindingDefinition<TSource>
    {
        TPayee Convert(TData importData, TBindings propertySources);
    }

    public interface IPayeeExportConverter<TPayee, TData, TBindings, TBinding, TTarget>
        where TPayee : IPayee, new()
        where TData : IDataObject, new()
        where TBindings : IPropertyExportBindingDefinitions<TBinding, TTarget>
        where TBinding : IPropertyExportBindingDefinition<TTarget>
    {
    }

    /// <summary>Reads import data one item at a time.</summary>
    public interface IDataReader<T>
    {
        T GetNextItem();
        bool IsAtEof { get; }
    }
}
