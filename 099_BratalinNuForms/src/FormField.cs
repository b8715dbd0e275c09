using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms
{
    /// <summary>
    /// One filled-in value; ItemNumber tells apart repeated entries of a field.
    /// </summary>
    public class FormField : IFormField
    {
        public string FieldName { get; set; } // Sometimes abbreviated as NAME
        public int ItemNumber { get; set; }     // Sometimes abbreviated as INDEX
        public string Value { get; set; }       // Sometimes abbreviated as VALUE

        public override string ToString()
        {
            // Used for diagnostics only; null values print as empty text.
            return $"FieldName = {FieldName}, ItemNumber = {ItemNumber}, Value = {Value}";
        }

    }
}
