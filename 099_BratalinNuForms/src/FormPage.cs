/*
 * One numbered page of a form, created with an empty field list ready to fill.
 */
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms
{
    public class FormPage : IFormPage<FormFields, FormField>
    {
        public int PageNumber { get; set; }
        public FormFields FormFields { get; set; }

        public FormPage()
        {
            this.FormFields = new FormFields();

        }

    }
}
