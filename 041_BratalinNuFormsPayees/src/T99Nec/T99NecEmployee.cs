/*
 * Extends Payee with two T99Nec amounts, an IsDirectSales flag, and a state item list that the
 * constructor creates empty.
 */
namespace Bratalin.NuForms.Payees.T99Nec
{
    public class T99NecEmployee : Payee
    {
        public decimal NecFederalWithheld { get; set; }
        public decimal NecNonemployee { get; set; }
        public StateItems StateItems { get; set; }
        public bool IsDirectSales { get; set; }
        public T99NecEmployee() : base()
        {
            StateItems = new StateItems();
        }
    }
}
