namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Adds a GL account purge to the basic interop caller.
    /// </summary>
    public interface ISDKInteropCaller : IInteropCaller
    {
        /// <summary>
        /// Purges all of the records for a specified GL account.
        /// </summary>
        /// <param name="account">The account number.</param>
        void PurgeAllRecordsForGLAccount (int account);
    }
}
