namespace Sage.Zenvato.UI
{
    /// <summary>
    /// What 093's payroll setup wizard uses of its window base: the set-up step a wizard window
    /// extends (its pages and side navigation are made there, after the window's own designer code)
    /// and the auto-logout flag that a closing wizard reads to skip its save prompt.
    /// </summary>
    public partial class BaseWizardView
    {
        /// <summary>Set when the program logs the user out while the window is open.</summary>
        public bool IsAutoLogoutPending { get; protected set; }

        /// <summary>Builds what the derived window adds to the wizard; the base has nothing to add.</summary>
        public virtual void Initialize()
        {
        }
    }
}
