using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.BusinessLogic
{
    // The company database's own logins, as Users and Roles (018) shows and changes them: the
    // program's login (Internal) and the login that report writers use (External).
    public partial class CompanyContext
    {
        public enum DBUserID
        {
            Internal,
            External,
        }

        /// <summary>The name the report writers' login has in every company database.</summary>
        private const string EXTERNAL_DB_USER = "ReportUser";

        public string GetDBUserName(DBUserID user)
        {
            return user == DBUserID.Internal ? (s_dbUser ?? "Master") : EXTERNAL_DB_USER;
        }

        public bool DoesDbUserExist(DBUserID user)
        {
            return PervasiveDbManager.DoesDbUserExist(GetDBUserName(user));
        }

        /// <summary>Creates the login, or gives an existing one the new password.</summary>
        public void UpdateDBUser(string userId, string password)
        {
            CompanyDatabaseAccess.UpdateDBUser(userId, password);
        }

        public void RemoveDBUser(string userId)
        {
            CompanyDatabaseAccess.RemoveDBUser(userId);
        }
    }
}
