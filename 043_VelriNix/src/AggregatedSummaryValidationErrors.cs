/*
 * Provides one shared observable list of entity validation errors, created on the first read of
 * Instance and returned by every later read.
 */
using System.Collections.ObjectModel;

namespace VelriNix
{
    public class AggregatedSummaryValidationErrors : ObservableCollection<EntityValidationError>
    {
        private static AggregatedSummaryValidationErrors m_instance;
        public static AggregatedSummaryValidationErrors Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new AggregatedSummaryValidationErrors();
                }
                return m_instance;
            }
        }
    }
}
