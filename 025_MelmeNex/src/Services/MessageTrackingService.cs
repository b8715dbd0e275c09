/*
 * Builds a tracking record for each bubble action and hands it to a persistence adapter supplied
 * by MEF composition. The constructor takes the data adapter from DefaultDataProvider. After
 * composition, PostComposeExtensions passes both adapters to
 * TrackingPersistenceAdapterHelper.PostProcess, but only when both are present. SavePepTracking
 * calls GeneratePepTrackingData to build the record and then PersistPepTracking to write it. The
 * write runs in a delegate given to ThreadMgr.DoWork.
 */
using System;
using System.IO;

using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared.Logging;
using MelmeNex.Shared;
using System.ComponentModel.Composition;

namespace MelmeNex.Services
{
    /// <summary>
    /// a service for tracking PEP messages
    /// </summary>
    public class MessageTrackingService : AdvisorExtensibilityServiceBase
    {

        /// <summary>
        /// MEF generated input
        /// </summary>
        [Import(typeof(IPEPTrackingPersistenceAdapter))]
        IPEPTrackingPersistenceAdapter _persistenceAdapter;

        /// <summary>
        /// Data access adapter
        /// </summary>
        ISQLDataAccess _dbAdapter;

        internal MessageTrackingService()
        {
            try
            {
                // If this throws, the exception is only traced and _dbAdapter stays null, so
                // PostComposeExtensions later logs an error and skips PostProcess.
                _dbAdapter = DefaultDataProvider.DataAdapter;
            }
            catch (Exception e)
            {
                MelmeNex.Shared.Logging.AdvisorTraceSource.Instance.TraceDebug("Message Tracking Service unable to set data adapter because of the following excetion: " + e.Message);
            }
        }

        protected override FileInfo[] GetAssemblyExtensions()
        {
            try
            {
                // Any exception here is traced, and null is returned in place of the file list.
                var adapterSettings = TrackingPersistenceAdapterHelper.RetrieveAdapterSettings();
                return adapterSettings;
            }
            catch (Exception ex)
            {
                AdvisorTraceSource.Instance.TraceError(String.Format("Exception in: {0} . Message: {1} ", this.GetType().Name, ex.Message));
            }
            return null;
        }

        protected override void PostComposeExtensions()
        {
            // PostProcess runs only when both adapters are set; if either is missing, only an
            // error is traced.
            if (_persistenceAdapter != null && _dbAdapter != null)
            {
                
                TrackingPersistenceAdapterHelper.PostProcess(_persistenceAdapter, _dbAdapter);
                
                if (_persistenceAdapter != null)
                {
                    AdvisorTraceSource.Instance.TraceDebug(_persistenceAdapter.GetType().Name + " persistence loaded for " + this.GetType().Name);
                }
                if (_dbAdapter != null)
                {
                    AdvisorTraceSource.Instance.TraceDebug(_dbAdapter.GetType().Name + " db loaded for " + this.GetType().Name);
                }
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("No persistence or db adapter loaded for " + this.GetType().Name);
            }
        }

        protected override void PerformIntitialize()
        {
            AdvisorTraceSource.Instance.TraceInfo("Performing initialize for: " + this.GetType().Name);
            base.PerformIntitialize();
        }

        internal void SavePepTracking(ActionDataContainer actDataContainer, string className, PEPSourceType recType, PEPActionType actionType, string trackingId)
        {
            PEPTrackingRecord pep = GeneratePepTrackingData(actDataContainer, className, recType, actionType, trackingId);
            // A null record means the action data was not BubbleActionData or the tracking id was
            // rejected, so nothing is written.
            if (pep!=null)
            {
                AdvisorTraceSource.Instance.TraceDebug(string.Format("MessageTrackingService > Call To persist message tracking: classname: {0} action guid: {1} message object id: {2}",
                    className, pep.ActionId, pep.RelatedActionId));
                PersistPepTracking(pep);
            }           
        }
        protected virtual PEPTrackingRecord GeneratePepTrackingData(ActionDataContainer actDataContainer, string className, PEPSourceType recType, PEPActionType actionType, string trackingId)
        {
            BubbleActionData bubbleActionData = actDataContainer.ActionData as BubbleActionData;
            if (bubbleActionData != null)
            {
                try
                {
                    Guid usedtrackingId = Guid.Empty;
                    // A Function output must carry a non-empty Guid: an empty or missing id, or
                    // one equal to Guid.Empty, leads to a FormatException, which the catch below
                    // turns into a null return.
                    if(recType == PEPSourceType.Function && actionType == PEPActionType.Output)
                    {
                        if (!String.IsNullOrEmpty(trackingId))
                        {
                            usedtrackingId = new Guid(trackingId);
                        }
                        if (usedtrackingId == Guid.Empty)
                        {
                            throw new FormatException(String.Format("{0}> Invalid Guid Value.", this.GetType().Name));
                        }
                    }
                    else if (recType == PEPSourceType.Message && !string.IsNullOrEmpty(trackingId))
                    {
                        usedtrackingId = new Guid(trackingId);
                    }

                    // GetCurrentContext is called once for each of the three fields, using indices
                    // 0 to 2, so it must return at least three entries. The Timestamp setter keeps
                    // only the date part of UtcNow.
                    return new PEPTrackingRecord
                    {
                        Timestamp = DateTime.UtcNow,
                        ContextID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[0],
                        UserID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[1],
                        MachineID = AdvisorSystem.Instance.Configuration.GetCurrentContext()[2],
                        ActionId = actDataContainer.Header.Id.ToString(),
                        RelatedActionId = usedtrackingId.ToString(),     // Should be Id of message that triggered this action
                        PEPSourceType = recType,
                        PEPActionType = actionType,
                        Count = 1
                    };
                   
                }
                catch (FormatException)
                {
                    // Malformed ids are only traced at debug level, and the caller gets null.
                    AdvisorTraceSource.Instance.TraceDebug(string.Format("MessageTrackingService > Classname: {0} id not in Guid format: {1}",
                                            className, trackingId));
                }
            }
            return null;
        }

        internal void PersistPepTracking(PEPTrackingRecord pepRec)
        {
            if (_persistenceAdapter != null)
            {
                // Exceptions from Write are caught and traced inside the delegate, so the caller
                // is never told about a failed write.
                ThreadMgr.DoWork((Payload payload) =>
                {
                    try
                    {
                        _persistenceAdapter.Write(pepRec);
                    }
                    catch (Exception ex)
                    {
                        AdvisorTraceSource.Instance.TraceException("PEP Tracking - Cannot write to database: " + ex.Message);
                    }
                }, null);
            }
            else
            {
                AdvisorTraceSource.Instance.TraceError("PEP Tracking - Cannot write to database:  No persistence adapter loaded.");
            }
        }
    }
}
