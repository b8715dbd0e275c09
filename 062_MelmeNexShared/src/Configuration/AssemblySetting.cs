using System.Collections.Generic;

namespace MelmeNex.Shared.Configuration
{
    /// <summary>
    /// A setting naming an assembly to load: its file name and the folder it lies in (empty or
    /// relative folders are resolved by the caller against its own folder).
    /// </summary>
    public class AssemblySetting : IConfigurationSetting
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public string AssemblyPath { get; set; }

        public string AssemblyName { get; set; }

        public string Value
        {
            get { return AssemblyName; }
            set { AssemblyName = value; }
        }
    }

    /// <summary>
    /// A setting holding a list of assemblies (services, window monitors, resource providers).
    /// </summary>
    public class AssemblySettingsCollection : IConfigurationSetting
    {
        public AssemblySettingsCollection()
        {
            AssemblyList = new List<AssemblySetting>();
        }

        public string Name { get; set; }

        public string Category { get; set; }

        public List<AssemblySetting> AssemblyList { get; private set; }

        public string Value
        {
            get { return string.Join(";", AssemblyList.ConvertAll(a => a.AssemblyName)); }
            set { }
        }
    }
}
