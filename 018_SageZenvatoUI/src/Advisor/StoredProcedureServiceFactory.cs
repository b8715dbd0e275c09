/*
 * Gives the query-service meta factory the one shared StoredProcedureService; the factory is
 * itself a singleton behind a private constructor, and Create returns that existing service
 * instead of building one.
 */
using MelmeNex.Old.Interfaces;

namespace Sage.Zenvato.UI.Advisor
{
    public class StoredProcedureServiceFactory : IQueryServiceFactory
    {
        private static StoredProcedureServiceFactory ms_instance = new StoredProcedureServiceFactory();
        private StoredProcedureServiceFactory() { }

        public static StoredProcedureServiceFactory Instance
        {
            get
            {
                return ms_instance;
            }
        }
        #region IQueryServiceFactory Members

        public IQueryService Create()
        {
            return StoredProcedureService.Instance;
        }

        #endregion
    }
}
