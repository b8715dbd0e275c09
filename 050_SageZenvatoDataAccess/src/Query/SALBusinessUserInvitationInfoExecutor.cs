using PropertyEnums = Sage.Zenvato.DataTypes.PropertyEnums;
using System.Data;

namespace Sage.Zenvato.DataAccess.Query
{
    using System.Text;
    using Sage.Zenvato.DataTypes;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    using Sage.Zenvato.Common.Filter;

    /// <summary>
    /// Retrieves business invitation user preference values that have no matching user.
    /// </summary>
    public class SALBusinessUserInvitationInfoExecutor : QueryExecutor
    {
        /// <summary>
        /// To get the query string 
        /// </summary>
        /// <param name="dbCommand">IDbCommand instance</param>
        private void GetQueryString(IDbCommand dbCommand)
        {
            // The table and column names come from the DLO mappings, and the only literal is the
            // fixed identifier, so no parameters are needed.
            dbCommand.CommandType = CommandType.Text;
            StringBuilder sqlQueryStatement = new StringBuilder();

            //1. Select distinct UserPreference value FROM [UserPreference] 
            sqlQueryStatement.Append("SELECT DISTINCT " + UserPreferenceDLO.Instance.TableName + "." + UserPreferenceDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserPreferenceProperty.Value) + " FROM " + UserPreferenceDLO.Instance.TableName);

            //2.Left Join [User] on User login = UserPreference value
            sqlQueryStatement.Append(" LEFT OUTER JOIN " + UserDLO.Instance.TableName + " On " + UserDLO.Instance.TableName + "." + UserDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserProperty.Login) + " = " + UserPreferenceDLO.Instance.TableName + "." + UserPreferenceDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserPreferenceProperty.Value));

            //3.Where UserPreference identifier = BusInvStatus and User login is NULL
            sqlQueryStatement.Append(" WHERE " + UserPreferenceDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserPreferenceProperty.Identifier) + " = 'BusInvStatus'");          
            // The LEFT OUTER JOIN plus IS NULL on login keeps only preference values with no user
            // whose login equals them.
            sqlQueryStatement.Append(" AND " + UserDLO.Instance.TableName + "." + UserDLO.Instance.ColumnNameFromEnum(PropertyEnums.UserProperty.Login) + " is NULL");

            dbCommand.CommandText = sqlQueryStatement.ToString();
        }

        /// <summary>
        /// This returns the data in form of data set 
        /// </summary>
        /// <param name="settings">Query settings</param>
        /// <param name="dbOperation">context</param>
        /// <returns>The result dataset</returns>
        public override DataSet Execute(QuerySettings settings, DbOperationContext dbOperation)
        {
            if (dbOperation == null)
            {
                // A context is created only when none is passed, yet the finally block closes the
                // context either way.
                dbOperation = DbManager.Instance.GetOperationContext(false);
            }

            try
            {
                dbOperation.Open();

                // Create the command.
                using (IDbCommand command = dbOperation.CreateCommand())
                {
                    // Fills in both CommandType and CommandText on the command.
                    GetQueryString(command);

                    IDbDataAdapter adapter = dbOperation.CreateDataAdapter(command);
                    DataSet dataSet = new DataSet();
                    dbOperation.FillDataAdapter(adapter, dataSet);

                    return dataSet;
                }
            }
            finally
            {
                dbOperation.Close();
            }
        }
    }
}
