namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Provides the basic lifetime and database transaction calls shared by interop callers
    /// </summary>
    public interface IInteropCaller
    {
        /// <summary>
        /// Lifetime calls. Initialize and Cleanup bracket the database transaction calls.
        /// </summary>
        void Initialize();
        void Cleanup();
        /// <summary>
        /// Each Begin is expected to be followed by one Commit or Rollback.
        /// </summary>
        void BeginDBTrx();
        void RollbackDBTrx();
        void CommitDBTrx();
    }
}
