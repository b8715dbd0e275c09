using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using MelmeNex.Core;
using MelmeNex.Shared.Configuration;
using MelmeNex.Shared.Logging;
using MelmeNex.WindowMonitor.Types;

namespace MelmeNex.Monitor
{
    /// <summary>
    /// Composes the monitor's providers through MEF: the window identification provider from the
    /// "ResourceProviderFilePathList" assemblies and the window monitor provider from the
    /// "WindowMonitorFilePathList" assemblies (category System). The assemblies go through the
    /// same signature checks as the advisor's other extensions.
    /// </summary>
    internal class ProviderManager : AdvisorExtensibility
    {
        private static readonly object s_lock = new object();
        private static ProviderManager s_instance;

        [Import(typeof(IWindowIdentificationProviderFactory), AllowDefault = true)]
        private IWindowIdentificationProviderFactory m_resourceIdProvider = null;

        [Import(typeof(IWindowMonitorProviderFactory), AllowDefault = true)]
        private IWindowMonitorProviderFactory m_windowMonitorProvider = null;

        private ProviderManager()
        {
        }

        public static ProviderManager GetInstance()
        {
            lock (s_lock)
            {
                if (s_instance == null)
                    s_instance = new ProviderManager();
                return s_instance;
            }
        }

        /// <summary>
        /// Loads and composes the provider assemblies, unless both providers are already there.
        /// </summary>
        public void RegisterProviders()
        {
            lock (s_lock)
            {
                if (m_resourceIdProvider != null && m_windowMonitorProvider != null)
                    return;
                m_providerCatalog = new System.ComponentModel.Composition.Hosting.AggregateCatalog();
                ComposeExtensionsInternal();
            }
        }

        public IWindowIdentificationProviderFactory GetResourceIdProvider()
        {
            return m_resourceIdProvider;
        }

        public IWindowMonitorProviderFactory GetWindowMonitorProvider()
        {
            return m_windowMonitorProvider;
        }

        protected override FileInfo[] GetAssemblyExtensions()
        {
            var files = new List<FileInfo>();
            AddAssemblies(files, "ResourceProviderFilePathList");
            AddAssemblies(files, "WindowMonitorFilePathList");
            return files.ToArray();
        }

        private static void AddAssemblies(List<FileInfo> files, string settingName)
        {
            var list = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", settingName) as AssemblySettingsCollection;
            if (list == null)
            {
                AdvisorTraceSource.Instance.TraceError("ProviderManager: no " + settingName + " setting.");
                return;
            }
            string ownFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            foreach (AssemblySetting assembly in list.AssemblyList)
            {
                if (string.IsNullOrEmpty(assembly.AssemblyName))
                    continue;
                string folder = string.IsNullOrEmpty(assembly.AssemblyPath) ? ownFolder
                    : Path.IsPathRooted(assembly.AssemblyPath) ? assembly.AssemblyPath : Path.Combine(ownFolder, assembly.AssemblyPath);
                files.Add(new FileInfo(Path.Combine(folder, assembly.AssemblyName)));
            }
        }

        protected override void PostComposeExtensions()
        {
            AdvisorTraceSource.Instance.TraceInfo(string.Format("ProviderManager: identification provider {0}, window monitor provider {1}.",
                m_resourceIdProvider != null ? "found" : "not found", m_windowMonitorProvider != null ? "found" : "not found"));
        }
    }
}
