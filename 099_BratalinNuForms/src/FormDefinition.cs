/*
 * Pairs a form name with its field definitions, starting from an empty list so definitions can be
 * appended at once.
 */
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms
{
    public class FormDefinition : IFormDefinition
    {
        public string FormName { get; set; }

        public IFormFieldDefinitions FormFieldDefinitions { get; set; }

        public FormDefinition()
        {
            this.FormFieldDefinitions = new FormFieldDefinitions();
        }
    }
}
