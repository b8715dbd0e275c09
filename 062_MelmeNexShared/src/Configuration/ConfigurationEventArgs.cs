using System;


namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// Event arguments for the configuration
    /// </summary>
    public class ConfigurationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or Sets the name of the Configuration command
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the name of the category
        /// </summary>
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the Old Value
        /// </summary>
        public IConfigurationSetting OldValue
        {
            // Setting before the change; may differ from NewValue only in its value, not in name
            // or category.
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the NewValue
        /// </summary>
        public IConfigurationSetting NewValue
        {
            get;
            set;
        }

        /// <summary>
        /// Values are stored as given; null old or new settings are not rejected, so handlers
        /// should expect either to be absent.
        /// </summary>
        public ConfigurationEventArgs(string name, string category, IConfigurationSetting oldValue, IConfigurationSetting newValue)
        {
            Name = name;
            Category = category;
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
