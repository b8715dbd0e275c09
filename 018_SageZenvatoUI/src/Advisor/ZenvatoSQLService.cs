using MelmeNex.Old.Interfaces;
using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Sage.Zenvato.BusinessLogic;

namespace Sage.Zenvato.UI.Advisor
{
    public delegate void ConnectionEnabledHandler(object sender, EventArgs e);
    public delegate void ConnectionDisabledHandler(object sender, EventArgs e);

    /// <summary>
    /// This QueryService provides the basic actions of an IQueryService including:
    /// 1. Descrializing the input action data into an instance of ZenvatoSQLData (from the Descriptor file)
    /// 2. Validating the object state
    /// 3. Registering itself with CompanyContext to listen for company opened and closed events.
    /// </summary>
    public class ZenvatoSQLService : ServiceBase, IQueryService
    {
        
        public event ConnectionEnabledHandler ConnectionEnabled;
        public event ConnectionDisabledHandler ConnectionDisabled;
        /// <summary>
        /// Starts true, so queries run before any company open or close event has been seen.
        /// </summary>
        private bool m_ptDbConnectionAvailable = true;

        private static readonly ZenvatoSQLService s_instance = new ZenvatoSQLService();
        private ZenvatoSQLService()
            : base()
        {
            Classification = "ZenvatoSQLAction";

            // Subscribing in the private constructor ties these handlers to the singleton for the
            // life of the process.
            CompanyContext.Instance.CompanyClosed +=
                new CompanyClosedEventHandler(Company_Closed);
            CompanyContext.Instance.CompanyOpened +=
                new CompanyOpenedEventHandler(Company_Opened);

        }
        public static ZenvatoSQLService Instance
        {
            get
            {
                return s_instance;
            }
        }

        /// <summary>
        /// Basic command Text building done in this method. Each subclass can provide additional logic if necessary
        /// Assumes the sql string will built around parameter that identifies a variable to be passed as a runtime parameter
        /// Parameter tokens are used by default, if parameter tokens were indicated, to created the list of parameters otherwise
        /// parameter is passed by individual data elements
        /// </summary>
        /// <param name="cmd">The Db Command to append parameter to</param>
        /// <param name="ptSqlData">The input action data</param>
        /// <param name="parameters">Runtime parameters for the command</param>
        /// <returns></returns>
        private string BuildQuery(IDbCommand cmd, ZenvatoSQLData ptSqlData, IList<MelmeNex.Old.Interfaces.Parameter> parameters)
        {                   
            // The SQL text is returned unchanged; values travel only as bound parameters, never
            // spliced into the string.
            string sql = ptSqlData.SQL;
            // will throw ArgumentOutOfRange if there is a mismatch between num params and tokens
            Validate(ptSqlData, parameters);
            //execute token only parameters first
            if (ptSqlData.ParameterTokens != null
                && ptSqlData.ParameterTokens.Count > 0)
            {
                ApplicationData action = new ApplicationData();
                // Each token is resolved through the service registered for ApplicationData's
                // classification. Its result is bound in token order, so the order in
                // ParameterTokens must match the '?' order in the SQL.
                foreach (string query in ptSqlData.ParameterTokens)
                {                    
                   
                    action.Token = query;
                    IQueryService service = MelmeNex.Old.QueryServiceMetaFactory.Instance.RequestService(action.Classification);
                    object result = service.Evaluate(action, null);
                    AddQueryParameter(cmd, null, result);                                     
                }
            }
            else if (parameters != null)
            {
                for(int i = 0; i < parameters.Count; i++)
                {
                    Parameter Parameter = parameters[i];
                    // Parameter names are ignored; binding is purely positional.
                    AddQueryParameter(cmd, null, Parameter.Value);                    
                }
            }
            return sql;
        }

