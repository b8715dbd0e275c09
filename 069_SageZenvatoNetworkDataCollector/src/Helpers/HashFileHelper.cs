/*
 * Issues purge requests for stored hash records tied to one sync-status key. Each method builds a
 * HashQuerySettings with the key and a purge operation, then runs it on a new HashQueryExecutor
 * with a null second argument.
 */
using System;
using System.Collections.Generic;
using Sage.Zenvato.Network.DataCollector.DataAccess;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    internal static class HashFileHelper
    {
        public static void DeleteAll(Guid syncStatusKey)
        {
            var qe = new HashQueryExecutor();

            var settings = new HashQuerySettings
            {
                Key = syncStatusKey,
                Operation = HashQuerySettings.OperationType.PurgeAll
            };

            qe.Execute(settings, null);
        }

        public static void DeleteReferenceDeleted(Guid syncStatusKey)
        {
            var qe = new HashQueryExecutor();

            var settings = new HashQuerySettings
            {
                Key = syncStatusKey,
                Operation = HashQuerySettings.OperationType.PurgeDeleted
            };

            qe.Execute(settings, null);
        }

        /// <summary>
        /// This is the only operation that carries a list: the ERP keys of errored records, which
        /// the PurgeNonErrored request receives alongside the sync-status key.
        /// </summary>
        public static void DeleteNonErrored(Guid syncStatusKey, List<string> erroredErpKeys)
        {
            var qe = new HashQueryExecutor();

            var settings = new HashQuerySettings
            {
                Key = syncStatusKey,
                Operation = HashQuerySettings.OperationType.PurgeNonErrored,
                ErroredErpKeys = erroredErpKeys
            };

            qe.Execute(settings, null);
        }
    }
}
