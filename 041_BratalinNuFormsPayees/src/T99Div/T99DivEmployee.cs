/*
 * Extends Payee with the dividend, gain, distribution, withholding and expense amounts of a T99Div
 * payee, a foreign country text, and a list of per-state items.
 */
namespace Bratalin.NuForms.Payees.T99Div
{
    public class T99DivEmployee : Payee
    {
        public decimal DivOrdinaryDividends { get; set; }
        public decimal DivQualifiedDividends { get; set; }
        public decimal DivCapitalGainDist { get; set; }
        public decimal DivUnrecapSec1250Gain { get; set; }
        public decimal DivSection1202Gain { get; set; }
        public decimal DivCollectiblesGain { get; set; }
        public decimal DivNondividendDist { get; set; }
        public decimal DivFederalWithheld { get; set; }
        public decimal DivSec199ADiv { get; set; }
        public decimal DivInvestmentExpenses { get; set; }
        public decimal DivForeignTaxPaid { get; set; }
        public string DivForeignCountry { get; set; }
        public decimal DivCashLiquidDist { get; set; }
        public decimal DivNoncashLiquidDist { get; set; }
        public decimal DivExemptInterestDividends { get; set; }
        public decimal DivSpecifiedPABInterestDividends { get; set; }
        public decimal DivSection897Dividends { get; set; }
        public decimal DivSection897Gain { get; set; }

        /// <summary>
        /// The setter is public, so the list created by the constructor can be replaced by the
        /// caller.
        /// </summary>
        public StateItems StateItems { get; set; }

        /// <summary>
        /// The Payee constructor runs first, then an empty StateItems list is created. This way a
        /// new payee has no state rows yet, but callers can add to the list at once without a null
        /// check.
        /// </summary>
        public T99DivEmployee() : base()
        {
            StateItems = new StateItems();
        }
    }
}
