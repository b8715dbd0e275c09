// Part of the native application stand-in: the native program's advisor access (CAdvisorAccess of
// the host), which starts the in-product advisor on the main window's thread when the main window
// is up, as the native program did: the advisor manager hooks the thread's windows, the advisor's
// rule engine gets the manager's registration provider and a rule store (empty: no advisor content is
// installed with the stand-in), the host's action services (002's bubble, 018's PEP and 063's rule
// modification) and query service (063's UI query) are registered, the program's InProductAdvisor
// (018) takes the manager, the learning-guide engine gets the program's host rules (018's
// IpaZenvatoRule, its window list read) and the same registration provider, and the advisor's usage
// data starts loading from the company each time the company opens. When the main window goes, the
// manager's listeners and engines shut down.
using MelmeNex.Old;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.UI;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Advisor.Hook;
using Sage.Zenvato.UI.Advisor;

namespace PAWLegacy
{
    internal static class AdvisorAccess
    {
        private static AdvisorManager s_manager;
        private static IpaZenvatoRule s_hostRules;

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
            ActionServiceRegistry.Instance.Register("BubbleAction", BubbleActionServiceFactory.Instance);
            // 063's PEP factory hands out the PEP action service that was made: the program's (018).
            ActionServiceRegistry.Instance.Register(ZenvatoPEPService.Instance.Classification, PEPActionServiceFactory.Instance);
            ActionServiceRegistry.Instance.Register("RuleModification", RuleModificationServiceFactory.Instance);
            QueryServiceRegistry.Instance.Register("UIQuery", UIQueryServiceFactory.Instance);
            engine.RegistrationProvider = manager.GetAdvisorRegistrationProvider();
            ((MelmeNex.Old.RuleEngine)engine).RuleStore = new RuleStore();
            RuleEngine = engine;
            new InProductAdvisor(manager);
            IpaZenvatoRule hostRules = new IpaZenvatoRule();
            IpaZenvatoRule.Initialize();
            LearningGuide = AdvisorManager.GetNewInProductAdvisorEngine();
            LearningGuide.SetHostRules(hostRules, manager.GetAdvisorRegistrationProvider());
            s_hostRules = hostRules;
            CompanyContext.Instance.CompanyOpened += OnCompanyOpened;
            s_manager = manager;
        }

        // The usage data is the open company's: it loads once the company's database is set.
        private static void OnCompanyOpened(object sender, CompanyOpenedEventArgs e)
        {
            IpaZenvatoRule.StartLoadUsageDataThread(s_hostRules, (MelmeNex.Old.RuleEngine)RuleEngine);
        }

        internal static void Stop()
        {
            if (s_manager == null)
                return;
            CompanyContext.Instance.CompanyOpened -= OnCompanyOpened;
            s_manager.ShutdownCurrentThread();
            s_manager = null;
            RuleEngine = null;
            LearningGuide = null;
        }
    }
}
