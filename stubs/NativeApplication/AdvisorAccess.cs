// Part of the native application stand-in: the native program's advisor access (CAdvisorAccess of
// the host), which starts the in-product advisor on the main window's thread when the main window
// is up, as the native program did: the advisor manager hooks the thread's windows, the advisor's
// rule engine gets the manager's registration provider and a rule store (empty: no advisor content is
// installed with the stand-in), the program's InProductAdvisor (018) takes the manager, the
// learning-guide engine gets the program's host rules (018's IpaZenvatoRule, its window list read)
// and the same registration provider, and the advisor's usage data starts loading from the company
// (as on the main form's start). When the main window goes, the manager's listeners and engines shut
// down.
using MelmeNex.Old;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.Advisor.Hook;
using Sage.Zenvato.UI.Advisor;

namespace PAWLegacy
{
    internal static class AdvisorAccess
    {
        private static AdvisorManager s_manager;

        /// <summary>The learning-guide engine of the running advisor.</summary>
        internal static IIpaRuleEngine LearningGuide { get; private set; }

        /// <summary>The advisor's rule engine.</summary>
        internal static IRuleEngine RuleEngine { get; private set; }

        /// <summary>Starts the advisor; the program runs on without it when it can't start.</summary>
        internal static void Start()
        {
            try
            {
                StartAdvisor();
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine("The in-product advisor did not start: " + e.Message);
            }
        }

        private static void StartAdvisor()
        {
            AdvisorManager manager = new AdvisorManager();
            manager.BeginListeningOnCurrentThread();
            IRuleEngine engine = AdvisorManager.GetNewAdvisorEngine();
            engine.RegistrationProvider = manager.GetAdvisorRegistrationProvider();
            ((MelmeNex.Old.RuleEngine)engine).RuleStore = new RuleStore();
            RuleEngine = engine;
            new InProductAdvisor(manager);
            IpaZenvatoRule hostRules = new IpaZenvatoRule();
            IpaZenvatoRule.Initialize();
            LearningGuide = AdvisorManager.GetNewInProductAdvisorEngine();
            LearningGuide.SetHostRules(hostRules, manager.GetAdvisorRegistrationProvider());
            IpaZenvatoRule.StartLoadUsageDataThread(hostRules, (MelmeNex.Old.RuleEngine)engine);
            s_manager = manager;
        }

        internal static void Stop()
        {
            if (s_manager == null)
                return;
            s_manager.ShutdownCurrentThread();
            s_manager = null;
            RuleEngine = null;
            LearningGuide = null;
        }
    }
}
