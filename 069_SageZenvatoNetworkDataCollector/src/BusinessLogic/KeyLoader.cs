/*
 * Runs changed-key queries for a network data type and turns the rows of the first result table
 * into key values. Each public method follows the same steps: build settings from the data type
 * and optional filter, set the query type (and the attachment type for attachment queries),
 * execute it on a new ChangedKeyQueryExecutor, then read the result columns by position. Nothing
 * is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Sage.Zenvato.Common.Filter;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using Sage.Zenvato.Network.DataCollector.DataAccess;
using Sage.Zenvato.Network.DataCollector.Helpers;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Network.DataCollector.BusinessLogic
{
    public static class KeyLoader
    {
        public static Guid[] LoadChangedKeys(NetworkDataTypes dataType, PropertyFilterGroup filter = null)
        {
            ChangedKeyQuerySettings settings = ChangedKeyQueryExecutor.CreateSettingsForDataType(dataType, filter);
            settings.QueryType = ChangedKeyQuerySettings.QueryTypes.ChangedAndNew;

            // Indexing Tables[0] throws if the query returns no table at all.
            var task = new ChangedKeyQueryExecutor().Execute(settings);

            // Column 0 must be a boxed byte array of exactly 16 bytes. Any other type throws
            // InvalidCastException, and another length throws ArgumentException from the Guid
            // constructor. The index argument of Select is unused.
            return task.Tables[0].AsEnumerable().Select((row, s) => new Guid((Byte[])row[0])).ToArray();
        }

        public static List<KeyInfo<Guid, uint>> LoadMissingAttachmentKeys(NetworkDataTypes dataType, NetworkDataTypes attachmentDataType, PropertyFilterGroup filter = null)
        {
            ChangedKeyQuerySettings settings = ChangedKeyQueryExecutor.CreateSettingsForDataType(dataType, filter);
            settings.QueryType = ChangedKeyQuerySettings.QueryTypes.MissingAttachments;
            settings.AttachmentDataType = attachmentDataType;

            var task = new ChangedKeyQueryExecutor().Execute(settings);

            // Unboxing column 1 with (uint) only succeeds for a boxed UInt32. An Int32 or DBNull
            // value throws InvalidCastException.
            return task.Tables[0].AsEnumerable().Select((row, s) => new KeyInfo<Guid, uint>(new Guid((Byte[])row[0]), (uint)row[1])).ToList();
        }

        public static int GetMissingAttachmentsCount(NetworkDataTypes dataType, NetworkDataTypes attachmentDataType, PropertyFilterGroup filter = null)
        {
            ChangedKeyQuerySettings settings = ChangedKeyQueryExecutor.CreateSettingsForDataType(dataType, filter);
            settings.QueryType = ChangedKeyQuerySettings.QueryTypes.MissingAttachmentsCount;
            settings.AttachmentDataType = attachmentDataType;

            var task = new ChangedKeyQueryExecutor().Execute(settings);

            // Only a result of exactly one table, one row and one column counts. No table, no row
            // or extra columns all give 0 rather than an exception. For example, a single row
            // holding 5 returns 5.
            if (task.Tables.Count == 1 && task.Tables[0].Rows.Count == 1 &&
                task.Tables[0].Rows[0].ItemArray.Length == 1)
            {
                // The value must be a boxed Int32. A DBNull or Int64 value throws.
                return (int)task.Tables[0].Rows[0].ItemArray[0];
            }

            return 0;
        }

        public static KeyInfo<ushort, String>[] LoadDeletedKeys(NetworkDataTypes dataType, PropertyFilterGroup filter = null)
        {
            ChangedKeyQuerySettings settings = ChangedKeyQueryExecutor.CreateSettingsForDataType(dataType, filter);
            settings.QueryType = ChangedKeyQuerySettings.QueryTypes.Deleted;

            var task = new ChangedKeyQueryExecutor().Execute(settings);

            // Column 0 must be a boxed UInt16 and column 1 a string or null. DBNull in either
            // column throws InvalidCastException.
            return task.Tables[0].AsEnumerable().Select((row, s) => new KeyInfo<ushort, String>((ushort)row[0], (String)row[1])).ToArray();
        }
    }
}
