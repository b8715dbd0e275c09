/*
 * Singleton factory that returns one RuleModificationService created at type initialization, so
 * its queued mods, saved rules and rule store persist across every Create call and are shared by
 * all callers.
 */
#region Using Directives

using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
    public class RuleModificationServiceFactory : IActionServiceFactory
    {
		private static readonly RuleModificationServiceFactory s_myInstance = new RuleModificationServiceFactory();

		private RuleModificationServiceFactory()
		{
		}

		public static RuleModificationServiceFactory Instance
		{ 
			get { return s_myInstance; }
		}

		private static RuleModificationService s_rmsInstance = new RuleModificationService();
        
        #region IActionServiceFactory Members

        public IActionService Create()
        {
			return s_rmsInstance;
        }
        #endregion

    }
}
