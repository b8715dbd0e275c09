namespace Sage.Zenvato.DataAccess
{
    using System;
    using System.Data;
    using System.Text;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    
    /// <summary>
    /// Exposes operations specific to Zenvato for Windows
    /// </summary>
    public class PAWInfoData
    {
        /// <summary>
        /// Private constructor to prevent instantiation
        /// </summary>
        private PAWInfoData()
        {
        }

        /// <summary>
        /// Gets the counts of each valid costing method
        /// </summary>
        /// <returns>    
        /// Returns the counts formatted into a single string.
        /// Each costing method and its count are separated by "="
        /// Methods and counts are separated by "|"
        /// </returns>
        public static string GetCostingMethodCounts()
        {
            // Result format example: methods 0 and 2 with counts 5 and 3 give "0=5|2=3|" with a
            // trailing "|"; no rows gives an empty string.
            StringBuilder emailBuilder = new StringBuilder();
            DbOperationContext operationContext = null;

            try
            {
                // The context is closed in the finally block whether the read succeeds or throws.
                operationContext = DbManager.Instance.GetOperationContext(true);

                // Create Command object
                using (IDbCommand dbCommand = operationContext.CreateCommand())
                {
                    // Describe command's parameters
                    dbCommand.CommandText = string.Format("SELECT CostMethod, count(*) FROM LineItem group by CostMethod");
                    dbCommand.CommandType = CommandType.Text;

                    // Read values from database
                    using (IDataReader sqlReader = dbCommand.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            // 0 = CostMethod, 1 = Count
                            int costMethod = sqlReader.GetInt32(0);
                            // Assumes the provider returns count(*) as a type GetInt32 can read.
                            int count = sqlReader.GetInt32(1);

                            emailBuilder.Append(string.Format("{0}={1}|", costMethod, count));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                if (ZenvatoLogFile.Instance.WillLogDebug(LogFile.LogCategory.User))
                {
                    ZenvatoLogFile.Instance.DebugFormat(LogFile.LogCategory.User, "Exception caught while retrieving costing method counts: {0}", exception);
                }

                // Some exceptions are rethrown without context in the inner exception. If there is an underlying
                // database exception we should pass that along to the caller so we get a better idea of what's going on
                Exception wrappedException = DbManager.Instance.TranslateDatabaseException(exception);
                // throw; keeps the original stack trace when translation returned the same
                // exception; otherwise the translated one is thrown.
                if (Object.ReferenceEquals(exception, wrappedException))
                {
                    throw;
                }
                else
                {
                    throw wrappedException;
                }
            }
            finally
            {
                if (operationContext != null)
                {
                    operationContext.Close();
                }
            }

            return emailBuilder.ToString();
        }
    }
}
