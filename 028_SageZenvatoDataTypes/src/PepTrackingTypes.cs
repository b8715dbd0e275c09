/*
 * Usage event kinds numbered by position from Dialog = 0. The SA_ members take 8 through 17, and
 * AdvisorLaunchpad is 20.
 */
namespace Sage.Zenvato.DataTypes
{
    public enum PepTrackingTypes
    {
        Dialog,
        Report,
        Menu,
        CustomReport,
        FinancialStatement,
        Task,
        Advisor,
        /// <summary>
        /// Unused holds position 7; removing it would shift every later value down by one.
        /// </summary>
        Unused,
        SA_Bubble,
        SA_BubbleBkmk,
        SA_BubbleClose,
        SA_BubbleCloseBkmk,
        SA_UrlClick,
        SA_UrlClickBkmk,
        SA_UrlClickHistory,
        SA_DoNotShow,
        SA_TrackingRule,
        SA_History,
        MelmeNex,
        TrackSdk,
        AdvisorLaunchpad,
        // Members the callers in 018 use; their values follow the highest above.
        AdvisorOther = 21,
        AdvisorRule = 22,
    }
}
