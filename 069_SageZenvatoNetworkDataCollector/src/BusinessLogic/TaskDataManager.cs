/*
 * Provides static helpers over SageNetworkStatus records. They delete one sync and everything
 * stored under its LocalKey, remove temp files for every status, and load status lists filtered by
 * local or server state and sorted by ID. WasLastDataSyncCompleted reads only the newest DATA-mode
 * status.
 */
using System.Linq;
using System.IO;

using Sage.Zenvato.DataTypes;
using SBDCommonCollections = Sage.DALRONO.RALNONO.Framework.Common.Collections;
using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.BusinessLogic.Collections;
using SageNetworkStatusListCollection = Sage.Zenvato.BusinessLogic.Collections.SageNetworkStatusList;
using Sage.Zenvato.Network.DataCollector.DataAccess;
using Sage.Zenvato.Network.DataCollector.Extensions;
using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    internal static class TaskDataManager
    {
        /// <summary>
        /// Deletes in this order: hash records keyed by LocalKey, temp files, the
        /// "&lt;LocalKey&gt;.dat" package written by ConnectorFileAdapter, and last the status
        /// record itself, so if an earlier step throws, the record is still there to find.
        /// </summary>
        public static void DeleteSync(SageNetworkStatus stat)
        {
            SageNetworkLogFile.Instance.Debug($"Deleting Hash Records for Sync {stat.LocalKey} from {CompanyContext.Instance.CompanyDataPath}");
            HashFileHelper.DeleteAll(stat.LocalKey);
            SageNetworkLogFile.Instance.Debug($"Deleting Sync {stat.LocalKey} from {CompanyContext.Instance.CompanyDataPath}");

            stat.DeleteTempFiles();

            FileHelper.SafeDelete(Path.Combine(Paths.DatFileFolder, $"{stat.LocalKey}.dat"));
            SageNetworkStatus.DeleteSageNetworkStatus(stat.LocalKey);
        }

        public static void DeleteAllTempFiles()
        {
            var sageNetworkStatusList = new SageNetworkStatusListCollection { ReloadKeysOnSavedAndDeletedEvent = false };
            // Loads every status with no filter, so temp files are removed for syncs in all
            // states.
            sageNetworkStatusList.LoadAll();
            for (int i = 0; i < sageNetworkStatusList.Count; i++)
            {
                sageNetworkStatusList[i].DeleteTempFiles();
            }
        }

        public static SageNetworkStatusListCollection GetReadyToUploadStatuses()
        {
            var filter = new PropertyFilterGroup();
            filter.Combination = PropertyFilterGroup.CombinationOperator.And;
            // The state is cast to ushort because LocalStates is ushort-backed and the filter
            // compares stored numeric values.
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkStatusProperty.LocalState, PropertyFilter.ComparisonOperator.EqualTo, (ushort)LocalStates.WaitingForUpload));
            // Ascending ID returns the oldest waiting packages first.
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.SageNetworkStatusProperty.ID, PropertySortDirection.Ascending));
            var list = new SageNetworkStatusListCollection
            {
                ReloadKeysOnSavedAndDeletedEvent = false
            };
            list.LoadAll(filter);
            return list;
        }

        public static SageNetworkStatusListCollection GetActiveSyncStatuses()
        {
            var filter = new PropertyFilterGroup();
            // Or combination: a record matches if it is Uploaded, or if its server state is
            // outside CompletedServerStatuses, whatever its local state.
            filter.Combination = PropertyFilterGroup.CombinationOperator.Or;
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkStatusProperty.LocalState, PropertyFilter.ComparisonOperator.EqualTo, (ushort)LocalStates.Uploaded));
            // Not = true inverts the In test, so this operand matches server states absent from
            // the completed set.
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkStatusProperty.ServerState, PropertyFilter.ComparisonOperator.In, SageNetworkHelper.CompletedServerStatuses) { Not = true });

            // Descending ID puts the newest sync first.
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.SageNetworkStatusProperty.ID, PropertySortDirection.Descending));
            var list = new SageNetworkStatusListCollection
            {
                ReloadKeysOnSavedAndDeletedEvent = false
            };
            list.LoadAll(filter);
            return list;
        }

        public static SageNetworkStatusListCollection GetIncompleteSyncStatuses()
        {
            var filter = new PropertyFilterGroup();
            filter.Combination = PropertyFilterGroup.CombinationOperator.And;
            // A single In operand over IncompleteLocalStatuses, sorted newest first.
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkStatusProperty.LocalState, PropertyFilter.ComparisonOperator.In, SageNetworkHelper.IncompleteLocalStatuses));

            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.SageNetworkStatusProperty.ID, PropertySortDirection.Descending));
            var list = new SageNetworkStatusListCollection
            {
                ReloadKeysOnSavedAndDeletedEvent = false
            };
            list.LoadAll(filter);
            return list;
        }

        /// <summary>
        /// Finds DATA-mode statuses sorted by ID descending, so list[0] is the most recent. It
        /// returns true only if that status's server state is PROCESSING_COMPLETE, and false when
        /// no DATA status exists.
        /// </summary>
        public static bool WasLastDataSyncCompleted()
        {
            var list = new SageNetworkStatusListCollection { ReloadKeysOnSavedAndDeletedEvent = false };

            PropertyFilterGroup filter = new PropertyFilterGroup();
            filter.Operands.Add(new PropertyFilter(PropertyEnums.SageNetworkStatusProperty.SyncMode, PropertyFilter.ComparisonOperator.EqualTo, (ushort)SageConnectorSDK.NetStandard20.Enums.SyncMode.DATA));
            filter.SortOrders.Add(new PropertySortOrder(PropertyEnums.SageNetworkStatusProperty.ID, PropertySortDirection.Descending));
            list.Load(filter);

            if (list.Count > 0)
                return list[0].GetServerState() == SageConnectorSDK.NetStandard20.Enums.SyncStatus.PROCESSING_COMPLETE;
            return false;
        }

        public static void DeleteOrphanedSyncStatusRecords()
        {
            var q = new SyncStatusQueryExecutor();
            // Runs the query executor with both arguments null.
            q.Execute(null, null);
        }
    }
}
