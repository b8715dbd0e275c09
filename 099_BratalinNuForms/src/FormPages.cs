/*
 * A plain list of pages, exposed through the pages interface.
 */
using Bratalin.NuForms.Interfaces.Forms;
using System.Collections.Generic;

namespace Bratalin.NuForms
{
    public class FormPages : List<FormPage>, IFormPages<FormPage, FormFields, FormField>
    {

    }
}
