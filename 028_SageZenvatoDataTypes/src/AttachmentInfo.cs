/*
 * Immutable value that pairs an attachment's short file name with its full file name, both fixed
 * by the constructor and exposed read-only.
 */
namespace Sage.Zenvato.DataTypes
{
    public struct AttachmentInfo
    {
        readonly string m_fileName;
        readonly string m_fullFileName;

        /// <summary>
        /// No checks are made, so null or empty names are stored as given.
        /// </summary>
        public AttachmentInfo(string fileName, string fullFileName)
        {
            m_fileName = fileName;
            m_fullFileName = fullFileName;
        }

        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

        public string FullFileName
        {
            get
            {
                return m_fullFileName;
            }
        }
    }
}
