/*
 * Extends Payee with the interest, bond premium, withholding and expense amounts of a T99Int
 * payee, two text fields, and a list of per-state items.
 */
namespace Bratalin.NuForms.Payees.T99Int
{
    public class T99IntEmployee : Payee
    {
        public decimal IntInterest { get; set; }
        public decimal IntEarlyWithdrawal { get; set; }
        public decimal IntInterestOnBond { get; set; }
        public decimal IntFederalWithheld { get; set; }
        public decimal IntInvestExpense { get; set; }
        public decimal IntForeignTax { get; set; }
        public string IntForeignCountry { get; set; }
        public decimal IntTaxExemptInt { get; set; }
        public decimal IntPrivActivityBondInt { get; set; }
        public decimal IntMarketDisc { get; set; }
        public decimal IntBondPremium { get; set; }
        public decimal IntBondPremiumTresObligation { get; set; }
        public decimal IntBondPremiumTaxExempt { get; set; }
        public string IntTaxExemptBond { get; set; }
        public StateItems StateItems { get; set; }
        /// <summary>
        /// The Payee constructor runs first, then an empty StateItems list is created. A new payee
        /// therefore has a non-null list to add state rows to; the public setter can still replace
        /// it.
        /// </summary>
        public T99IntEmployee() : base()
        {
            StateItems = new StateItems();
        }
    }
}
