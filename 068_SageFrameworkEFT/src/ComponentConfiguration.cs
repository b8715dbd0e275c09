using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// The EFT component settings: name/value pairs read from an XML configuration file
    /// (configuration/appSettings/add key value), by default the .config file of this assembly's
    /// name beside it (Sage.Framework.SPSEFT.config). A missing file or key reads as null.
    /// </summary>
    public class ComponentConfiguration
    {
        private static string configurationLocation;

        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string ConfigurationLocation
        {
            get
            {
                if (string.IsNullOrEmpty(configurationLocation))
                {
                    return Path.ChangeExtension(typeof(ComponentConfiguration).Assembly.Location, ".config");
                }
                return configurationLocation;
            }
            set
            {
                configurationLocation = value;
            }
        }

        public ComponentConfiguration()
        {
            string fileName = ConfigurationLocation;
            if (File.Exists(fileName))
            {
                XmlDocument document = new XmlDocument();
                document.Load(fileName);
                foreach (XmlElement add in document.SelectNodes("/configuration/appSettings/add"))
                {
                    values[add.GetAttribute("key")] = add.GetAttribute("value");
                }
            }
        }

        public string GetValue(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }
    }
}
