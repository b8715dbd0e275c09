using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sage.Framework.EFT
{
    /// <summary>
    /// The EFT component settings: name/value pairs read from an XML configuration file
    /// (configuration/appSettings/add key value), by default Sage.Framework.EFT.config beside
    /// this assembly. A missing file or key reads as null.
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
                    return Path.Combine(Path.GetDirectoryName(typeof(ComponentConfiguration).Assembly.Location), "Sage.Framework.EFT.config");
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
