using MelmeNex.Shared;

namespace MelmeNex.Core
{
    /// <summary>
    /// Used for serializing data within the application
    /// </summary>
    [System.Serializable]
    public class ApplicationData : ServiceData_Base, IServiceData, System.ICloneable
    {
        /// <summary>
        /// Initialize an instance of this class.
        /// </summary>
        public ApplicationData()
        {
            // Token starts empty, not null, but Parameters stays null until assigned, so readers
            // must test Parameters for null before use.
            Token = string.Empty;
            // Classification and AvailableTokens are read from the shared ApplicationDataService
            // instance, so every instance reports the same values, and assigning Classification
            // changes nothing.
            Parameters = null;
        }

        /// <summary>
        /// Returns or sets the version of the serialized application data.
        /// </summary>
        public uint Version { get; set; }

        /// <summary>
        /// Returns or sets the token used to get passed the token evaluroator
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Returns an array of available tokens for this app data.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string[] AvailableTokens { get { return ApplicationDataService.Instance.Tokens; } }

        /// <summary>
        /// Returns or sets the classification of this application
        /// </summary>
        public string Classification { get { return ApplicationDataService.Instance.Classification; } set { } }

        /// <summary>
        /// Returns or sets the application data parameters.  This property is NULL if
        /// there aren't any parameters
        /// </summary>
        public SerializableDictionary<string, string> Parameters { get; set; }
    }
}
