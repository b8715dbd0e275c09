/*
 * Holds the server, database and credentials for a Pervasive database connection, along with the
 * OLE DB connection string built from them. The four-argument constructor builds that string
 * immediately. After the parameterless constructor, or after any property changes, the string
 * stays stale until GenerateOleDbConnectionString is called.
 */
namespace Sage.Zenvato.Domain.DataTypes
{
	public class DBConnectionInfo
	{
        public string ServerName      { get; set; }
        public string DbName          { get; set; }
        public string UserId          { get; set; }
        public string Password        { get; set; }
        public string OleDbConnectionString
                                      { get; set; }

        /// <summary>
        /// Leaves every property null, so the properties must be set and the connection string
        /// generated explicitly.
        /// </summary>
        public DBConnectionInfo() { }
        public DBConnectionInfo( string newServerName
                               , string newDbName
                               , string newUserId
                               , string newPassword
                               )
        {
            ServerName = newServerName;
            DbName = newDbName;
            UserId = newUserId;
            Password = newPassword;
            GenerateOleDbConnectionString();
        }



        public void GenerateOleDbConnectionString()
        {
            OleDbConnectionString = Sage.Zenvato.DataAccess.PervasiveDbManager.OLEDBConnectionString(ServerName, DbName, UserId, Password);
        }

        public override string ToString()
        {
            // Returns the default object text, which is the type name, not any connection detail.
            return base.ToString();
        }

	}
}
