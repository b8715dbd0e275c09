using System.IO;

namespace MelmeNex.Rules
{
    using MelmeNex.Core;

    /// <summary>
    /// The default signal action service for rules
    /// </summary>
    public class SignalActionService : ActionServiceBase
    {
        /// <summary>
        /// Constructor classification of the app key store based on ActionServiceBase classification identifier
        /// </summary>
        public static string CLASSIFICATION = "SignalAction";


        /// <summary>
        /// Constructs the signal action service
        /// </summary>
        public SignalActionService()
            : base()
        {
            Classification = CLASSIFICATION;
        }

        /// <summary>
        /// Default signaling action service, calls the Signal Action Data container's OnSignal method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="dataContainer"></param>
        protected override void ExecuteActionInternal(object sender, ActionDataContainer dataContainer)
        {
            // Other container types are ignored and their Result is left unchanged.
            var container = dataContainer as SignalActionDataContainer;
            if (container != null)
            {
                // The container is passed to its own OnSignal handler.
                container.OnSignal(container);
                dataContainer.Result = ActionResult.Success;
            }
        }

        /// <summary>
        /// Does nothing, return value for signal action data is expected to be null.  Execute action internal
        /// is designed to determine how if the action data is valid for the service and does nothing if
        /// it is.
        /// </summary>
        /// <param name="actionData"></param>
        /// <returns></returns>
        public override IServiceData PrepareActionData(object actionData)
        {
            // Signal actions carry no prepared data, so any input is discarded.
            return null;
        }

        /// <summary>
        /// Does nothing, return value should be null
        /// </summary>
        /// <param name="xmlObject"></param>
        /// <param name="targetType"></param>
        /// <returns></returns>
        public override object DeserializeActionData(string xmlObject, System.Type targetType)
        {
            return null;
        }

        /// <summary>
        /// Returns null.  No extensions are needed for the signal action data default implementation.
        /// </summary>
        /// <returns>returns null</returns>
        protected override FileInfo[] GetAssemblyExtensions()
        {
            // Returns null so that no assemblies are composed for this service.
            return null;
        }

        /// <summary>
        /// Tells the service what to do after extensions have been composted.
        /// </summary>
        protected override void PostComposeExtensions()
        {
        }
    }
}
