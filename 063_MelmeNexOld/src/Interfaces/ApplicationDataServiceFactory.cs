/*
 * Singleton factory whose Create returns the one shared ApplicationDataService instance, so every
 * caller sees the same token dictionary instead of a new service.
 */
#region Using Directives
using MelmeNex.Old.Interfaces;
#endregion

namespace MelmeNex.Old.Interfaces
{
    public class ApplicationDataServiceFactory : IQueryServiceFactory
    {
		private static readonly ApplicationDataServiceFactory s_instance = new ApplicationDataServiceFactory();

		private ApplicationDataServiceFactory()
		{
		}

		public static ApplicationDataServiceFactory Instance
		{ 
			get { return s_instance; }
		}


        #region IQueryServiceFactory Members

        public IQueryService Create()
        {
            return ApplicationDataService.Instance;
        }

        #endregion

    }
}
