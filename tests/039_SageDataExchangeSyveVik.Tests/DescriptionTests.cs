using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Sage.Data.Exchange.Model;
using Sage.Data.Exchange.SyveVik;
using Sage.Data.Exchange.SyveVik.Queries;
using Sage.Data.Exchange.SyveVik.Verbs;
using Xunit;

/// <summary>The adapter's embedded descriptions and the text paths they hold, as the readers and verbs use them.</summary>
public class DescriptionTests
{
    // What a customer export writes is what the customer verb takes back in: the same name and
    // property names (camel-cased from the description), with the key the verb marks unique.
    [Fact]
    public void CustomerSchemaAndVerbDescribeTheSameObject()
    {
        ObjectSchema exported = SchemaDescription.SchemaDescriptions.Single(s => s.Name == "customer").GetObjectSchema();
        VerbDescription verb = VerbDescription.VerbDescriptions.Single(v => v.Name == "customer");
        ObjectSchema imported = verb.GetObjectSchema();

        Assert.Equal("create", verb.Verb);
        Assert.Equal(exported.Name, imported.Name);
        Assert.Equal(exported.Properties.Select(p => p.Name), imported.Properties.Select(p => p.Name));
        Assert.Equal(exported.Properties.Select(p => p.Type), imported.Properties.Select(p => p.Type));
        Assert.Equal(exported.Key.Name, verb.Properties.Single(p => p.IsUniqueId).Name);
        Assert.Null(exported.DeltaKey);
        Assert.Equal(-1, exported.GetDeltaKeyIndex());
    }

    // Paths read literals, properties, list items and extension methods; a null part ends the walk.
    [Fact]
    public void PathsReadLiteralsPropertiesListItemsAndExtensionMethods()
    {
        ObjectSchema schema = SchemaDescription.SchemaDescriptions.Single(s => s.Name == "customer").GetObjectSchema();
        schema.DeltaKey = schema.Properties[2];

        Assert.Equal("Paid", ReflectionHelper.GetValue("\"Paid\"", schema));
        Assert.Equal("customerId", ReflectionHelper.GetValue("Properties[1].Name", schema));
        Assert.Equal(typeof(Guid), ReflectionHelper.GetValue("Key.Type", schema));
        Assert.Equal(2, ReflectionHelper.GetValue("GetDeltaKeyIndex()", schema));
        Assert.Null(ReflectionHelper.GetValue("Properties[0].References.Length", schema));
    }

    // A verb's JSON value is converted to the property's type; bad paths fail with their messages.
    [Fact]
    public void SetValueConvertsAndBadPathsFailWithTheirMessages()
    {
        var schema = new ObjectSchema();
        ReflectionHelper.SetValue("Name", schema, new JValue("customer"));
        Assert.Equal("customer", schema.Name);

        Assert.Equal("The property 'Nope' is missing.", Assert.Throws<ArgumentException>(() => ReflectionHelper.GetValue("Nope", schema)).Message);
        Assert.Equal("A term is missing in the expression 'Name..Length'.", Assert.Throws<ArgumentException>(() => ReflectionHelper.GetValue("Name..Length", schema)).Message);
        Assert.Equal("Illegal term 'Name[x]' in expression.", Assert.Throws<ArgumentException>(() => ReflectionHelper.GetValue("Name[x]", schema)).Message);
        Assert.Equal("The method 'Nothing()' is missing.", Assert.Throws<ArgumentException>(() => ReflectionHelper.GetValue("Nothing()", schema)).Message);
    }

    // An enum property takes its member's name, given plainly or as a verb's JSON value.
    [Fact]
    public void SetValueFillsAnEnumFromAPlainOrAJsonName()
    {
        var entry = new LogEntry();
        ReflectionHelper.SetValue("Severity", entry, "Warning");
        Assert.Equal(LogSeverity.Warning, entry.Severity);
        ReflectionHelper.SetValue("Severity", entry, new JValue("Error"));
        Assert.Equal(LogSeverity.Error, entry.Severity);
    }
}
