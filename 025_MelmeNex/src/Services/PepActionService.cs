/*
 * Records rule-triggered message actions as PEP tracking records through a persistence adapter,
 * and is exported to MEF composition as an IAdvisorService with classification PEPAction. The
 * constructor tries to obtain the default database adapter. After composition,
 * PostComposeExtensions pairs that adapter with the imported tracking adapter and publishes the
 * pair as PersistenceAdapter. ExecuteActionInternal then builds and writes one record per action,
 * and PrepareActionData turns raw action data into PEPActionData. If either adapter is missing and
 * nothing sets PersistenceAdapter through its public setter, each recording attempt marks the
 * action failed.
 */
namespace MelmeNex.Services
{
    using System;
    using System.IO;

    using MelmeNex.Core;
    using MelmeNex.Data;
    using MelmeNex.Rules;
    using MelmeNex.Shared;
    using MelmeNex.Shared.Logging;

    using Microsoft.Win32;
    using System.ComponentModel.Composition;

    /// <summary/>
    [Export(typeof(IAdvisorService))]
    public class PepActionService : ActionServiceBase
    {
        /// <summary/>
        public const string CLASSIFICATION = "PEPAction";

        /// <summary/>
        private static readonly PepActionService s_instance = new PepActionService();

        /// <summary/>
        [Import(typeof(IPEPTrackingPersistenceAdapter))]
        private IPEPTrackingPersistenceAdapter m_trackingAdapter = null;

        /// <summary/>
        private ISQLDataAccess m_dbAdapter = null;

        /// <summary>
        /// Ctor
        /// </summary>
        public PepActionService()
            : base()
        {
            Classification = PepActionService.CLASSIFICATION;

            // A failure here is traced only at debug level and leaves m_dbAdapter null, so
            // PostComposeExtensions later logs an error instead of wiring the adapters.
            try
            {
                //as of white labeling, this should be all that is required.
                DefaultDataProvider.InitializeDB();
                m_dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception ex)
            {
                //if we fail, we need to get the persistence adapter out of the
                //config file and make it. That should be done in the 
                //PostComposeExtensions
                AdvisorTraceSource.Instance.TraceDebug("PEPAction Service unable to set data adapter because of the following excetion: " + ex.Message);
            }
        }
  
        /// <summary>
        /// The persistence adapter
        /// </summary>
        public IPEPTrackingPersistenceAdapter PersistenceAdapter { get; set; }

        /// <summary/>
        /// <param name="System"></param>
        public override void Initialize(AdvisorSystem System)
        {
            base.Initialize(System);
        }

        /// <summary/>
        /// <returns></returns>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            // Returns the adapter settings files from TrackingPersistenceAdapterHelper unchanged.
            var configFiles = TrackingPersistenceAdapterHelper.RetrieveAdapterSettings();

            return configFiles;
        }

        /// <summary />
        protected override void PostComposeExtensions()
        {
            // Both adapters are required: the tracking adapter is filled by the MEF import, the
            // database adapter by the constructor.
            if (m_trackingAdapter != null && m_dbAdapter != null)
            {
                //do the standard setup, this leaves the actionService with the
                //adapters only, but does not register them as a service
                TrackingPersistenceAdapterHelper.PostProcess(m_trackingAdapter, m_dbAdapter);

                //set the persistence adapter to the service
                this.PersistenceAdapter = m_trackingAdapter;

                //set the database adapter for the logging
                this.PersistenceAdapter.DatabaseAdapter = this.m_dbAdapter;

                AdvisorTraceSource.Instance.TraceDebug(this.PersistenceAdapter.GetType().Name + " loaded");
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No persistence or db adapter loaded for " + this.GetType().Name);
            }
        }

        /// <summary/>
        /// <param name="system"></param>
        public override void Shutdown(AdvisorSystem system)
        {
            AdvisorTraceSource.Instance.TraceInfo("Shutdown Rule tracking service");
            // Start sets Started, Stop sets Invalid and Shutdown sets Shutdown; none of them
            // touches the adapters.
            CurrentState = State.Shutdown;
        }

        /// <summary/>
        /// <returns></returns>
        public override bool Start()
        {
            AdvisorTraceSource.Instance.TraceInfo("Starting  Rule tracking service");
            CurrentState = State.Started;
            return true;
        }

        /// <summary/>
        /// <returns></returns>
        public override bool Stop()
        {
            AdvisorTraceSource.Instance.TraceInfo("Stopping  Rule tracking service");
            CurrentState = State.Invalid;
            return true;
        }

        /// <summary/>
        /// <param name="sender"></param>
        /// <param name="dataContainer"></param>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            // Only actions raised by a Rule whose data is PEPActionData are recorded; any other
            // sender or data leaves Result untouched.
            Rule rule = sender as Rule;

            if (rule != null)
            {
                PEPActionData pepActionData = dataContainer.ActionData as PEPActionData;
                if (pepActionData != null)
                {
                    // A fresh record replaces any earlier one on the action data. It stamps UTC
                    // time, the current context's ids read by ContextColumns index and the action
                    // header id, and counts one rule message.
                    pepActionData.PEPRecord = new PEPTrackingRecord();
                    pepActionData.PEPRecord.Timestamp = DateTime.UtcNow;
                    pepActionData.PEPRecord.ContextID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[(int)ContextColumns.ContextId];
                    pepActionData.PEPRecord.UserID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[(int)ContextColumns.UserId];
                    pepActionData.PEPRecord.MachineID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[(int)ContextColumns.MachineId];
                    pepActionData.PEPRecord.ActionId = dataContainer.Header.Id.ToString();
                    pepActionData.PEPRecord.PEPSourceType = PEPSourceType.Rule;
                    pepActionData.PEPRecord.PEPActionType = PEPActionType.Message;
                    pepActionData.PEPRecord.Count = 1;
                    try
                    {
                        // With PersistenceAdapter unset, this call throws and is caught like any
                        // write error, so Result becomes Failure and only the exception message is
                        // traced.
                        PersistenceAdapter.Write(pepActionData.PEPRecord);
                        dataContainer.Result = ActionResult.Success;
                    }
                    catch (Exception ex)
                    {
       
                        AdvisorTraceSource.Instance.TraceException(ex.Message);
                        dataContainer.Result = ActionResult.Failure;
                        
                    }

                }
            }
        }

        /// <summary/>
        /// <param name="actionData"></param>
        /// <returns></returns>
        public override IServiceData PrepareActionData(Object actionData)
        {
            PEPActionData actionDataObject = null;

            // A string is treated as serialized PEPActionData and anything else is cast; a null or
            // mistyped input yields a new empty PEPActionData, never null.
            if (actionData is System.String)
            {
                actionDataObject = (PEPActionData)this.DeserializeActionData(actionData as string, typeof(PEPActionData));
            }
            else
            {
                actionDataObject = actionData as PEPActionData;
            }

            if (actionDataObject == null)
                actionDataObject = new PEPActionData();

            return actionDataObject;
        }
    }
}
