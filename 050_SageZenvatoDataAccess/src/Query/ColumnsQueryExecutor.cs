/*
 * Runs a column-lookup query for one table and returns its rows as a DataSet. Execute accepts only
 * ColumnsQuerySettings with a non-empty TableName. It binds that name as the command's only
 * parameter and fills a new DataSet through the operation context's adapter. The connection is
 * closed on every way out.
 */
using System;
using System.Data;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
   public class ColumnsQueryExecutor : QueryExecutor
   {
      #region Public Methods
      public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
      {
         ColumnsQuerySettings colSettings = settings as ColumnsQuerySettings;
         if (colSettings == null)
         {
            throw new ArgumentException(
               "ColumnsQueryExecutor Execute method must receive a ColumnsQuerySettings type parameter.");
         }
         // This check comes before Open, so a missing table name fails without touching the
         // connection.
         if (string.IsNullOrEmpty(colSettings.TableName))
         {
            throw new ArgumentException("ColumnsQueryExecutor requires ColumsQuerySettings.TableName to be non-empty");
         }
         try
         {
            dbOperation.Open();
            using (IDbCommand cmd = dbOperation.CreateCommand())
            {
               cmd.CommandText = colSettings.Query;
               IDbDataParameter param = cmd.CreateParameter();
               param.DbType = DbType.String;
               // This is the only parameter added, so Query should hold exactly one positional
               // placeholder, for the table name.
               param.ParameterName = "?";
               param.Value = colSettings.TableName;
               cmd.Parameters.Add(param);
               IDbDataAdapter adapter = dbOperation.CreateDataAdapter(cmd);
               DataSet dataSet = new DataSet();
               dbOperation.FillDataAdapter(adapter, dataSet);
               return dataSet;
            }
         }
         finally
         {
            // This runs after the return value is taken, and also when Open, the fill or the
            // command throws; the using block disposes the command first.
            dbOperation.Close();
         }
      }
      #endregion
   } //end of class ColumnsQueryExecutor
} //end of namespace Sage.Zenvato.DataAccess.Query
