/*
 * Central paths and property names for collaboration payloads. Each path property joins
 * CompanyContext's data folder to a fixed file or folder name and returns an empty string when no
 * company is open, so its value follows the currently open company. The Property_ strings are keys
 * in payload property dictionaries, and the upload worker also writes them as XML element names
 * when it saves its queue.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using System;
using System.IO;

namespace Sage.Zenvato.Collaboration
{
    public class CollaborationConstants
    {
        #region Collaboration Initialize Constants

        /// <summary>
        /// Computed on each read; the background worker loads, writes and deletes the saved payload
        /// queue through this path.
        /// </summary>
        public static string PayloadQueueFilePath
        {
            get
            {
                return CompanyContext.Instance.CompanyIsOpen ? Path.Combine(CompanyContext.Instance.CompanyDataPath, "PayloadQueue.xml") : string.Empty;
            }
        }

        public static string DummyFilePath
        {
            get
            {
              return CompanyContext.Instance.CompanyIsOpen ? Path.Combine(CompanyContext.Instance.CompanyDataPath, "Dummy.txt") : string.Empty;
            }
        }

        public static string SageDrivePayloadFolderPath
        {
            get
            {
                return CompanyContext.Instance.CompanyIsOpen ? Path.Combine(CompanyContext.Instance.CompanyDataPath, "Remote Data Access Payloads") : string.Empty;
            }
        }

        public static string SageDrivePayloadBundlingFlagPath
        {
            get
            {
                // Built on SageDrivePayloadFolderPath, so the flag file sits inside the payload
                // folder.
                return CompanyContext.Instance.CompanyIsOpen ? Path.Combine(CollaborationConstants.SageDrivePayloadFolderPath, "Bundling.txt") : string.Empty;
            }
        }

        #endregion
        #region Payload Constants

        /// <summary>
        /// Checksum and PayloadType must be present on every payload given to AddPayloadToQueue;
        /// these two plus PBytes and Compress are the only properties restored from a saved queue.
        /// </summary>
        public const string Property_Checksum = "Checksum";
        public const string Property_PBytes = "PBytes";
        public const string Property_Compressed = "Compress";
        public const string Property_Database_SKU = "DbSku";
        public const string Property_Database_Version = "DbVersion";
        public const string Property_MachineKey = "MachineKey";
        public const string Property_DotNet_Versoin = "DotNetVersion";
        public const string Property_OS_Version = "OSVersion";
        public const string Property_PayloadType = "PayloadType";
        public const string Property_BtrieveTable = "BtrieveTable";
        public const string Property_RecordPosition = "RecordPosition";
        public const string Property_Key = "Key";
        public const string Property_AttachmentFileName = "AttachmentFileName";
        public const string Property_Version = "Version";
        public const string Property_Product_Name = "ProductName";
        public const string Property_Flavor = "Flavor";

        public const string SyncState_FileName = "SyncState.txt";

        // rebaseThreshold constants
        public const string Property_DynamoConfig = "dynamoConfig";
        public const string Property_PushRebaseThreshold = "rebaseAfterNPayloads";
        public const string Property_PullRebaseThreshold = "pullRebaseAfterNPayloadsBehind";
        public const string Property_SageDriveStatus = "SageDriveStatus";
        public const string Property_PausedIndicator = "PausedIndicator";
        public const string Property_PausedByCloudId = "PausedByCloudId";

        public const Int32 PushPullRebaseAfterNPayloads = 600;

        public const string EmptyRebase_FileName = "EmptyRebase.txt";
        #endregion

        #region Payload Processing
        public const int ResultLimit = 50;
        public const int SAGE_DRIVE_LOGOUT_DEFAULT_MINUTES_RESTRICTED = 2;
        /// <summary>
        /// Values are set explicitly and are not consecutive: the Btrieve kinds start at 10.
        /// </summary>
        public enum PayloadType
        {
            PayloadType_SQL = 1,
            PayloadType_AttachmentBundle = 2,
            PayloadType_DeleteAttachmentBundle = 3,
            PayloadType_Dummy = 4,
            PayloadType_Btrieve = 10,
            PayloadType_SQL_Btrieve_Bundle = 11
        }
        #endregion
    }
}
