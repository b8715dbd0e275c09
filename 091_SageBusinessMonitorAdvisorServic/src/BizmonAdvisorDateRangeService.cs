using Sage.BusinessMonitor.Shared;
using Sage.BusinessMonitor.Shared.Logging;
using MelmeNex.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;

namespace Sage.BusinessMonitor.AdvisorServices
{
    /// <summary>
    /// Chained service that queries the date ranges to upload from the business monitor api.
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class BizmonAdvisorDateRangeService : AdvisorComponentBase, IAdvisorChainedService
    {
        /// <summary>
        /// Public so rules can refer to this classification; HandlesThisClassification compares
        /// against it.
        /// </summary>
        public const string CLASSIFICATION = "Sage.BusinessMonitor.DateRangeService";
                

        public BizmonAdvisorDateRangeService()
        {
            this.Classification = CLASSIFICATION;
        }


        /// <summary>
        /// Returns an empty string when stepArgs or UriEndPoint is missing; a value that is not a
        /// well-formed absolute URI is returned unchanged.
        /// </summary>
        private string GetEndPoint(Dictionary<string, object> stepArgs)
        {
            BusinessMonitorTraceSource.Instance.TraceDebug("Get endpoint for upload");
            string url = string.Empty;
            if (stepArgs != null)
            {
                if (stepArgs.ContainsKey("UriEndPoint"))
                    url = stepArgs["UriEndPoint"] as string;
            }

            // Parse and create it the only way the 'it' know how, and prevent unwanted vulnurabilities.
            if (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                url = new Uri(url).ToString();

            BusinessMonitorTraceSource.Instance.TraceDebug("The upload endpoint is: " + url);
            return url;
        }

        /// <summary>
        /// Retrieve Classification
        /// </summary>
        public string Classification { get; private set; }

        #region IAdvisorChainedService Member

        /// <summary>
        /// Query the date ranges to upload
        /// </summary>
        /// <param name="ruleArg">Rule argument</param>
        /// <param name="stepArgs">Collection of input arguments</param>
        /// <param name="returnValues">Collection of result</param>
        /// <returns>Chained Service Return code</returns>
        public ChainedSrvcResult Execute(object ruleArg, Dictionary<string, object> stepArgs, System.Collections.Generic.Dictionary<string, object> returnValues)
        {
            try
            {
                object companyvalue;
                // CompanyGuid is optional; when absent the company check below is skipped.
                stepArgs.TryGetValue("CompanyGuid", out companyvalue);
                // The pairing token is fetched twice in this method, once here and again for the
                // header argument.
                string token = Sage.BusinessMonitor.Shared.TokenHelper.GetToken(Sage.BusinessMonitor.Shared.BizmonPairingController.Instance.BusinessMonitorPairing).Token;
                string currentcompanyguid = Sage.BusinessMonitor.Shared.BizmonPairingController.Instance.BusinessMonitorPairing.GetCompanyGUID();
                Token tokenClass = new Token();
                tokenClass.Initialize(token);
                // Refuses to query when the caller's company differs from the paired company, so
                // ranges are never fetched for the wrong company.
                if (companyvalue != null)
                {
                    if (companyvalue.ToString() != currentcompanyguid)
                    {
                        // A plain Exception, not a WebException, so it passes the catch below
                        // unwrapped.
                        throw new Exception("company context changed before quering date ranges, stop everthing");
                    }
                }
                string machine_id = Sage.BusinessMonitor.Shared.MachineSettings.GetMachineID();
                string as_of = Sage.BusinessMonitor.Shared.MachineSettings.GetAsofString(stepArgs);

                // The header string is passed along but makeDateRequest does not use it; the API
                // call receives the Token object.
                var queryResult = makeDateRequest(as_of, machine_id, GetEndPoint(stepArgs), string.Format("X-Pair-Code: {0}", Sage.BusinessMonitor.Shared.TokenHelper.GetToken(Sage.BusinessMonitor.Shared.BizmonPairingController.Instance.BusinessMonitorPairing).Token), tokenClass);
                // if advisor is set to use the schedule dates, today is the only range
                if (queryResult.using_sched_dates)
                {
                    // With schedule dates the server's ranges are discarded and replaced by one
                    // range starting and ending at local midnight today.
                    queryResult.dates = new List<DateRange> { new DateRange { start = DateTime.Today, end = DateTime.Today } };
                }


                // Add the ranges to the return values.
                returnValues.Add("DateRanges", queryResult.ConvertToList());
                // AsOf comes from the server's answer, not from the as_of value that was sent.
                returnValues.Add("AsOf", queryResult.asof);

                return new ChainedSrvcResult(Outcomes.CanTransfer);
            }
            catch (System.Net.WebException ex)
            {
                // Only web failures become RuleExecutionException; any other exception reaches the
                // host as it is.
                throw new RuleExecutionException(this.GetType().Name + "Web Error.", RuleExecutionState.Failure, ex);
            }
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        public void Execute(object argFromCaller)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check if this chained service handles the request
        /// </summary>
        /// <param name="verifyClassification">Classification</param>
        /// <returns>Yes/No</returns>
        public bool HandlesThisClassification(string verifyClassification)
        {
            return (this.Classification == verifyClassification);
        }

        #endregion IAdvisorChainedService Member
        
        
        // Query the date ranges from the business monitor api
        static private DateQueryResult makeDateRequest(string as_of, string machine_guid, string url, string headers, Token token)
        {
            DateQueryResult result = BizMonAPI.dateQuery(as_of, machine_guid, url, token);
            return result;
        } // method makeDateRequest
    }
}
