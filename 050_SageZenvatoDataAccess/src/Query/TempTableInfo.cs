/*
 * Describes one temporary table a list-view map needs: a code, its create commands, the action to
 * take when it already exists, and whether to drop it when done.
 * ListViewBaseMapper.GetTempTableInfo returns these, null by default, and PostCreateTempTables
 * receives them.
 */
namespace Sage.Zenvato.DataAccess.Query
{
    public class TempTableInfo
    {
        private string m_tableCode;
        private string m_tableName;
        private TempTableExistOperation m_existOp;
        private bool m_dropWhenDone;
        private string[] m_createSQLs;

        /// <summary>
        /// The constructor does not set TableName, so it stays null until assigned.
        /// </summary>
        public TempTableInfo(string code, string[] createCommands, 
            TempTableExistOperation existOp, bool dropWhenDone)
        {
            this.m_tableCode = code;
            this.m_createSQLs = createCommands;
            this.m_existOp = existOp;
            this.m_dropWhenDone = dropWhenDone;
        }

        public string Code
        {
            get { return this.m_tableCode; }
            set { this.m_tableCode = value; }
        }

        public TempTableExistOperation ExistOperation
        {
            get { return this.m_existOp; }
            set { this.m_existOp = value; }
        }

        public string TableName
        {
            get { return this.m_tableName; }
            set { this.m_tableName = value; }
        }

        /// <summary>
        /// The getter returns the same array reference it was given, not a copy.
        /// </summary>
        public string[] CreateCommands
        {
            get { return this.m_createSQLs; }
            set { this.m_createSQLs = value; }
        }

        public bool DropWhenDone
        {
            get { return this.m_dropWhenDone; }
            set { this.m_dropWhenDone = value; }
        }
    }
}
