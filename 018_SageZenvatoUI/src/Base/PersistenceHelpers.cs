using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI
{
    /// <summary>
    /// What this program hands the business objects to persist themselves through (set on
    /// ZenvatoBusinessObject.PersistenceHelper when the session starts).
    /// </summary>
    public sealed class PersistenceHelpers : IPersistenceHelper
    {
        private static readonly PersistenceHelpers s_instance = new PersistenceHelpers();

        private PersistenceHelpers()
        {
        }

        public static PersistenceHelpers Instance
        {
            get { return s_instance; }
        }
    }
}
