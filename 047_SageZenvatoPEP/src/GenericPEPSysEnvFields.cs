/*
 * Builds a name-to-value map of the system environment fields. It asks a PEPClient for its upload
 * preview, cuts out the escaped SystemEnvironmentFields block, unescapes it, strips Version
 * elements and parses the result as XML. The one shared instance is created on first access to
 * Instance, and the map is built only then, in the constructor, so later reads reuse the same map.
 * The indexer returns null for unknown names, and the enumerator hands out each entry as a new
 * EnvironmentField.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;

namespace Sage.Zenvato.PEP
{
    public class EnvironmentField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class GenericPEPSysEnvFields
    {
        private static GenericPEPSysEnvFields m_instance;
        public static GenericPEPSysEnvFields Instance
        {
            get { 
                if( m_instance == null)
                {
                    m_instance = new GenericPEPSysEnvFields();
                }
                return m_instance;
            }
        }
        /// <summary>
        /// The match is greedy, and without Singleline the dot stops at line breaks, so on one line
        /// it removes everything from the first &lt;Version&gt; to the last &lt;/Version&gt;.
        /// </summary>
        public readonly String RegExpPattern = "<Version>.*</Version>";
        
        private Dictionary<String, String> m_sysEnvFieldMap;
        /// <summary>
        /// Wraps the extracted field elements in one root element so XDocument.Parse accepts them
        /// as a single document.
        /// </summary>
        private readonly String FormattedSystemFields = "<EnvironmentFields>{0}</EnvironmentFields>";
        private GenericPEPSysEnvFields()
        {
            m_sysEnvFieldMap = PopulateFiedlMap();            
        }
        private Dictionary<string, string> PopulateFiedlMap()
        {
            Dictionary<string, string> map = null;
            String systemFieldsXML = GetSystemFieldsString();
            if (!string.IsNullOrEmpty(systemFieldsXML))
            {
                // Each EnvironmentField element supplies its Name and Value child text; a missing
                // Value gives null, and a repeated or missing Name makes ToDictionary throw.
                map = XDocument.Parse(systemFieldsXML)
                    .Descendants("EnvironmentField")
                    .Select(node => new
                    {
                        Name = (string)node.Element("Name"),
                        Value = (string)node.Element("Value")
                    }).ToDictionary(field => field.Name, field => field.Value);
            }
            return map;
        }
        private string GetSystemFieldsString()
        {
            string result = null;
            Sage.PEP.Client.PEPClient pepClient = new Sage.PEP.Client.PEPClient();
            // The preview is read only for the system fields it contains, so this ID is not the
            // one PEPDataUpload.GetPEPApplicationID supplies for real uploads.
            pepClient.SetApplicationID("a");
            // Group 1 holds everything between the tags. When the tags are absent, the group value
            // is empty, so the result becomes an empty root and the map ends up empty.
            Match match = Regex.Match(pepClient.PreviewUpload(), "<SystemEnvironmentFields>(.*)</SystemEnvironmentFields>",
                RegexOptions.IgnoreCase);
            if (match != null)
            {
                result = match.Groups[1].Value;
                // The preview carries the fields as escaped text; restoring < and > makes them
                // parseable, while other entities are left as they are.
                result = Regex.Replace(result, "&lt;", "<");
                result = Regex.Replace(result, "&gt;", ">");
                // Remove the version which is deserialized into the DB but not sent to PEP
                result = Regex.Replace(result, RegExpPattern, String.Empty);
                result = string.Format(FormattedSystemFields, result);
            }
            return result;
        }
        public String this[String SystEnvName]
        { 
            get
            {
                String result = null;
                try
                {
                    // The dictionary indexer throws for an unknown name; catching that makes this
                    // indexer return null instead.
                    result = m_sysEnvFieldMap[SystEnvName];
                }
                catch (KeyNotFoundException)
                {
                }
                return result;
            }
        }
        public int Count
        {
            get { return m_sysEnvFieldMap.Count; }
        }
        /// <summary>
        /// Creates a fresh EnvironmentField for each entry as it is enumerated;
        /// HiddenFieldRecord.FilterSystemEnvData uses only the names.
        /// </summary>
        public IEnumerator<EnvironmentField> GetEnumerator()
        {
            foreach (KeyValuePair<string, string> keyValue in m_sysEnvFieldMap)
            {
                EnvironmentField item = new EnvironmentField();
                item.Name = keyValue.Key;
                item.Value = keyValue.Value;
                yield return item;
            }
        }
    }
}
