/*
 * Adds this form's patronage, withholding and credit amounts to the shared payee record; each is a
 * decimal that is 0 until set.
 */
namespace Bratalin.NuForms.Payees.T99Patr
{
    /// <summary>
    /// Name, address and TIN fields all come from Payee.
    /// </summary>
    public class T99PatrEmployee : Payee
    {
        public decimal PatrPatronageDiv { get; set; }
        public decimal PatrNonpatronageDist { get; set; }
        public decimal PatrPerUnitRetainAlloc { get; set; }
        public decimal PatrFederalWithheld { get; set; }

        public decimal PatrRedemptionNonQual { get; set; }
        public decimal PatrDomesticProduction { get; set; }
        public decimal PatrInvestmentCredit { get; set; }
        public decimal PatrWorkOpportunityCredit { get; set; }
        public decimal PatrPatronAMTAdjustment { get; set; }
        public decimal PatrOtherCreditDeduction { get; set; }
    }
}
