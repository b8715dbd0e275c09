namespace DiagnosticTest
{
    /// <summary>
    /// Used to store ini file upgrade testing results
    /// </summary>
    public class UpgradeIniInfo
    {
        #region Constructor

        /// <summary>
        /// Stores the ini path. It can be set only here, through the constructor.
        /// </summary>
        public UpgradeIniInfo(string pathname)
        {
            PathName = pathname;
        }
        #endregion

        #region Data
        /// <summary>
        /// The ini file path name
        /// </summary>
        public string PathName { get; private set; }
        #endregion
    }
}
