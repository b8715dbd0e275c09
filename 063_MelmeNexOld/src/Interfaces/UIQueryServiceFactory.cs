/*
 * Singleton factory whose Create returns the single UIQueryService instance, so all callers share
 * it and its per-call current-query field.
 */
#region Using Directives

using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
    public class UIQueryServiceFactory : IQueryServiceFactory
    {
		private static UIQueryServiceFactory m_instance = new UIQueryServiceFactory();

		private UIQueryServiceFactory()
		{
		}

		public static UIQueryServiceFactory Instance
		{ 
			get { return m_instance; }
		}

        #region IQueryServiceFactory Members

        public IQueryService Create()
        {
            return UIQueryService.Instance;
        }

        #endregion
    }
}
