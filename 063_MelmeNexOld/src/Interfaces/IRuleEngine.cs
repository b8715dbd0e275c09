namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// The rule engine interface is responsible for coordinating activities between the adviser engine and 
    /// the adviser user interface.  Host applications can implement a rule engine interface to provide
    /// host-specific business rules.
    /// </summary>
    public interface IRuleEngine
    {
        /// <summary>
        /// Get/set the registration provider.
        /// </summary>
        /// <value>The Provider used for handling Engine Registration of the Ruleengine.</value>
        IRegistrationProvider RegistrationProvider { get; set; }

        /// <summary>
        /// Engine is being shut-down; remove whatever subscriptions made in RuleLoaded method
        /// </summary>
        void ShutdownRuleEngineRouter(IHookProvider router);

        /// <summary>
        /// Applies the status code to the rule.
        /// </summary>
        void ApplyStatus(StatusCode code);

        /// <summary>
        /// Removes the status code from the rule.
        /// </summary>
        void RemoveStatus(StatusCode code);
    }
}
