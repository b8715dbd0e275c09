/*
 * Holds a named form as an ordered list of pages, each page carrying its own fields.
 */
using Bratalin.NuForms.Interfaces.Forms;

namespace Bratalin.NuForms
{
    public class Form : IForm<FormPages, FormPage, FormFields, FormField>
    {
        public string FormName { get; set; }

        public Form()
        {
            this.FormPages = new FormPages();

        }

        public FormPages FormPages { get; set; }
    }
}
