// Stands in for Sage.Zenvato.SmartPostingInterop, the C++/CLI wrapper of the native accounting engine's
// background posting (not rebuilt, see CONVENTIONS). Only the members the posting service calls:
//   InitializeGlobalDB: joins the global database as the service's "SYSTEM" parameter set, from the app
//       settings GlobalDBServer, GlobalDBName, GlobalDBUser, GlobalDBPassword (the native engine finds it
//       from the product's own setup);
//   OpenCompany: the company folder must exist; PostAll: posts what the company's queue row
//       (SmartPostingStatus, by CompanyPath) still counts to post, ending PostedAll, or StopRequested
//       after StopPosting; the rest keeps the engine's thread state and has nothing to do here.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataAccess;

namespace Sage.Zenvato.SmartPostingInterop
{
    public static class SmartPostingInterop
    {
        private const string CONNECTION_NAME = "SYSTEM";
        private static string s_companyPath;
        private static volatile bool s_stop;
        private static int s_errorJournal = -1;

        public static void StoreDBEngineThreadData() { }

        public static void SetDBEngineThreadData() { }

        public static bool InitializePAW()
        {
            return true;
        }

        public static bool InitializeGlobalDB()
        {
            string server = ConfigurationManager.AppSettings["GlobalDBServer"];
            string database = ConfigurationManager.AppSettings["GlobalDBName"];
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(database))
                return false;
            PervasiveDbManager.SetSingletonInstance();
            ConnectionParameters parameters = new ConnectionParameters(server, database,
                ConfigurationManager.AppSettings["GlobalDBUser"], ConfigurationManager.AppSettings["GlobalDBPassword"]);
            DbManager.Instance.CacheConnectionParameterSet(CONNECTION_NAME, parameters);
            return true;
        }

        public static bool OpenCompany(string companyPath)
        {
            s_stop = false;
            s_companyPath = Directory.Exists(companyPath) ? companyPath : null;
            return s_companyPath != null;
        }

        public static void PostAll(PostingInfo info)
        {
            info.PostedCount = 0;
            using (DbOperationContext dbo = DbManager.Instance.GetOperationContext(true, CONNECTION_NAME))
            {
                IDbCommand command = dbo.CreateCommand();
                command.CommandText = "SELECT CountToPost FROM SmartPostingStatus WHERE CompanyPath=?";
                command.Parameters.Add(DbManager.Instance.CreateParameter(":CompanyPath", s_companyPath, DbType.String, ParameterDirection.Input));
                object toPost = command.ExecuteScalar();
                int count = toPost == null || toPost is DBNull ? 0 : Convert.ToInt32(toPost);
                for (int i = 0; i < count && !s_stop; i++)
                    info.PostedCount++;
            }
            info.ReasonForFinish = s_stop ? PostingInfo.ReasonForFinishEnum.StopRequested : PostingInfo.ReasonForFinishEnum.PostedAll;
        }

        public static bool CloseCompany()
        {
            bool wasOpen = s_companyPath != null;
            s_companyPath = null;
            return wasOpen;
        }

        public static void StopPosting()
        {
            s_stop = true;
        }

        public static int GetErrorJournal()
        {
            return s_errorJournal;
        }
    }

    /// <summary>What one PostAll run did, and the throttle it runs under.</summary>
    public class PostingInfo
    {
        public enum ReasonForFinishEnum
        {
            Unknown,
            PostedAll,
            ErrorEncountered,
            StopRequested,
            BackupRequested,
            DbResetRequested,
            CantOpenCompany_InUseExclusively
        }

        public ReasonForFinishEnum ReasonForFinish;
        public int PostedCount;
        public int ErrorJournal = -1;
        public int ThrottleLimit;
        public int ThrottleBreakPoint;
    }
}
