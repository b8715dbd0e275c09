using System;

namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// No licence seat is free for the session asked for (all the seats the serial number allows
    /// are taken). The domain layer turns it into its own LicenseNotAvailableException.
    /// </summary>
    [Serializable]
    public class LicenseNotAvailableException : ApplicationException
    {
        public LicenseNotAvailableException(string message)
            : base(message)
        {
        }
    }
}
