using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Import.QuickBooks.BusinessLogic
{
    /// <summary>
    /// PostJournalsArgs.cs - arguments carrying the mapping status
    /// </summary>
    public class PostJournalsArgs
    {
        #region Members

        // Mapping Status
        private MappingStatus m_status;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the mapping status passed along with a journal posting.
        /// </summary>
        public MappingStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }
        #endregion
    }
}
