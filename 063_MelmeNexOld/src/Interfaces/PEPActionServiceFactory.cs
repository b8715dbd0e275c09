/*
 * Singleton factory whose Create returns the PEPActionService subclass most recently constructed,
 * because the base constructor stores itself in that static; before any is built it returns null.
 */
#region Using Directives

using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
    public class PEPActionServiceFactory : IActionServiceFactory
    {
		private static readonly PEPActionServiceFactory s_instance = new PEPActionServiceFactory();

		private PEPActionServiceFactory()
		{
		}

		public static PEPActionServiceFactory Instance
		{ 
			get { return s_instance; }
		}

        #region IActionServiceFactory Members

        public IActionService Create()
        {
            return PEPActionService.s_instance;
        }

        #endregion
    }
}
