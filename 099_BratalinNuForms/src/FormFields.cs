/*
 * A list of form fields that can also be looked up by field name.
 */
using System.Linq;
using Bratalin.NuForms.Interfaces.Forms;
using System.Collections.Generic;

namespace Bratalin.NuForms
{
    public class FormFields : List<FormField>, IFormFields<FormField>
    {

        /// <summary>
        /// Returns null when no field has the name, and throws when more than one does.
        /// </summary>
        public FormField this[string fieldName]
        {
            get
            {
                return ( from ff in this
                         where ff.FieldName == fieldName
                         select ff
                       ).SingleOrDefault();

            }
        }

    }
}
