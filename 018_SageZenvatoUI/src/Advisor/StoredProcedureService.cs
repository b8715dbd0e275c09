using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using System;
using System.Collections.Generic;

namespace Sage.Zenvato.UI.Advisor
{
    public class StoredProcedureService : ServiceBase, IQueryService
    {
        private const string CLASSIFICATION = "StoredProcedure";
        // Tests whether or not the X$proc table has a row for the DeleteProc stored procedure
        private const string DOES_DELETE_PROC_EXIST = "SELECT COUNT(Xp$Name) from X$Proc where Xp$Name = 'DeleteProc'";
        private const string DELETE_PROC = "DeleteProc";
        /// <summary>
        /// Composite procedure names are cut to this length, and DeleteProc's name parameter is
        /// sized to it.
        /// </summary>
        public const int MAX_NAME_LENGTH = 30;
        private bool m_isSupportInitialized = false;
        private bool m_isServiceAvailable = false;        
        private IQueryService m_sqlQueryService;
        // Required for all stored procedure requests, since we normally need a procedure to clean up the procedure we are
        // currently working on.
        private string CREATE_DELETE_PROC = string.Format("CREATE PROCEDURE {0}(in :procname char({1}))\nAS BEGIN\nIF( EXISTS (SELECT xp$Name FROM X$proc WHERE Xp$Name = :procname) ) THEN\nEXEC('DROP PROCEDURE \"' + :procname + '\"');\nEND IF;\nEND", DELETE_PROC, MAX_NAME_LENGTH);
        private static StoredProcedureService ms_instance = new StoredProcedureService();

        private StoredProcedureService()
        {
            // Availability follows ZenvatoSQLService's connection events, so support is set up
            // again on each company open.
            m_sqlQueryService = Sage.Zenvato.UI.Advisor.ZenvatoSQLService.Instance;
            ZenvatoSQLService.Instance.ConnectionEnabled += 
                new ConnectionEnabledHandler(Instance_ConnectionEnabled);
            ZenvatoSQLService.Instance.ConnectionDisabled +=
                new ConnectionDisabledHandler(Instance_ConnectionDisabled);
        }
        public static StoredProcedureService Instance
        {
            get
            {
                return StoredProcedureService.ms_instance;
            }
        }

