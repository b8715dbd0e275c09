namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// Settings of the advisor by category and name, and the current context (company, user,
    /// machine) the advisor runs in.
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Loads the settings from the default settings file.
        /// </summary>
        void DeserializeDefaultSettings();

        /// <summary>
        /// The setting's value, or null when it is not set.
        /// </summary>
        string GetValue(string category, string name);

        /// <summary>
        /// The setting's value, or defaultValue when it is not set.
        /// </summary>
        string GetValue(string category, string name, string defaultValue);

        /// <summary>
        /// The whole setting (an AssemblySetting, AssemblySettingsCollection or plain setting), or
        /// null when it is not set.
        /// </summary>
        IConfigurationSetting GetConfigSetting(string category, string name);

        /// <summary>
        /// Makes the given context, user and machine ids the current context.
        /// </summary>
        void PushContext(string contextId, string userId, string machineId);

        /// <summary>
        /// The current context: [0] context id, [1] user id, [2] machine id.
        /// </summary>
        string[] GetCurrentContext();
    }
}
