/*
 * Adds two decimal amounts to Payee for the SsnVerif payee type.
 */
using Bratalin.NuForms.Interfaces.Payees;

namespace Bratalin.NuForms.Payees.SsnVerif
{
    public class SsnVerifEmployee : Payee
    {
        public decimal NecFederalWithheld { get; set; }
        public decimal NecNonemployee { get; set; }
    }
}