        // Does the database (MtDAEngine) have the special DeleteProc stored procedure
        protected void InitializeStoredProcedureSupport()
        {
            object xpr = ExecuteCommand(DOES_DELETE_PROC_EXIST, ZenvatoSQLData.SqlExecutionType.Scalar, null);
            if (xpr != null)
            {
                // Assumes the count comes back as an int. A null result, because the service is
                // unavailable or the call failed, marks support as off.
                if ((int)xpr == 0)
                {
                    ExecuteCommand(CREATE_DELETE_PROC, ZenvatoSQLData.SqlExecutionType.NonQuery, null);
                }
                m_isSupportInitialized = true;
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Framework_Software_Detail, "StoredProcedureService is Initialized.");
            }
            else
            {
                m_isSupportInitialized = false;
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Critical_Error, "Error initializing StoredProcedureService");
            }
        }

        /// <summary>
        /// Every command runs on the DEFAULT connection and returns null without touching the
        /// database while no company is open.
        /// </summary>
        protected object ExecuteCommand(string sql, ZenvatoSQLData.SqlExecutionType type, IList<Parameter> parameters)
        {
            object result = null;
            if (m_isServiceAvailable)
            {                
                ZenvatoSQLData sqlData = new ZenvatoSQLData();
                sqlData.ConnectionName = "DEFAULT";
                sqlData.SQL = sql;
                sqlData.SqlType = type; 
                result = m_sqlQueryService.Evaluate(sqlData, parameters);
            }
            return result;
        }

        // Checks to see if there is a proc with that name. If there is, it deletes it in a seperate transaction.
        protected void ConditionallyDeleteStoredProcedure(string procName)
        {
            if (m_isSupportInitialized)
            {
                List<Parameter> parameters = new List<Parameter>();
                Parameter procedureName = new Parameter();
                procedureName.Name = "procedureName";
                procedureName.Value = procName;
                parameters.Add(procedureName);

                // We can use this guy. It is guaranteed to exist because we control its creation.
                // Calling it will delete it if it already exists. If not, it will never get created.
                ExecuteCommand(DELETE_PROC, ZenvatoSQLData.SqlExecutionType.StoredProcedure, parameters);
            }
        }

        /// <summary>
        /// Order matters: make a unique name, clear any clash, create, run, then drop. Skipping the
        /// drop leaves a procedure behind in the database.
        /// </summary>
        protected object ExecuteTemporaryProcedure(AdvisorStoredProcedure storedProcedure, IList<Parameter> parameters)
        {
            object result = null;
            if (m_isSupportInitialized && m_isServiceAvailable)
            {
                // Create unique procName so that multiple threads do not conflict.
                storedProcedure.PrepareCompositeName();
                // Check to see if this unique procName is already taken. Extremely low probability of this happening, but lets make sure.
                ConditionallyDeleteStoredProcedure(storedProcedure.CompositeName);
                
                // Execute the create statement
                ExecuteCommand(storedProcedure.BuildStoredProc(), ZenvatoSQLData.SqlExecutionType.NonQuery, null);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Framework_Software_Detail, string.Format("Created Stored Procedure {0}", storedProcedure.CompositeName));

                // Execute the actual stored procedure we just created.
                ZenvatoSQLData.SqlExecutionType type = storedProcedure.IsScalar ? ZenvatoSQLData.SqlExecutionType.ScalarStoredProcedure : ZenvatoSQLData.SqlExecutionType.StoredProcedure;
                result = ExecuteCommand(storedProcedure.CompositeName, type, parameters);
                IPALogger.Instance.WriteEvent(LogFile.RecordType.Framework_Software_Detail, string.Format("Executed stored procedure {0} with result {1}", storedProcedure.CompositeName, result));

                // Delete the procedure that we just ran. Not needed anymore. Not even scalar ones need it, especially since their values have already 
                // been retrieved from executing the stored procedure.
                ConditionallyDeleteStoredProcedure(storedProcedure.CompositeName);
            }            
            return result;
        }

        #region IQueryService Members

        public string Classification
        {
            get
            {
                return CLASSIFICATION;
            }
            set
            {
            }
        }

        public IQueryData PrepareQueryData(object queryData)
        {
            StoredProcedureData result = null;
            IPALogger.Instance.WriteEvent(LogFile.RecordType.Framework_Software_Detail, "Preparing StoredProcedureData...");
            if (queryData is string)
            {
                result = (StoredProcedureData)DeserializeActionData(queryData as string, typeof(StoredProcedureData));
            }
            else
            {
                result = queryData as StoredProcedureData;
            }
            if (result == null)
            {
                throw new ArgumentException("queryData parameter should be a valid StoredProcedureData object");
            }

            return result;
        }

        public object Evaluate(object queryData, IList<Parameter> parameters)
        {
            object result = null;
            // Unlike PrepareQueryData, a serialized string is not accepted here. Anything that is
            // not StoredProcedureData returns null.
            StoredProcedureData data = queryData as StoredProcedureData;
            if (data != null)
            {
                result = ExecuteTemporaryProcedure(data.StoredProcedure, parameters);                
            }
            return result;
        }
        #endregion
                
        private void Instance_ConnectionDisabled(object sender, EventArgs args)
        {
            m_isServiceAvailable = false;            
        }

        private void Instance_ConnectionEnabled(object sender, EventArgs args)
        {
            m_isServiceAvailable = true;
            // Sets availability before initializing, because ExecuteCommand does nothing while
            // m_isServiceAvailable is false.
            InitializeStoredProcedureSupport();
        }
    }
}
