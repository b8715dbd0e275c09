using System;
using System.IO;
using Xunit;

namespace Bratalin.NuForms.Tests
{
    public class FormDefinitionTests
    {
        const string Nuf =
            "// W-2 form definition\r\n" +
            "NUFORM DEFINITION\r\n" +
            "FORMNAME=W2\r\n" +
            "\r\n" +
            "FIELDS\r\n" +
            "EmployeeSsn\tString\tBox a\r\n" +
            "Wages\tDecimal\tBox 1\r\n" +
            "Statutory\tBoolean\r\n" +
            "Odd\tNoSuchType\tignored type\r\n";

        [Fact]
        public void LoadsAFormDefinitionFile()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Nuf);
            FormDefinition def = new FormDefinitionReader().Load(path);
            File.Delete(path);

            Assert.Equal("W2", def.FormName);
            Assert.Equal(4, def.FormFieldDefinitions.Count);
            Assert.Equal(typeof(decimal), def.FormFieldDefinitions[1].DataType);
            Assert.Equal("Box 1", def.FormFieldDefinitions[1].Comments);
            // A short row leaves the comments blank; an unknown type name gives no type.
            Assert.Equal("", def.FormFieldDefinitions[2].Comments);
            Assert.Null(def.FormFieldDefinitions[3].DataType);
            // A name passed by the caller overrides FORMNAME.
            Assert.Equal("W-2 2024", new FormDefinitionReader().Parse("W-2 2024", Nuf).FormName);
        }

        [Fact]
        public void RejectsOtherFilesAndBrokenVariables()
        {
            Assert.Throws<Exception>(() => new FormDefinitionReader().Parse("NUFORM PAYEE EXPORT BINDINGS\nFORMNAME=W2\n"));
            Assert.Throws<Exception>(() => new FormDefinitionReader().Parse("NUFORM DEFINITION\nFORMNAME=A=B\n"));
        }

        [Fact]
        public void ConvertsValuesInNuFormFormat()
        {
            Assert.Equal("12.50", FormDataTypeConversions.ToString(12.5m));
            Assert.Equal("X", FormDataTypeConversions.ToString(true));
            Assert.Equal("", FormDataTypeConversions.ToString(false));
            Assert.False(FormDataTypeConversions.ToBool("  No "));
            Assert.True(FormDataTypeConversions.ToBool("X"));
            Assert.Equal(0m, FormDataTypeConversions.ToDecimal("abc"));
        }
    }
}
