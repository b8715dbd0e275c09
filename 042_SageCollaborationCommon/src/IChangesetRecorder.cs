/*
 * Declares a recorder that captures IDbCommand calls into changesets. StartCapture,
 * CaptureChangeset, FinishCapture and RemoveChangeset all take the same opaque operationContext
 * object, and callers can suspend the recorder or ask whether a table is included.
 */
using System.Data;

namespace Sage.Collaboration.Common
{
    public interface IChangesetRecorder
    {
        void StartupChangesetRecorder();
        void StartCapture(object operationContext);
        bool CaptureChangeset(IDbCommand command, string tableName, object operationContext);
        void FinishCapture(object operationContext);
        void RemoveChangeset(object operationContext);
        void ClearCommittedChangeset();
        bool IsTableIncluded(string tableName);
        bool Suspended { get; set; }
        bool IsChangeSetRecorderStarted();
    }
}
