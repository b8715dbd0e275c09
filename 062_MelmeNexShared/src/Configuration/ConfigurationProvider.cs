using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// Configuration read from an XML settings file, by default "AdvisorSettings.xml" in the
    /// application's folder (the path can be given in the appSettings key "AdvisorSettingsFile").
    /// Layout:
    /// <code>
    /// &lt;AdvisorSettings&gt;
    ///   &lt;Category Name="System"&gt;
    ///     &lt;Setting Name="ProductIdentification" Value="Zenvato" /&gt;
    ///     &lt;Assembly Name="DatabaseAdapter" AssemblyName="x.dll" AssemblyPath="" /&gt;
    ///     &lt;AssemblyList Name="ServiceFilePathList"&gt;
    ///       &lt;Assembly AssemblyName="MelmeNex.Services.dll" AssemblyPath="" /&gt;
    ///     &lt;/AssemblyList&gt;
    ///   &lt;/Category&gt;
    /// &lt;/AdvisorSettings&gt;
    /// </code>
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider
    {
        public const string DEFAULT_SETTINGS_FILE = "AdvisorSettings.xml";
        public const string SETTINGS_FILE_APPSETTING = "AdvisorSettingsFile";

        private readonly object m_lock = new object();
        private readonly Dictionary<string, IConfigurationSetting> m_settings = new Dictionary<string, IConfigurationSetting>(StringComparer.OrdinalIgnoreCase);
        private string[] m_context = new[] { string.Empty, string.Empty, string.Empty };

        public string SettingsFile { get; private set; }

        public ConfigurationProvider()
            : this(System.Configuration.ConfigurationManager.AppSettings[SETTINGS_FILE_APPSETTING]
                   ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DEFAULT_SETTINGS_FILE))
        {
        }

        public ConfigurationProvider(string settingsFile)
        {
            SettingsFile = settingsFile;
        }

        public void DeserializeDefaultSettings()
        {
            if (!File.Exists(SettingsFile))
                return;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(SettingsFile);
            lock (m_lock)
            {
                foreach (XmlElement category in doc.DocumentElement.SelectNodes("Category"))
                {
                    string cat = category.GetAttribute("Name");
                    foreach (XmlNode node in category.ChildNodes)
                    {
                        XmlElement e = node as XmlElement;
                        if (e == null)
                            continue;
                        IConfigurationSetting setting;
                        switch (e.Name)
                        {
                            case "Assembly":
                                setting = ReadAssembly(e);
                                break;
                            case "AssemblyList":
                                var list = new AssemblySettingsCollection();
                                foreach (XmlElement a in e.SelectNodes("Assembly"))
                                {
                                    var item = ReadAssembly(a);
                                    item.Category = cat;
                                    list.AssemblyList.Add(item);
                                }
                                setting = list;
                                break;
                            default:
                                setting = new ConfigurationSetting { Value = e.HasAttribute("Value") ? e.GetAttribute("Value") : e.InnerText };
                                break;
                        }
                        setting.Name = e.GetAttribute("Name");
                        setting.Category = cat;
                        m_settings[Key(cat, setting.Name)] = setting;
                    }
                }
            }
        }

        private static AssemblySetting ReadAssembly(XmlElement e)
        {
            return new AssemblySetting { AssemblyName = e.GetAttribute("AssemblyName"), AssemblyPath = e.GetAttribute("AssemblyPath") };
        }

        private static string Key(string category, string name)
        {
            return category + "/" + name;
        }

        public string GetValue(string category, string name)
        {
            return GetValue(category, name, null);
        }

        public string GetValue(string category, string name, string defaultValue)
        {
            IConfigurationSetting setting = GetConfigSetting(category, name);
            if (setting == null || setting.Value == null)
                return defaultValue;
            return setting.Value;
        }

        public IConfigurationSetting GetConfigSetting(string category, string name)
        {
            IConfigurationSetting setting;
            lock (m_lock)
            {
                m_settings.TryGetValue(Key(category, name), out setting);
            }
            return setting;
        }

        public void PushContext(string contextId, string userId, string machineId)
        {
            lock (m_lock)
            {
                m_context = new[] { contextId ?? string.Empty, userId ?? string.Empty, machineId ?? string.Empty };
            }
        }

        public string[] GetCurrentContext()
        {
            lock (m_lock)
            {
                return (string[])m_context.Clone();
            }
        }
    }
}
