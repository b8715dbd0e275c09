/*
 * Converts the numeric state fields of a SageNetworkStatus row to and from the connector SDK
 * enums, and removes the row's working files. Each setter casts the enum to ushort, and each
 * getter casts the stored number back. Values stored outside an enum's defined members still
 * convert; they come back as unnamed enum values.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.Helpers;
using SageConnectorSDK.NetStandard20.Enums;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class SageNetworkStatusExtensions
    {
        public static LocalStates GetLocalState(this SageNetworkStatus stat)
        {
            return (LocalStates)stat.LocalState;
        }

        public static void SetLocalState(this SageNetworkStatus stat, LocalStates value)
        {
            stat.LocalState = (ushort)value;
        }

        public static SyncStatus GetServerState(this SageNetworkStatus stat)
        {
            // The stored value is narrowed to a byte before the conversion, so only its low eight
            // bits reach SyncStatus. For example, a stored 258 reads back as 2.
            return (SyncStatus)(byte)stat.ServerState;
        }

        public static void SetServerState(this SageNetworkStatus stat, SyncStatus value)
        {
            stat.ServerState = (ushort)value;
        }

        public static SyncType GetSyncType(this SageNetworkStatus stat)
        {
            return (SyncType)stat.SyncType;
        }

        public static void SetSyncType(this SageNetworkStatus stat, SyncType value)
        {
            stat.SyncType = (ushort)value;
        }

        public static PackageType GetPackageType(this SageNetworkStatus stat)
        {
            return (PackageType)stat.PackageType;
        }

        public static void SetPackageType(this SageNetworkStatus stat, PackageType value)
        {
            stat.PackageType = (ushort)value;
        }

        public static void DeleteTempFiles(this SageNetworkStatus stat)
        {
            // Deletes the directory at BaseWorkingPath, passing true to
            // FileHelper.DeleteDirectory.
            FileHelper.DeleteDirectory(stat.BaseWorkingPath, true);

        }
    }
}
