using System.Data;
using Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    public partial class QuickBooksToZenvatoAdapter
    {
        /// <summary>
        /// One entity's source records for a mapping step: the data set already held, else the one the
        /// loading step cached for the entity, else read now.
        /// </summary>
        private DataSet ReadEntityData(QuickBooksEntities entity, DataSet current)
        {
            if (current != null)
                return current;
            DataCachingProgressEventArgs loaded;
            lock (m_syncRoot)
            {
                if (m_argsDictionary.TryGetValue(entity.ToString(), out loaded) && loaded.DataSet != null)
                    return loaded.DataSet;
            }
            return m_qbAdapter.GetEntityAdapter(entity).RetrieveRecords(true);
        }
    }
}
