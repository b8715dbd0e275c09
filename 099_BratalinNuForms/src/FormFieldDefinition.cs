/*
 * Describes one form field: its name, the .NET type its values take, and comments.
 */
using System;
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms
{
    public class FormFieldDefinition : IFormFieldDefinition
    {
        public string FieldName { get; set; } // Sometimes abbreviated as NAME

        public Type DataType { get; set; }

        public string Comments { get; set; }
    }
}
