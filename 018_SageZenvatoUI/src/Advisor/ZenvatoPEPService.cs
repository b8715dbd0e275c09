using System;
using MelmeNex.Old;
using MelmeNex.Old.Interfaces;
using Sage.Zenvato.BusinessLogic;
using Sage.Zenvato.Common;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.UI.Advisor
{
    public class ZenvatoPEPService : PEPActionService
    {
        static ZenvatoPEPService()
        {
            // This replaces the base singleton when ZenvatoPEPService is first used, so the
            // Instance cast below sees this type.
            PEPActionService.s_instance = new ZenvatoPEPService();
        }

        /// <summary>
        /// Retrieve the singleton Instance of the ZenvatoPEPService class
        /// </summary>
        public static new ZenvatoPEPService Instance
        {
            get { return (ZenvatoPEPService)PEPActionService.s_instance; }
        }

        /// <summary>
        /// Called by a RuleExpression to handle a single ActionHeader if it uses this Service.  The Action specified must 
        /// use this service based on the ActionHeader.ServiceIdentifier value in the ActionHeader.  This is an 
        /// internal method and should not be made available to clients.
        /// </summary>
        /// <param name="sender">This may be a Rule or RuleExpression object representing who is requesting
        /// the ActionHeader that was passed in (where ActionHeader is wrapped into the dataContainer param).</param>
        /// <param name="dataContainer">The ActionDataContainer that holds the ActionHeader that needs
        /// should be executed and the results placed into the Container on return.  The consumer of this
        /// method should set the DataContainer.ResultCode value based on the outcome of this method's execution.</param>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            if (dataContainer == null)
            {
                throw new ArgumentNullException("No ActionDataContainer instance was passed in");
            }

            string nameString = string.Empty;
            PepTrackingTypes type = PepTrackingTypes.AdvisorOther;

            // Result is set to Success before any tracking call, so an exception thrown below
            // leaves it as Success.
            dataContainer.Result = ActionResult.Success;

            // Rule senders are tracked as AdvisorRule. RuleExpression and any other sender are
            // tracked as AdvisorOther.
            if (sender is Rule)
            {
                type = PepTrackingTypes.AdvisorRule;
            }

            nameString = dataContainer.Header.Id.ToString();

            int count = 1;
            PEPActionData data = dataContainer.ActionData as PEPActionData;
            if (data != null && !string.IsNullOrEmpty(data.VariableNameForActivationCount))
            {
                // The count defaults to 1. A named variable must hold a boxed int, or unboxing
                // throws. A negative value wraps when cast to uint, so -1 becomes 4294967295.
                count = (int)dataContainer.ExpressionVariables[data.VariableNameForActivationCount].Value;
            }

            PEPDataCollector.Instance.TrackAdvisor(type, nameString, (uint)count);

            dataContainer.Result = ActionResult.Success;
        }

        /// <summary>
        /// Because is incorrect in the toolkit. See <see cref="ZenvatoPEPService" />
        /// </summary>
        /// <param name="actionData"></param>
        /// <returns></returns>
        public override IActionData PrepareActionData(Object actionData)
        {
            PEPActionData result = null;

            // String input is deserialized. Other input must already be a PEPActionData, and null
            // or any other type throws ArgumentException below.
            if (actionData is string)
            {
                result = (PEPActionData)DeserializeActionData(actionData as string, typeof(PEPActionData));
            }
            else
            {
                result = actionData as PEPActionData;
            }

            if (result == null)
            {
                throw new ArgumentException("actionData parameter should be a valid PEPActionData object");
            }

            return result; // done
        }

    }
}
