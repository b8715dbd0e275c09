using Sage.Collaboration;
using Sage.Collaboration.Common;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Collaboration Domain is the heart of collaboration feature.
    /// It contains all the logic to track Business changes and update data sets using Changeset.
    /// It contains APIs for tracking all the changes in the business logic through Changeset.
    /// It contains APIs to save data to Data Access layer.
    /// </summary>
    public interface ICollaborationDomain
    {
        /// <summary>
        /// True only when a company is open and set up for live sharing.
        /// </summary>
        bool IsCompanyInCollaboration();
        /// <summary>
        /// Returns false instead of throwing when the status change fails.
        /// </summary>
        bool MarkDataAsCollaboration(bool isCollaborted);
        /// <summary>
        /// Returns the changes recorded so far as SQL payloads.
        /// </summary>
        Changeset<CollaborationSqlPayload> ProduceChangeset();
        void RemoveChangeset(object operationContext);
        void ClearCommittedChangeset();
        /// <summary>
        /// Stores the latest sync state for the given scope.
        /// </summary>
        void SaveSyncState(string scope, string syncState);
        IChangesetRecorder ChangesetRecorder { get; }
    }
}
