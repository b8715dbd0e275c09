/*
 * A plain list of field definitions, exposed through the definitions interface.
 */
using Bratalin.NuForms.Interfaces.Forms;
using System.Collections.Generic;

namespace Bratalin.NuForms
{
    public class FormFieldDefinitions : List<IFormFieldDefinition>, IFormFieldDefinitions
    {

    }
}
