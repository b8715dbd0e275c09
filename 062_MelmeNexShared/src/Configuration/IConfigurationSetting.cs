namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// One named setting of a configuration category.
    /// </summary>
    public interface IConfigurationSetting
    {
        string Name { get; set; }

        string Category { get; set; }

        /// <summary>
        /// The setting's value as text (an assembly setting gives its file name).
        /// </summary>
        string Value { get; set; }
    }

    /// <summary>
    /// A plain text setting.
    /// </summary>
    public class ConfigurationSetting : IConfigurationSetting
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public string Value { get; set; }
    }
}
