/*
 * Reads a rule XML file whose location comes from a deployment action and hands its text to
 * subscribers of NewRulesAvailable. PrepareActionData turns the incoming action data into a
 * RuleDeploymentAction. ExecuteActionInternal resolves the endpoint, loads the file and raises the
 * event. It then records Success only when a subscriber reports that new rules were prepared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using MelmeNex.Core;
using MelmeNex.Helpers;
using MelmeNex.Security.Key.Interfaces;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;
using Microsoft.Win32;

namespace MelmeNex.Rules.Services
{
    /// <summary>
    /// Exported as an IAdvisorService so a MEF composition container can discover this service.
    /// </summary>
    [Export(typeof(IAdvisorService))]
    public class RuleDeploymentService : ActionServiceBase
    {
        public const string CLASSIFICATION = "RuleDeploymentAction";
#pragma warning disable 67
        /// <summary>
        /// Subscribers receive the loaded rule text and report through an out flag whether they
        /// prepared new rules; with no subscriber the action ends in Failure.
        /// </summary>
        public event AdvisorServiceEvent NewRulesAvailable;
#pragma warning restore 67

        #region ctor

        public RuleDeploymentService() 
        {
            Classification = CLASSIFICATION;
        }

        #endregion

        #region IActionService implementation

        /// <summary>
        /// Return whether this plugin handles the classification
        /// </summary>
        /// <param name="verifyClassification"></param>
        /// <returns></returns>
        public override bool HandlesThisClassification(string verifyClassification)
        {
            // The comparison is exact and case-sensitive; a null argument returns false because
            // Classification is set in the constructor.
            return verifyClassification == Classification;
        }

        #endregion

        #region ServiceBase overrides

        /// <summary>
        /// GetAssemblyExtensions
        /// </summary>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            // Returns an empty array, so this service supplies no extension assembly files.
            List<FileInfo> files = new List<FileInfo>();
            return files.ToArray();
        }

        protected override void PostComposeExtensions()
        {
        }

        /// <summary>
        /// PrepareActionData
        /// </summary>
        public override IServiceData PrepareActionData(object actionData)
        {
            //if the actionData is a string, deserialize into an IActionData
            RuleDeploymentAction data = null;
            // A string is deserialized into a RuleDeploymentAction, and any other object is cast;
            // if either path yields null, the ArgumentException below is thrown.
            if (actionData is string)
            {
                data = (RuleDeploymentAction)DeserializeActionData(actionData as string, typeof(RuleDeploymentAction));
            }
            else
            {
                data = actionData as RuleDeploymentAction;
            }
            if (data == null)
            {
                string message = "actionData parameter should be a valid RuleDeploymentAction object";
                throw new ArgumentException(message);
            }
            return data;
        }

        /// <summary>
        /// ExecuteActionInternal
        /// </summary>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            RuleDeploymentAction deploymentData = dataContainer.ActionData as RuleDeploymentAction;

            //get the variables from the session
            SerializableDictionary<string, RuleVariable> variables = dataContainer.ExpressionVariables;

            try
            {

                // Success needs both a non-empty file text and a subscriber that sets the out flag
                // to true; an empty or missing file gives Failure without raising the event.
                bool newRulesWerePrepared = false;
                string ruleFile = GetWaitingRules(deploymentData, variables);
                if (!string.IsNullOrEmpty(ruleFile))
                {
                    newRulesWerePrepared = OnNewRulesAvailable(ruleFile);
                }

                dataContainer.Result = newRulesWerePrepared ? ActionResult.Success : ActionResult.Failure;
            }
#pragma warning disable 168
            catch (Exception e)
#pragma warning restore 168
            {
                // Every exception ends here as Failure, including a missing endpoint, a malformed
                // URI and a non-file URI.
                dataContainer.Result = ActionResult.Failure;
            }
        }

        #endregion

        #region rules retrieval from the endpoint

        private string GetWaitingRules(RuleDeploymentAction deploymentData, SerializableDictionary<string, RuleVariable> variables)
        {
            string chainLinkXml = null;

            string uriEndPoint = deploymentData.UriEndPoint;
            // An "EndPoint" session variable overrides the action's UriEndPoint; the action's
            // value is used only when no such variable exists.
            if (variables.ContainsKey("EndPoint"))
            {
                uriEndPoint = variables["EndPoint"].Value.ToString();
            }

            if (String.IsNullOrEmpty(uriEndPoint))
            {
                throw new ArgumentException(GetType().Name + ": No uri endpoint received.");
            }

            // The Uri constructor throws on relative or malformed strings, and
            // ExecuteActionInternal turns that into Failure.
            Uri endPoint = new Uri(uriEndPoint);

            if (endPoint.IsFile)
            {
                string fileName = endPoint.LocalPath;

                chainLinkXml = RuleDeploymentService.LoadDynamicRulesFromAFile(fileName);
            }
            else
            {
                // Only file URIs are supported; any other scheme throws, which the caller records
                // as Failure.
                throw new NotImplementedException(GetType().Name+": Rules from a location other than a file not support as of 2013-11-20.");
            }

            return chainLinkXml;
        }

        internal static string LoadDynamicRulesFromAFile(string filename)
        {
            string chainLinkXml = null;

            try
            {
                // The whole file is read as a single string.
                using (StreamReader sr = new StreamReader(filename))
                {
                    chainLinkXml = sr.ReadToEnd();
                }
            }
            catch (FileNotFoundException fnfex)
            {
                // A missing file or directory is only traced, so null is returned and the caller
                // reports Failure without an exception.
                AdvisorTraceSource.Instance.TraceInfo(
                    String.Format("{0}: FileNotFoundException caught: {1}", 
                        "RuleDeploymentService", fnfex.Message));
            }
            catch (DirectoryNotFoundException dnfex)
            {
                AdvisorTraceSource.Instance.TraceInfo(
                    String.Format("{0}: DirectoryNotFoundException caught: {1}", 
                        "RuleDeploymentService", dnfex.Message));
            }
            catch (Exception e)
            {
                AdvisorTraceSource.Instance.TraceInfo(
                    String.Format("{0}: Exception caught: {1}", 
                        "RuleDeploymentService", e.Message));
                // Any other read error is traced and rethrown, and ExecuteActionInternal catches
                // it as Failure.
                throw e;
            }

            return chainLinkXml;
        }

        #endregion

        private bool OnNewRulesAvailable(string buffer)
        {
            bool newRulesWerePrepared = false;

            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null reference.
            var tempHandler = NewRulesAvailable;
            if (tempHandler != null)
            {
                // With multiple subscribers, only the flag set by the last handler is returned.
                tempHandler(this, buffer, out newRulesWerePrepared);
            }

            return newRulesWerePrepared;
        }

    }
}
