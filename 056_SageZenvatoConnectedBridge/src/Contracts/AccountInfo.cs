/*
 * Reports the company's cloud account id as an account contract. It gives null when no account id
 * is recorded (Guid.Empty), and null for both external fields.
 */
using System;

using Sage.ConnectedBridge.API.Interfaces;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    class AccountInfo : IAccountInfo
    {
        public string ExternalId { get { return null; } }

        public string ExternalSource { get { return null; } }

        public Guid? Id
        {
            get
            {
                if (Company.Instance.CloudAccountId != Guid.Empty)
                    return Company.Instance.CloudAccountId;
                else
                    return null;
            }
        }
    }
}
