/*
 * Adds this form's distribution amounts, flags, and state and local tax lines to the shared payee
 * record.
 */
namespace Bratalin.NuForms.Payees.T99R
{
    public class T99REmployee : Payee
    {
        public decimal RGrossDist { get; set; }
        public decimal RTaxableAmt { get; set; }
        public bool RTaxAmtNotDet { get; set; }
        public bool RTotalDistribution { get; set; }
        public decimal RCapitalGain { get; set; }
        public decimal RFederalWithheld { get; set; }
        public decimal REmployeeContrib { get; set; }
        public decimal RNetUnrealizedAppr { get; set; }
        public string RDistributionCodes { get; set; }
        public bool RIraSepSimple { get; set; }
        public decimal ROther { get; set; }
        /// <summary>
        /// The percentage, first-year and payment-date values are kept as text rather than as
        /// numbers.
        /// </summary>
        public string ROtherPercent { get; set; }
        public string RYourPctOfTotal { get; set; }
        public decimal RTotalEmpContrib { get; set; }
        public decimal RAmtAllocIrr5Yrs { get; set; }
        public string R1stYearDesigRothContrib { get; set; }
        public string RDatePayment { get; set; }
        public StateItems StateItems { get; set; }
        public LocalItems LocalItems { get; set; }

        /// <summary>
        /// Starting both lists empty lets importers and exporters add state and local lines without
        /// first checking for null.
        /// </summary>
        public T99REmployee()
        {
            StateItems = new StateItems();
            LocalItems = new LocalItems();
        }
    }
}