        private void AddQueryParameter(IDbCommand cmd, string paramName, object paramValue)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                // A missing name falls back to ":" so every parameter is added as a positional
                // marker.
                paramName = ":";
            }
            DbType type = GetDbType(paramValue); 
            // Guids go through a dedicated helper, and the cast is valid because GetDbType
            // returned Guid only for a Guid value.
            if(type == DbType.Guid)
            {
                EntityDLO.AddGuidParameter(cmd, paramName, (Guid)paramValue);
            }
            else
            {
                EntityDLO.AddParameter(cmd, paramName, type, paramValue);
            }

        }

        /// <summary>
        /// Null and any type not listed, such as float or short, throw, so a token that resolves to
        /// null fails the whole query.
        /// </summary>
        private DbType GetDbType(object tokenValue)
        {
            if (tokenValue is string)
                return DbType.String;
            else if (tokenValue is int)
                return DbType.Int32;
            else if (tokenValue is Guid)
                return DbType.Guid;
            else if (tokenValue is long)
                return DbType.Int64;
            else if (tokenValue is DateTime)
                return DbType.DateTime;
            else if (tokenValue is bool)
                return DbType.Boolean;
            else if (tokenValue is byte[])
                return DbType.Binary;
            else if (tokenValue is decimal)
                return DbType.Decimal;
            else if (tokenValue is double)
                return DbType.Double;
            else
                throw new ArgumentException("Token type is not supported");

        }
        private bool Validate(ZenvatoSQLData ptSqlData, IList<MelmeNex.Old.Interfaces.Parameter> parameters)
        {
            bool valid = true;
            // Counts every '?' in the text, including any inside string literals, so a literal
            // question mark raises the expected count.
            int nParamsInSql = ptSqlData.SQL.ToCharArray().Count(c => c == '?');
            int nParamsSupplied = 0;

            if(ptSqlData.ParameterTokens != null
                && ptSqlData.ParameterTokens.Count > 0)
            {
                nParamsSupplied += ptSqlData.ParameterTokens.Count;
            }
            if (parameters != null)
            {
                nParamsSupplied += parameters.Count;
            }
            // Stored procedures are exempt because their text is a procedure name with no
            // placeholders. Example: two tokens plus one runtime parameter against SQL with two
            // '?' gives 3 != 2 and throws.
            if (nParamsSupplied != nParamsInSql && ptSqlData.SqlType != ZenvatoSQLData.SqlExecutionType.StoredProcedure
                && ptSqlData.SqlType != ZenvatoSQLData.SqlExecutionType.ScalarStoredProcedure)
            {
                valid = false;
                throw new ArgumentOutOfRangeException(string.Format("Number of supplied parameter data, {0}, do not match the number of parameters, {1}, in the sql statement",nParamsSupplied,nParamsInSql));
            }
            return valid;
        }

      
        /// <summary>
        /// Deserializes the xml data into an instance of ZenvatoSQLData
        /// </summary>
        /// <param name="xmlObject">The input data</param>
        /// <param name="targetType">Derived from the declared type of the queryData argument to IQueryService::Evaluate
        ///  but me be null explicitly when Evaluate is called</param>
        /// <returns>An instance of ZenvatoSQLData if targetType is null</returns>
        public override object DeserializeActionData(string xmlObject, Type targetType)
        {
            // A null target type defaults to ZenvatoSQLData so callers of Evaluate can omit it.
            if (targetType == null)
            {
                targetType = typeof(ZenvatoSQLData);
            }

            
            return base.DeserializeActionData(xmlObject,targetType);
        }

        /// <summary>
        /// This is only to override the <see cref="ServiceBase"/> actionData serialization.
        ///
        /// This serialization should never be used because the base class will blow up
        /// due to ClassificationAttribute being a required attribute in the actionDatabase.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="actionData"></param>
        public override void SerializeActionData(System.Xml.XmlWriter writer, object actionData)
        {
            base.SerializeActionData(writer, actionData);
        }

        #region IQueryService Members

        public string Classification { get; set;}

        public IQueryData PrepareQueryData(object queryData)
        {
            ZenvatoSQLData result = null;
            if (queryData is string)
            {
                result = (ZenvatoSQLData)DeserializeActionData(queryData as string, typeof(ZenvatoSQLData));
            }
            else
            {
                result = queryData as ZenvatoSQLData;
            }
            // An empty SQL string is rejected here, but a null SQL would throw
            // NullReferenceException instead of ArgumentException.
            if (result == null || result.SQL.Length == 0)
            {
                throw new ArgumentException("queryData parameter should be a valid ZenvatoSQLData object (or a serialized version of one)");
            }

            return result;
        }

        public object Evaluate(object queryData, IList<MelmeNex.Old.Interfaces.Parameter> parameters)
        {
            object result = null;
            ZenvatoSQLData data = (ZenvatoSQLData)PrepareQueryData(queryData); //may throw ArgumentException

            // With no company open, only the DEFAULT connection is skipped and the result is null.
            // Named connections still run.
            if ( !m_ptDbConnectionAvailable && data.ConnectionName == "DEFAULT")
                return result;

            // The context is disposed after each call, so no connection or command outlives one
            // evaluation.
            using (DbOperationContext dbm = DbManager.Instance.GetOperationContext(true, data.ConnectionName))
            {
                IDbCommand cmd = dbm.CreateCommand();
                // An unlisted SqlType leaves the result null without executing anything.
                switch (data.SqlType)
                {
                    case ZenvatoSQLData.SqlExecutionType.Scalar:
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = BuildQuery(cmd, data, parameters);
                        result = cmd.ExecuteScalar();
                        break;
                    case ZenvatoSQLData.SqlExecutionType.NonQuery:
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = BuildQuery(cmd, data, parameters);
                        result = cmd.ExecuteNonQuery();
                        break;
                    case ZenvatoSQLData.SqlExecutionType.StoredProcedure:
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = BuildQuery(cmd, data, parameters);
                        result = cmd.ExecuteNonQuery();
                        break;
                    case ZenvatoSQLData.SqlExecutionType.ScalarStoredProcedure:
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = BuildQuery(cmd, data, parameters);
                        result = cmd.ExecuteScalar();
                        break;
                    case ZenvatoSQLData.SqlExecutionType.Reader:
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = BuildQuery(cmd, data, parameters);
                        // Return a single result and a single row.
                        CommandBehavior behaviors = CommandBehavior.SingleResult | CommandBehavior.SingleRow;
                        using (IDataReader reader = cmd.ExecuteReader(behaviors))
                        {
                            // The Reader mode always yields a string: empty when there are no rows
                            // or the first value is DBNull.
                            result = string.Empty;
                            //only read the value in the first row and first column of the result set
                            if (reader.Read() && ! reader.IsDBNull(0))
                            {
                                result = Convert.ToString(reader.GetValue(0));
                            }
                        }
                        break;
                }
            }

            return result;
        }
        #endregion
        

        private void Company_Opened(object sender, EventArgs e)
        {
            m_ptDbConnectionAvailable = true;
            OnConnectionEnabled(e);
        }

        private void Company_Closed(object sender, EventArgs e)
        {
            m_ptDbConnectionAvailable = false;
            OnConnectionDisabled(e);
        }


        private void OnConnectionEnabled(EventArgs e)
        {
            ConnectionEnabledHandler handler = ConnectionEnabled;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        private void OnConnectionDisabled(EventArgs e)
        {
            ConnectionDisabledHandler myEvent = ConnectionDisabled;
            if (myEvent != null)
            {
                myEvent(this, e);
            }
        }
    }
}
