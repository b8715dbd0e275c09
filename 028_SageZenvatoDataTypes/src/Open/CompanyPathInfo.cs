using System;
using System.IO;

using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataTypes.Open
{
    /// <summary>
    /// Information about a Zenvato Company
    /// </summary>
    public class CompanyPathInfo
    {

        /// <summary>
        /// An enumeration of all possible states for the Sage Drive status on a company
        /// </summary>
        public enum SAGE_DRIVE_STATUS { SHARED, PAUSED, NOT_SHARED };

        /// <summary>
        /// Constructor
        /// </summary>
        public CompanyPathInfo()
        {
            // A new company is not shared until the status is set; the other members keep their
            // defaults.
            SageDriveStatus = SAGE_DRIVE_STATUS.NOT_SHARED;
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="info">The copied object</param>
        public CompanyPathInfo( CompanyPathInfo info )
        {
            // A null info throws here; all members are strings, a DateTime, a Guid and an enum, so
            // this copy shares no mutable state.
            this.Name = info.Name;
            this.Path = info.Path;
            this.LastModified = info.LastModified;
            this.Guid = info.Guid;
            this.SageDriveStatus = info.SageDriveStatus;
            this.SageDriveDatasetId = info.SageDriveDatasetId;
        }

        /// <summary>
        /// The name of the company, as resolved from the data set name.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The path of the company, as resolved from the data set path.
        /// </summary>
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// The last modified time of the company file(*.ptb)
        /// </summary>
        public DateTime LastModified
        {
            get;
            set;
        }

        /// <summary>
        /// The company's database GUID
        /// </summary>
        public Guid Guid
        {
            get;
            set;
        }

        /// <summary>
        /// The Sage Drive status of the data set.
        /// </summary>
        public SAGE_DRIVE_STATUS SageDriveStatus
        {
            get;
            set;
        }

        /// <summary>
        /// The Sage Drive dataset id (versionId)
        /// </summary>
        /// <value>The sage drive dataset id.</value>
        public string SageDriveDatasetId 
        {
            get; set;
        }

    }
}
