namespace Sage.Zenvato.BusinessLogic
{
    public partial class CompanyContext
    {
        /// <summary>The database server the company databases are on (ConnectToDBServer / SetupConnectionStringInfo).</summary>
        public static string DBServer
        {
            get { return s_dbServer; }
        }
    }
}
