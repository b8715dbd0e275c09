using Sage.Collaboration;
using Sage.Collaboration.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic
{
    // Written for the callers that wrap a user's Save in BeginWriteOperation/EndWriteOperation
    // (056 ProvisionUser, 018 CloudConnect.SaveUser): for a shared company the user-action lock is
    // held over the save, as other user actions do (AttachmentList).
    public partial class User
    {
        private bool m_writeLockHeld;

        public void BeginWriteOperation()
        {
            if (CollaborationUtil.Instance.IsCompanyInCollaboration())
            {
                m_writeLockHeld = CollaborationUtil.Instance.RequestLock(1, CollaborationLockLayer.UserLock, false);
                if (!m_writeLockHeld)
                {
                    throw new ConcurrencyException("Unable to obtain Remote Data Access lock.", new TableLockedException("Unable to obtain Remote Data Access lock."));
                }
            }
        }

        public void EndWriteOperation()
        {
            if (m_writeLockHeld)
            {
                m_writeLockHeld = false;
                CollaborationUtil.Instance.ReleaseLock(1, CollaborationLockLayer.UserLock);
            }
        }
    }
}
