/*
 * Holds the table name for a query that lists the field names of one table from the X$Field and
 * X$File catalog tables, leaving out fields with data type 255.
 */
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    public class ColumnsQuerySettings : QuerySettings
    {
        public ColumnsQuerySettings( string tableName )
        {
            m_tableName = tableName;
        }

        public string Query
        {
            // The single ? parameter is compared with Xf$Name in X$File, so it takes the table's
            // name.
            get { return "SELECT Xe$Name FROM X$Field, X$File WHERE ( Xe$DataType != 255 AND X$Field.Xe$File = X$File.Xf$ID AND X$File.Xf$Name = ? );"; }
        }

        public string TableName
        {
            get { return m_tableName; }
            set { m_tableName = value; }
        }

        private string m_tableName;
    }
}
