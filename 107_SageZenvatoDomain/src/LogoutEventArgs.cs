namespace Sage.Zenvato.Domain
{
    using System;
    using coredata = Sage.Zenvato.DataTypes;

    /// <summary>
    /// Class LogoutEventArgs
    /// </summary>
    public class LogoutEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LogoutEventArgs"/> class.
        /// </summary>
        /// <param name="logoutInfo">The logout info.</param>
        internal LogoutEventArgs(Zenvato.DataTypes.UserLogoutInfo logoutInfo)
        {
            // Times are moved by the server-to-local offset, not converted by time zone.
            this.LogoutMessage = logoutInfo.LogoutMessage;

            // Convert the Server Logout DateTimes to Local Time.
            this.LogoutDateTime = DateTime.Now + (logoutInfo.LogoutDateTime - logoutInfo.ServerDateTime);
            // Example: server time 10:00 and logout at 10:15 give a local logout 15 minutes from
            // now, whatever the two clocks read.
            this.LogoutMessageStartDateTime = DateTime.Now + (logoutInfo.LogoutMessageStartDateTime - logoutInfo.ServerDateTime);
        }

        /// <summary>
        /// Gets or sets the logout date time.
        /// </summary>
        /// <value>The logout date time.</value>
        public DateTime LogoutDateTime { get; set; }

        /// <summary>
        /// Gets or sets the logout message.
        /// </summary>
        /// <value>The logout message.</value>
        public string LogoutMessage { get; set; }

        /// <summary>
        /// Gets or sets the logout message start date time.
        /// </summary>
        /// <value>The logout message start date time.</value>
        public DateTime LogoutMessageStartDateTime { get; set; }
    }
}
