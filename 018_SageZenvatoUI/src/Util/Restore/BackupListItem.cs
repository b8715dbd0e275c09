/*
 * Pairs a backup's folder with its file name for the restore list. Both values start null and are
 * read and written through plain properties with no checks.
 */
namespace Sage.Zenvato.UI.Util.Restore
{
    /// <summary>
    /// Summary description for BackupListItem.
    /// </summary>
    public class BackupListItem
    {
        private string m_folder;
        private string m_file;

        public BackupListItem()
        {
        }

        public string Folder
        {
            get
            {
                return this.m_folder;
            }
            set
            {
                this.m_folder = value;
            }
        }

        public string File
        {
            get
            {
                return this.m_file;
            }
            set
            {
                this.m_file = value;
            }
        }
    }
}
