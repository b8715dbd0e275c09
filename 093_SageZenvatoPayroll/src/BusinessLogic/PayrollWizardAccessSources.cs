/*
 * Picks the page the payroll settings wizard opens on, based on where it was opened from. Each
 * subclass fixes a Destination value, and callers read it through the public Page property. The
 * navigation-aid and menu benefits options return 19. The other four options return 0.
 */
namespace Sage.Zenvato.Payroll.BusinessLogic
{
    /// <summary>
    /// Identifies where the payroll settings wizard was opened from and the page it starts on.
    /// </summary>
    public abstract class PayrollWizardAccessSources
    {
        #region Constructors (1) 
         /// <summary>
        /// Do not allow instantiation of this base class
        /// </summary>
        protected PayrollWizardAccessSources() { }
        #endregion Constructors 

        /// <summary>
        /// Public read-only view of the subclass's Destination. It is recomputed on every read and
        /// never cached.
        /// </summary>
        public int Page { get { return Destination; } }

        /// <summary>
        /// Each option class overrides this with a constant. Callers outside the hierarchy see it
        /// only through Page.
        /// </summary>
        protected abstract int Destination { get; }
    }
    public class NavAidWizardOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 0; }
        }

    }
    /// <summary>
    /// Same value as MenuBenefitsOption. Both entry points to benefits therefore land on the same
    /// page.
    /// </summary>
    public class NavAidBenefitsOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 19; }
        }
    }
    public class NavAidTaxesOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 0; }
        }
    }
    public class MenuWizardOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 0; }
        }
    }
    public class MenuBenefitsOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 19; }
        }
    }
    public class MenuTaxesOption : PayrollWizardAccessSources
    {
        protected override int Destination
        {
            get { return 0; }
        }
    }
}
