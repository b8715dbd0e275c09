using Sage.BusinessMonitor.Shared;
using MelmeNex.Core;
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace Sage.BusinessMonitor.AdvisorServices
{
    /// <summary>
    /// Exported through MEF so the host discovers it as an advisor service; it reports pairing
    /// state and does no pairing itself.
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class BizmonPairingService : AdvisorComponentBase, IAdvisorChainedService
    {
        private const string CLASSIFICATION = "Sage.BusinessMonitor.BizmonPairingService";

        #region IAdvisorChainedService Members

        /// <summary>
        ///  Get pairing status
        /// </summary>
        /// <param name="ruleArg">Rule argument</param>
        /// <param name="stepArgCollect">Collection of input arguments</param>
        /// <param name="returnValues">Collection of result</param>
        /// <returns>Chained Service Return code</returns>
        public ChainedSrvcResult Execute(object ruleArg, Dictionary<string, object> stepArgCollect, System.Collections.Generic.Dictionary<string, object> returnValues)
        {
            // IsPaired is always added before branching, so callers get the flag whether the step
            // goes on or is cancelled.
            returnValues.Add("IsPaired", BizmonPairingController.Instance.BusinessMonitorPairing.IsPaired);
            // Paired lets the chain go on; unpaired cancels this step so the host can start
            // pairing.
            if (BizmonPairingController.Instance.BusinessMonitorPairing.IsPaired)
            {
                // Paired already
                return new ChainedSrvcResult(Outcomes.CanTransfer);
            }
            else
            {
                // Not paired yet, need to open pairing dialog
                return new ChainedSrvcResult(Outcomes.CancelStep);
            }
        }

        /// <summary>
        /// Get Classification
        /// </summary>
        public string Classification
        {
            get { return CLASSIFICATION; }
        }

        // not used - support deprecated interface
        public void Execute(object argFromCaller)
        {
            throw new NotImplementedException("Not available for this service.");
        }

        /// <summary>
        /// Check Classification
        /// </summary>
        public bool HandlesThisClassification(string verifyClassification)
        {
            // Exact, case-sensitive ordinal match; the host routes a request here only when its
            // classification string equals this one.
            return (verifyClassification == Classification);
        }


        #endregion
    } // class BizmonPairingService
} // namespace Sage.BusinessMonitor.AdvisorServices
