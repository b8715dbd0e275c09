namespace Sage.Zenvato.UI.Advisor
{
    /// <summary>
    /// Essentially just a singleton wrapper around ZenvatoSQLService to make it satisfy the requirements from the meta factory
    /// </summary>
    public class ZenvatoSQLServiceFactory : MelmeNex.Old.Interfaces.IQueryServiceFactory
    {
        /// <summary>
        /// Private so the meta factory always gets the same factory and thus the same service
        /// singleton.
        /// </summary>
        private ZenvatoSQLServiceFactory()
        {
        }
        private static readonly ZenvatoSQLServiceFactory s_instance = 
            new ZenvatoSQLServiceFactory();
        public static ZenvatoSQLServiceFactory Instance
        {
            get
            {
                return s_instance;
            }
        }
        #region IQueryServiceFactory Members

        public MelmeNex.Old.Interfaces.IQueryService Create()
        {
            return ZenvatoSQLService.Instance;
        }

        #endregion
    }
}
