/*
 * Extends the shared payee record with federal, Social Security and Medicare wage and withholding
 * amounts, tips, benefit amounts, status flags, and lists of box 12, box 14, state and local
 * lines.
 */
namespace Bratalin.NuForms.Payees.W2US
{
    public class W2USEmployee : Payee
    {
        public bool IsElectronicOnly { get; set; }
        public string EmploymentCode { get; set; }

        public decimal FederalWages { get; set; }
        public decimal FederalWithheld { get; set; }
        public decimal SSWages { get; set; }
        public decimal SSWithheld { get; set; }
        public decimal MediWages { get; set; }
        public decimal MediWithheld { get; set; }
        public decimal SSTips { get; set; }
        public decimal AllocatedTips { get; set; }

        public string AdvanceEIC { get; set; }
        public decimal DependentCareBenefits { get; set; }
        /// <summary>
        /// NonqualifiedPlansCalculator adds these two amounts into a single form value.
        /// </summary>
        public decimal NonqualifiedPlanG { get; set; }
        public decimal NonqualifiedPlanN { get; set; }

        public bool IsStatutoryEmployee { get; set; }
        public bool IsRetirementPlan { get; set; }
        public bool Is3rdSickPay { get; set; }

        public Box12Items Box12Items { get; set; }
        public Box14Items Box14Items { get; set; }

        public StateItems StateItems { get; set; }
        public LocalItems LocalItems { get; set; }

        /// <summary>
        /// The base constructor runs first; creating all four lists here lets callers add items
        /// without null checks.
        /// </summary>
        public W2USEmployee()
            : base()
        {
            Box12Items = new Box12Items();
            Box14Items = new Box14Items();

            StateItems = new StateItems();
            LocalItems = new LocalItems();
        }
    }
}
