namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Leverage the test IPA indicator code
    /// </summary>
    public delegate void IpaWindowHandler(object sender, AdvisorEventArgs e);

    /// <summary>
    /// Interface to communicate with the rule engine from IPA
    /// </summary>
    public interface IIpaRuleEngine
    {
        /// <summary>
        /// Notify that IPA determined that it should display for this window here
        /// </summary>
        event IpaWindowHandler IpaCanShow;

        //Just hangs on to the interface/references, does not need to implement anything.
        /// <summary>
        /// Implemented in the hostapp; interface to that
        /// </summary>
        IIpaHostProductRules HostProductRules { get; }

        /// <summary>
        /// Set the host rules to let the class have
        /// visibility into their custom rules.
        /// Registration provider needed to give access to LG
        /// </summary>
        void SetHostRules(IIpaHostProductRules hostRules, IRegistrationProvider registrationProvider);

        /// <summary>
        /// Shut down the engine
        /// </summary>
        void ShutdownEngine();

        /// <summary>
        /// No-op until we know how we will use this.  Created
        /// in case we need it.
        /// </summary>
        void ApplyStatus(StatusCode code);

        /// <summary>
        /// No-op until we know how we will use this.  Created
        /// in case we need it.
        /// </summary>
        void RemoveStatus(StatusCode code);
    }
}
