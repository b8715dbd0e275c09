using Sage.DALRONO.RALNONO.Framework.Common;

namespace Sage.Zenvato.Common.Filter
{
    /// <summary>
    /// Defaults to case-insensitive file name sorting. Not derived from InActiveFilter, so no
    /// preference is read.
    /// </summary>
    public class AttachmentFilter : EntityFilter
    {
        private bool m_isFileNameSortCaseSensitive;

        public AttachmentFilter() : base()
        {
            IsFileNameSortCaseSensitive = false;
        }

        /// <summary>
        /// When sorting by FileName, specify whether sorting should be case sensitive or insensitive
        /// </summary>
        public bool IsFileNameSortCaseSensitive
        {
            get
            {
                return m_isFileNameSortCaseSensitive;
            }
            set
            {
                m_isFileNameSortCaseSensitive = value;
            }
        }
    }
}
