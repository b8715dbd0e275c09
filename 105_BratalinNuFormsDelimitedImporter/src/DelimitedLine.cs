/*
 * One row: TDX column names mapped to that row's field text.
 */
using System.Collections.Generic;

using Bratalin.NuForms.Interfaces.Payees;


namespace Bratalin.NuForms.DelimitedImporter
{
    public class DelimitedLine : Dictionary<string, string>, IDataObject
    {

    }
}
