using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using MelmeNex.Shared.Configuration;
using MelmeNex.Services.ActionServices;

namespace MelmeNex.Services
{
    /// <summary>
    /// Service used to embed variables into the fact base/datastore
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class OnDemandService : ActionServiceBase
    {
        /// <summary>
        /// Classification string the action service matches against rule actions.
        /// </summary>
        public const string CLASSIFICATION = "OnDemand";

        /// <summary>
        /// Ctor Initializes service
        /// </summary>
        public OnDemandService()
        {
            // Database setup failures are traced at debug level only; the service is still
            // created, and m_dbAdapter stays null.
            this.Classification = CLASSIFICATION;

            try
            {
                DefaultDataProvider.InitializeDB();
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceDebug("OnDemand Service unable to set data adapter because of the following excetion: " + e.Message);
            }

        }        

        /// <summary>
        /// Composed persistence data adapter.
        /// </summary>
        [Import(typeof(IOnDemandPersistenceAdapter))]
        private IOnDemandPersistenceAdapter m_persistenceAdapter = null;

        private ISQLDataAccess m_dbAdapter = null;

        /// <summary>
        /// Get the OnDemand persistence and data access assemblies from the configuration.
        /// </summary>
        /// <returns></returns>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            List<FileInfo> files = new List<FileInfo>();
            // return the default if nothing has been configured.

            AssemblySetting onDemandPersistence = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "OnDemandPersistenceAdapter") as AssemblySetting;
            AssemblySetting databaseAdapter = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DatabaseAdapter") as AssemblySetting;

            // Both settings must be present; otherwise only the default data assembly is composed.
            if (onDemandPersistence == null || databaseAdapter == null)
            {
                files.Add(AddAssembly(null, null, true));
            }
            else
            {
                // get the onDemand adapter
                var onDemandPath = onDemandPersistence.AssemblyPath;
                var onDemandAssembly = onDemandPersistence.AssemblyName;
                files.Add(AddAssembly(onDemandPath, onDemandAssembly, false));
                
                // get the dataAdapter assembly
                var dataPath = databaseAdapter.AssemblyPath;
                var dataAssembly = databaseAdapter.AssemblyName;
                files.Add(AddAssembly(dataPath, dataAssembly, false));
            }

            return files.ToArray();
        }

        /// <summary>
        /// Helper class used to add an assembly to the list of assemblies that should be loaded into the 
        /// MEF Core.  
        /// </summary>
        /// <param name="directory">Directory where the assembly is located.</param>
        /// <param name="providerName">Name of the assembly</param>
        /// <param name="useDefault">True if the default data assembly should be used.  The directory and providerName can be null if default is set to true.</param>
        /// <returns></returns>
        static FileInfo AddAssembly(string directory, string providerName, bool useDefault)
        {
            string fullName = String.Empty;
            string defaultLocation = "MelmeNex.Data.dll";
            if (useDefault || String.IsNullOrEmpty(directory))
            {
                string location = Assembly.GetExecutingAssembly().Location;
                directory = Path.GetDirectoryName(location);
            }

            if (useDefault)
            {
                providerName = defaultLocation;
                fullName = Path.Combine(directory, defaultLocation);
            }
            else
            {
                fullName = Path.Combine(Path.GetFullPath(directory), providerName);
            }

            return new FileInfo(fullName);
        }

        /// <summary>
        /// Method is called when the persistence adapters are loaded into memory.
        /// Initialized the personence stores dataadapter to the appropriate adapter.
        /// </summary>
        protected override void PostComposeExtensions()
        {
            if (m_persistenceAdapter != null)
            {
                AdvisorTraceSource.Instance.TraceInfo("Found persistence adapter.");
                AdvisorTraceSource.Instance.TraceDebug(this.m_persistenceAdapter.GetType().Name + " loaded");

                // The persistence adapter gets the data adapter from the constructor; it is null
                // when initialization failed, and the trace below is then skipped.
                m_persistenceAdapter.DatabaseAdapter = m_dbAdapter;

                if (this.m_persistenceAdapter.DatabaseAdapter != null)
                    AdvisorTraceSource.Instance.TraceDebug(this.m_persistenceAdapter.DatabaseAdapter.GetType().Name + " loaded");
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No persistence adapters found for OnDemandPersistenceAdapter.");
            }
        }

        #region Abstract Class overrides
        /// <summary>
        /// This method executes action to be performed when filter is true
        /// </summary>       
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            // Any other action data type is ignored and the result is left unchanged.
            if (dataContainer.ActionData is OnDemandAction)
            {
                OnDemandAction fdata = dataContainer.ActionData as OnDemandAction;
                dataContainer.Result = ActionResult.ResultOk;
                if (fdata != null)
                {
                    OnDemandRecord record = new OnDemandRecord();
                    record.TimeStamp = DateTime.Now;
                    // Throws if the variable name is not in ExpressionVariables or its value is
                    // null; that exception is not caught here, because only the Write call is
                    // guarded.
                    record.VariableContents = dataContainer.ExpressionVariables[fdata.VariableName].Value.ToString();
                    record.ColumnName = fdata.ColumnName;

                    // Get the context for each record
                    record.ContextID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0];
                    record.UserID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1];
                    record.MachineID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[2];

                    // set the ondemand destination
                    record.OnDemandDestinationType = fdata.Destination;

                    record.RuleActionIdentifier = dataContainer.Header.Id.ToString();

                    try
                    {
                        m_persistenceAdapter.Write(record);
                        // The result was set to Ok earlier, so reaching this point means the write
                        // succeeded; a failed write overwrites it with Error.
                        dataContainer.Result = ActionResult.ResultOk;
                    }
                    catch (Exception exc)
                    {
                        AdvisorTraceSource.Instance.TraceException(exc.Message);
                        dataContainer.Result = ActionResult.ResultError;
                    }
                }
            }
        }

        /// <summary>
        /// This method converts data passed as XML into an OnDemandServiceRequest object
        /// </summary>
        /// <param name="actionData">Data to be converted in XML form</param>
        /// <returns>IServiceData action object</returns>
        public override IServiceData PrepareActionData(object actionData)
        {
            OnDemandAction actionJSonData = null;

            // Old style:  ActionServiceContainer.ActionData is of type xml string.
            if (actionData is string)
            {
                // A string payload is treated as the older serialized form and deserialized; any
                // other payload must already be an OnDemandAction.
                actionJSonData = (OnDemandAction)DeserializeActionData(actionData as string, typeof(OnDemandAction));
            }
            else
            {
                actionJSonData = actionData as OnDemandAction;
            }

            if (actionJSonData == null)
            {
                string error = "actionData parameter should be a valid OnDemandAction object";
                throw new ArgumentException(error);
            }

            return actionJSonData;
        }

        #endregion Abstract Class overrides
    }
}
