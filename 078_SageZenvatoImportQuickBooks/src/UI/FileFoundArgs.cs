/*
 * Carries the details of one found file (company name, path, access and modified dates, version,
 * status) as event data, through settable properties that write straight to their fields. Either
 * constructor can be used, and the properties can fill or overwrite any value afterwards.
 */
using System;

namespace Sage.Zenvato.Import.QuickBooks.UI
{
    class FileFoundArgs : EventArgs
    {
        #region Records

        private string m_companyName;
        private string m_filePath;
        /// <summary>
        /// Kept as a string, unlike the DateTime modified date, and never set by the five-argument
        /// constructor, so it stays null unless assigned through LastAccessedDate.
        /// </summary>
        private string m_lastAccessedDate;
        private DateTime m_lastModifiedDate;
        private string m_version;
        private FileFoundStatus m_status;

        #endregion

        #region Properties

        public string CompanyName
        {
            get { return m_companyName; }
            set { m_companyName = value; }
        }

        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        public string LastAccessedDate
        {
            get { return m_lastAccessedDate; }
            set { m_lastAccessedDate = value; }
        }


        public DateTime LastModifiedDate
        {
            get { return m_lastModifiedDate; }
            set { m_lastModifiedDate = value; }
        }

        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public FileFoundStatus Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        #endregion

        #region Methods 
        /// <summary>
        /// Leaves the strings null, LastModifiedDate at DateTime.MinValue and Status at its zero
        /// value.
        /// </summary>
        public FileFoundArgs() 
        { 
        }

        public FileFoundArgs(string companyName, string filePath, DateTime lastModifiedDate, string version, FileFoundStatus status)
        {
            m_companyName = companyName;
            m_filePath = filePath;
            m_lastModifiedDate = lastModifiedDate;
            m_version = version;
            m_status = status;
        }

        #endregion
        
    }
}
