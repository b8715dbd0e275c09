/*
 * Implements the collaboration domain by handing changeset work to one recorder and reading the
 * shared company singletons. InitializeChangesetRecorder must run before ProduceChangeset,
 * RemoveChangeset or ClearCommittedChangeset, because the recorder property stays null until then.
 * The same recorder is also stored in DbInstances, so the data access code records into the object
 * this class reads. Failures while marking collaboration are logged with a timestamp and returned
 * as false.
 */
using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using System;

namespace Sage.Zenvato.Collaboration
{
    /// <summary>
    /// Collaboration Domain is the heart of collaboration feature.
    /// </summary>
    public class CollaborationDomain : ICollaborationDomain
    {
        public CollaborationDomain()
        {
        }

        public IChangesetRecorder ChangesetRecorder { get; private set; }

        public static void WriteToLogFile(string text)
        {
            // Time of day only, for example "14:05:09.1234".
            var timeStamp = DateTime.Now.ToString("HH:mm:ss.ffff");
            ZenvatoLogFile.Instance.Debug(LogFile.LogCategory.Collaboration, timeStamp + " - " + text);
        }

        public void InitializeChangesetRecorder()
        {
            ChangesetRecorder = new ChangesetRecorder();
            DbInstances.ChangesetRecorder = ChangesetRecorder;
        }

        public bool IsCompanyInCollaboration()
        {
            // All three must hold, and the later company reads happen only when a company is open.
            return Sage.Zenvato.BusinessLogic.CompanyContext.Instance.CompanyIsOpen
                && !string.IsNullOrEmpty(Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveDataSetID)
                && Sage.Zenvato.BusinessLogic.Company.Instance.LiveSageDriveActive;
        }

        public Changeset<CollaborationSqlPayload> ProduceChangeset()
        {
            // The interface property is cast back to the concrete recorder to reach its
            // SqlChangeset.
            return (ChangesetRecorder as ChangesetRecorder).SqlChangeset;
        }

        public void RemoveChangeset(object operationContext)
        {
            this.ChangesetRecorder.RemoveChangeset(operationContext);
        }

        public void ClearCommittedChangeset()
        {
            this.ChangesetRecorder.ClearCommittedChangeset();
        }

        public void SaveSyncState(string scope, string syncState)
        {
            // Only one sync state is kept, and each call overwrites it.
            SyncStateModel.Instance.SyncState = syncState;
        }

        public bool MarkDataAsCollaboration(bool isCollaborated)
        {
            try
            {
                // If the back-office call below throws, this local status stays changed while
                // false is returned.
                Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveStatus = (isCollaborated ? (uint)1 : (uint)0);
                Sage.Zenvato.Collaboration.CollaborationBackOffice.ChangeCompanyStatusToSageDrive(Sage.Zenvato.BusinessLogic.Company.Instance.SageDriveStatus);
            }
            catch (Exception exception)
            {
                WriteToLogFile(exception.Message);
                return false;
            }

            return true;
        }
    }
}
