using System;
using System.Collections.Generic;

using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Collaboration;
using Sage.Zenvato.Common;
using Sage.Zenvato.BusinessLogic.CreditCard;
using Sage.Zenvato.Banking.BusinessLogic;
using Sage.ConnectedBridge.API.Interfaces;

namespace Sage.Zenvato.ConnectedBridge.Contracts
{
    /// <summary>
    /// Reference implementation of the SageDriveInfo interface 
    /// as defined in the Sage Common Model (SCM)
    /// </summary>
    internal class SageDriveInfo : ISageDriveInfo
    {
        /// <summary>
        /// Null when the company does not use the drive; when in use, the stored data set id must
        /// parse as a GUID or the constructor throws.
        /// </summary>
        public Guid? DatasetIdentifier
        {
            get { return Company.Instance.IsSageDriveInUse ? new Guid(Company.Instance.SageDriveDataSetID) : (Guid?)null; }
        }

        /// <summary>
        /// For now we returning a single level scope, and expecting the server to do rights checking at its end.
        /// Later we can either do a hierarchical scope (retutn an scope tree present user rights.)
        /// or load the rights for SB here too.
        /// </summary>
        public List<string> Scopes
        {
            // A single root scope is sent; rights checks are left to the server, as the summary
            // says.
            get { return new List<string> { "/" }; }
        }

        public Dictionary<string, object> Properties
        {
            get
            {
                // A new dictionary on each read; the values are read from the current company and
                // product state.
                return new Dictionary<string, object>
                {
                    { "DbVersion", "Actian Zen v15 Workgroup" },
                    { "Version", FlavorManager.GetMarketingFullVersion() },
                    { "Flavor", FlavorManager.GetFlavorShortName() },
                    { "ProductName", FlavorManager.GetProductName() },
                    { "SageDriveStatus", Company.Instance.LiveSageDriveStatus.ToString()},
                    { "dynamoConfig", Sage.Zenvato.Collaboration.CollaborationBackOffice.GetDynamoConfig() }
                };
            }
        }

        /// <summary>
        /// Children, Region and AuthorizationToken are always null here.
        /// </summary>
        public IList<IDriveChildScope> Children
        {
            get { return null; }
        }

        public string Region
        {
            get { return null; }
        }

        public string AuthorizationToken
        {
            get { return null; }
        }
    }
}
