namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The licensed seats (sessions) of the environment and of each company.
    /// </summary>
    public static partial class LicenseSessionManager
    {
        /// <summary>
        /// Seconds between two beats of the session timer (each beat renews the session rows and
        /// reads the pending logouts).
        /// </summary>
        public const uint SesstionTimerIntervalSeconds = 60;

        /// <summary>
        /// Writes a logon session row (user, company, workstation) to the global database, so the
        /// user's open sessions can be counted; returns the session's ID.
        /// </summary>
        public static System.Guid InsertLogonSession(string username, string companyname, string companypath)
        {
            LogonSession session = new LogonSession();
            session.Username = username;
            session.Companyname = companyname;
            session.Companypath = companypath;
            session.OSUsername = System.Environment.UserName;
            session.HostName = System.Environment.MachineName;
            session.Save();
            return session.SessionId;
        }
    }

    /// <summary>
    /// Beats every SesstionTimerIntervalSeconds while a seat is held: each beat renews the logon
    /// session row and tells the listeners (who read the pending logouts).
    /// </summary>
    public class LicenseSessionTimer
    {
        private System.Threading.Timer m_timer;
        private System.Guid m_sessionId;

        public event System.EventHandler LicenseSessionManagerTimerEvent;

        public string UserID { get; private set; }
        public string SerialNumber { get; private set; }
        public int Extension { get; private set; }

        /// <summary>Starts the beats again for the session and seat given.</summary>
        public void ResetTimer(System.Guid sessionId, string userID, string serialNumber, int extension, int dueSeconds, bool beatNow)
        {
            StopTimer();
            m_sessionId = sessionId;
            UserID = userID;
            SerialNumber = serialNumber;
            Extension = extension;
            long period = LicenseSessionManager.SesstionTimerIntervalSeconds * 1000L;
            m_timer = new System.Threading.Timer(Beat, null, beatNow ? 0 : (dueSeconds > 0 ? dueSeconds * 1000L : period), period);
        }

        public void StopTimer()
        {
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
        }

        private void Beat(object state)
        {
            try
            {
                LogonSession session = new LogonSession();
                if (session.TryLoad(new Sage.DALRONO.RALNONO.Framework.DataTypes.KeyInfo<System.Guid>(m_sessionId)))
                {
                    session.UpdateSession();
                }
            }
            catch (System.Exception ex)
            {
                Sage.DALRONO.RALNONO.Framework.Common.ZenvatoLogFile.Instance.Error(Sage.DALRONO.RALNONO.Framework.Common.LogFile.LogCategory.Licensing, "Session heartbeat failed: " + ex.Message);
            }
            System.EventHandler handler = LicenseSessionManagerTimerEvent;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
    }
}
