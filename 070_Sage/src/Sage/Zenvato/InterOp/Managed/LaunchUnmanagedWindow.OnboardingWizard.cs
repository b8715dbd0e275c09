namespace Sage.Zenvato.InterOp.Managed
{
    /// <summary>The page the main window's onboarding wizard opens at.</summary>
    public enum OnboardingPageType
    {
        Welcome = 0,
        CompanyShares,
        AboutSageID,
        UseSageAccountLogin,
    }

    public partial class LaunchUnmanagedWindow
    {
        /// <summary>Asks the main window to open its onboarding wizard at a page (lParam), for no particular service.</summary>
        public static void LaunchOnboardingWizard(OnboardingPageType pageType)
        {
            Module1.PostMessageToMainWindow((uint)LaunchUnmanagedMessages.WM_USER_PORTFOLIO_LAUNCH_ONBOARDING_WIZARD_MSG, 0, (int)pageType);
        }
    }
}
