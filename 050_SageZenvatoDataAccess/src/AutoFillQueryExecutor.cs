/*
 * Builds a SELECT over one column of one table from an AutoFillQuerySettings, runs it through the
 * given DbOperationContext and returns the filled DataSet. The operation context creates the
 * command and adapter and fills the result. Settings of any other type yield null.
 */
using System;
using System.Data;

using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

using Sage.Zenvato.Common;

namespace Sage.Zenvato.DataAccess
{
    public class AutoFillQueryExecutor : QueryExecutor
    {
        public AutoFillQueryExecutor()
        {
        }

        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            AutoFillQuerySettings autoFillSettings = settings as AutoFillQuerySettings;
            // Null settings, or settings of another QuerySettings type, give null rather than an
            // exception, so callers must check the result.
            if (autoFillSettings == null)
            {
                return null;
            }

            // The where clause is inserted as given, so it must carry its own WHERE keyword, and
            // an empty one leaves the query unfiltered. With Distinct true this becomes SELECT
            // DISTINCT col FROM table clause ORDER BY col, with the same formatted column in both
            // places.
            string sqltxt = String.Format("SELECT {0} {1} FROM {2} {3} ORDER BY {1}", (autoFillSettings.Distinct ? "DISTINCT" : ""), DbManager.Instance.FormatIdentifier(autoFillSettings.ColumnName),
                                DbManager.Instance.FormatIdentifier(autoFillSettings.TableName), autoFillSettings.WhereClause);
            IDbCommand command = dbOperation.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = StripControlChars(sqltxt);
            IDbDataAdapter dataAdapter = dbOperation.CreateDataAdapter(command);
            DataSet ds = new DataSet();
            dbOperation.FillDataAdapter(dataAdapter, ds);
            return ds;
        }        
    }
}
