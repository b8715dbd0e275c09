/*
 * Holds one local tax line of a payee, with state and local codes, tax type, wages and withheld
 * amount, and a named list type for collecting them.
 */
using System.Collections.Generic;
namespace Bratalin.NuForms.Payees.T99R
{
    public class LocalItem
    {
        public string StateCode { get; set; }
        public string LocalCode { get; set; }
        public string TaxType { get; set; }
        public decimal Wages { get; set; }
        public decimal Withheld { get; set; }

        public override string ToString()
        {
            return string.Format("StateCode = {0}, LocalName = {1}, Wages = {2}, Withheld = {3}, TaxType = {4}", StateCode, LocalCode, Wages, Withheld, TaxType);
        }
    }

    public class LocalItems : List<LocalItem>
    {
    }

}
