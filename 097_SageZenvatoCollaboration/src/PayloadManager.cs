/*
 * Keeps a collaboration service and a collaboration domain, each stored by its own initialize
 * method with no null check and replaced on any later call, plus a public payload pull limit.
 */
using Sage.Collaboration.Common;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Collaboration
{
    public enum ReleaseLockReturn
    {
        /// <summary>
        /// Being zero, this is also the default value of the enum.
        /// </summary>
        NoRelease = 0,
    }

    public class CollaborationPayloadManager
    {
        public const int MAX_NUMBER_PAYLOADS_PULL = 50;

        protected Sage.Collaboration.Common.ICollaborationService CloudService { get; set; }

        protected ICollaborationDomain DomainInstance { get; set; }

        public void InitializeCloudService(Sage.Collaboration.Common.ICollaborationService cloudService)
        {
            this.CloudService = cloudService;
        }

        public void InitializeDomain(ICollaborationDomain domain)
        {
            this.DomainInstance = domain;
        }
    }
}
