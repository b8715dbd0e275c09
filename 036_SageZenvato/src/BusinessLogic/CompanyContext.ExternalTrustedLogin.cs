namespace Sage.Zenvato.BusinessLogic
{
    public partial class CompanyContext
    {
        /// <summary>
        /// A program of the product's own that the product starts for a company (the PDF generator)
        /// opens the company on the given database without a password: it is trusted. The named user,
        /// if any, becomes the current user; the database login is the one set up for the server.
        /// </summary>
        public bool LoginExternalTrustedUser(string dbServer, string dbn, string userID, string companyPath)
        {
            if (s_dbUser == null)
            {
                return false;
            }
            SetupConnectionStringInfo(dbServer, dbn, s_dbUser, s_dbPassword, DEFAULT_PARAMETER_SET);
            SetCompanyDataPath(companyPath);
            if (IsClosed)
            {
                OpenCompany();
                ExternalOpen = true;
            }
            if (!string.IsNullOrEmpty(userID))
            {
                User user = new User();
                if (!user.SafeLoadByUserID(userID))
                {
                    LogoutExternalUser();
                    return false;
                }
                m_currentUser = user;
            }
            return true;
        }
    }
}
