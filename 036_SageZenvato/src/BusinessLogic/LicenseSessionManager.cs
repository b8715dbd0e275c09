namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// The licensed seats (sessions) of the environment and of each company.
    /// </summary>
    public static class LicenseSessionManager
    {
        /// <summary>
        /// Seconds between two beats of the session timer (each beat renews the session rows and
        /// reads the pending logouts).
        /// </summary>
        public const uint SesstionTimerIntervalSeconds = 60;
    }
}
