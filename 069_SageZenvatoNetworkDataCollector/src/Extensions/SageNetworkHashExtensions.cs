/*
 * Builds a CSV record that tells the network to delete an entity it received earlier, from its
 * stored hash entry. The stored DataType number is cast to NetworkDataTypes. The line has one
 * field per header column: the erpKey column gets the key, onMatchAction gets "Delete", and all
 * other columns are empty. Types whose columns lack either name throw UnsupportedActionException.
 * Revision and Key are left at their defaults.
 */
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.DataTypes;
using System;

using BLL = Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.Network.DataCollector.Extensions
{
    static class SageNetworkHashExtensions
    {
        public static ExtractedRecord CreateDeletionRecord(this BLL.SageNetworkHash hashRecord)
        {
            NetworkDataTypes dataType = (DataTypes.NetworkDataTypes)hashRecord.DataType;
            if (dataType.SupportsOnMatchAction())
            {
                var record = new ExtractedRecord();
                record.ErpKey = hashRecord.ErpKey;

                var builder = new Helpers.CsvLineBuilder(dataType.GetHeaderColumns().Length);
                foreach (var column in dataType.GetHeaderColumns())
                {
                    // Column names are compared ignoring case here, while SupportsOnMatchAction
                    // matches them exactly.
                    if (string.Equals(column, "erpKey", StringComparison.InvariantCultureIgnoreCase))
                    {
                        builder.AppendField(record.ErpKey, 100);
                    }
                    else if (string.Equals(column, "onMatchAction", StringComparison.InvariantCultureIgnoreCase))
                    {
                        builder.AppendField("Delete");
                    }
                    else
                    {
                        builder.AppendField(string.Empty, 0);
                    }
                }

                record.CsvLine = builder.ToString();
                return record;
            }
            else
            {
                throw new UnsupportedActionException(dataType, "Delete");
            }
        }
    }
}
