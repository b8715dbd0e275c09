/*
 * Extends Payee with the rents, royalties, compensation, withholding and other amounts of a
 * T99Misc payee, an IsDirectSales flag, and a list of per-state items.
 */
namespace Bratalin.NuForms.Payees.T99Misc
{
    public class T99MiscEmployee : Payee
    {
        public decimal MiscRents { get; set; }
        public decimal MiscRoyalties { get; set; }
        public decimal MiscOtherIncome { get; set; }
        public decimal MiscFederalWithheld { get; set; }
        public decimal MiscFishing { get; set; }
        public decimal MediWithheld { get; set; }
        public decimal MiscMedical { get; set; }
        public decimal MiscSubstitute { get; set; }
        public decimal MiscCropInsurance { get; set; }
        public decimal MiscGoldenParachute { get; set; }
        public decimal MiscNonqualifiedComp { get; set; }
        public decimal MiscFishResale { get; set; }
        public decimal MiscAttorney { get; set; }
        public decimal Misc409ADeferrals { get; set; }
        public bool IsDirectSales { get; set; }
        public StateItems StateItems { get; set; }

        /// <summary>
        /// The Payee constructor runs first, then an empty StateItems list is created. A new payee
        /// therefore has a non-null list to add state rows to; the public setter can still replace
        /// it.
        /// </summary>
        public T99MiscEmployee() : base()
        {
            StateItems = new StateItems();
        }

    }
}
