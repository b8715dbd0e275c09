/*
 * Adds federal withheld and nonemployee amounts to the shared payee record.
 */
namespace Bratalin.NuForms.Payees.TinVerif
{
    public class TinVerifEmployee : Payee
    {
        public decimal NecFederalWithheld { get; set; }
        public decimal NecNonemployee { get; set; }
    }
}
