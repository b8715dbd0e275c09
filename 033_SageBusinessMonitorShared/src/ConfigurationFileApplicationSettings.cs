using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// Owner handed to ApplicationSettingsBase so that a settings class of a DLL reads its values from
    /// the DLL's own configuration file ("&lt;dll&gt;.config" beside it) rather than from the host
    /// program's one. A setting missing from that file, or a missing file, keeps its default value.
    /// </summary>
    internal sealed class ConfigurationFileApplicationSettings : IComponent, ISite, ISettingsProviderService
    {
        private readonly ConfigurationFileSettingsProvider provider;

        public ConfigurationFileApplicationSettings(Assembly assembly, Type settingsType)
        {
            provider = new ConfigurationFileSettingsProvider(assembly.Location + ".config", settingsType.FullName);
            provider.Initialize(null, null);
        }

        SettingsProvider ISettingsProviderService.GetSettingsProvider(SettingsProperty property)
        {
            return provider;
        }

        ISite IComponent.Site { get { return this; } set { } }
        event EventHandler IComponent.Disposed { add { } remove { } }
        void IDisposable.Dispose() { }
        IComponent ISite.Component { get { return this; } }
        IContainer ISite.Container { get { return null; } }
        bool ISite.DesignMode { get { return false; } }
        string ISite.Name { get; set; }
        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(ISettingsProviderService) ? this : null;
        }
    }

    /// <summary>
    /// Reads the applicationSettings/userSettings section of one settings class from one
    /// configuration file.
    /// </summary>
    internal sealed class ConfigurationFileSettingsProvider : SettingsProvider
    {
        private readonly string configFile;
        private readonly string sectionName;

        /// <summary>
        /// For Settings' SettingsProviderAttribute: Mono's ApplicationSettingsBase does not ask the
        /// owner's ISettingsProviderService, only that attribute.
        /// </summary>
        public ConfigurationFileSettingsProvider()
            : this(typeof(Settings).Assembly.Location + ".config", typeof(Settings).FullName)
        {
        }

        public ConfigurationFileSettingsProvider(string configFile, string sectionName)
        {
            this.configFile = configFile;
            this.sectionName = sectionName;
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            if (Name == null)
                base.Initialize(name ?? GetType().Name, config ?? new NameValueCollection());
        }

        public override string ApplicationName
        {
            get { return Path.GetFileNameWithoutExtension(configFile); }
            set { }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            // <configuration><applicationSettings|userSettings><section><setting name=".."><value>..</value>
            XElement[] sections = new XElement[0];
            if (File.Exists(configFile))
            {
                sections = XDocument.Load(configFile).Root.Elements()
                    .Where(group => group.Name.LocalName == "applicationSettings" || group.Name.LocalName == "userSettings")
                    .Elements(sectionName).ToArray();
            }

            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in collection)
            {
                var value = new SettingsPropertyValue(property);
                XElement setting = sections.Elements("setting").FirstOrDefault(s => (string)s.Attribute("name") == property.Name);
                if (setting != null)
                    value.SerializedValue = (string)setting.Element("value") ?? string.Empty;
                value.IsDirty = false;
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            // Nothing saves these settings; a value set at run time lasts for the process.
        }
    }

    [SettingsProvider(typeof(ConfigurationFileSettingsProvider))]
    internal sealed partial class Settings
    {
    }
}
