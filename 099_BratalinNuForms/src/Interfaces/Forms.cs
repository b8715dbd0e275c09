using System;
using System.Collections.Generic;

// The form interfaces that the NuForms parts name (Bratalin.NuForms.Interfaces.Forms); written from
// their uses in 099, 041 and 031.
namespace Bratalin.NuForms.Interfaces.Forms
{
    public interface IFormField
    {
        string FieldName { get; set; }
        int ItemNumber { get; set; }
        string Value { get; set; }
    }

    public interface IFormFields<TField> : IList<TField> where TField : IFormField
    {
        TField this[string fieldName] { get; }
    }

    public interface IFormPage<TFields, TField> where TFields : IFormFields<TField> where TField : IFormField
    {
        int PageNumber { get; set; }
        TFields FormFields { get; set; }
    }

    public interface IFormPages<TPage, TFields, TField> : IList<TPage>
        where TPage : IFormPage<TFields, TField> where TFields : IFormFields<TField> where TField : IFormField
    {
    }

    public interface IForm<TPages, TPage, TFields, TField>
        where TPages : IFormPages<TPage, TFields, TField> where TPage : IFormPage<TFields, TField>
        where TFields : IFormFields<TField> where TField : IFormField
    {
        string FormName { get; set; }
        TPages FormPages { get; set; }
    }

    public interface IFormFieldDefinition
    {
        string FieldName { get; set; }
        Type DataType { get; set; }
        string Comments { get; set; }
    }

    public interface IFormFieldDefinitions : IList<IFormFieldDefinition>
    {
    }

    public interface IFormDefinition
    {
        string FormName { get; set; }
        IFormFieldDefinitions FormFieldDefinitions { get; set; }
    }

    public interface IFormDefinitionReader<T> where T : IFormDefinition
    {
        T Load(string path);
        T Parse(string nufFileText);
    }

    public interface INuFormDataReader
    {
        void ParseFileData(string fileText, string fileType, out Dictionary<string, string> variables,
                           out Dictionary<string, List<List<string>>> sectionValues);
    }
}
