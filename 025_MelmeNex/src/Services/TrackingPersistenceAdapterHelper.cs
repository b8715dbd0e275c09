using System.Collections.Generic;
using System.IO;
using System.Reflection;
using MelmeNex.Core;
using MelmeNex.Data;
using MelmeNex.Shared.Configuration;

namespace MelmeNex.Services
{
    /// <summary>
    /// Positions in AdvisorSystem's current context (IConfigurationProvider.GetCurrentContext).
    /// </summary>
    public enum ContextColumns
    {
        ContextId = 0,
        UserId = 1,
        MachineId = 2
    }

    /// <summary>
    /// Where the tracking persistence adapter comes from: the "PEPTrackingPersistence" and
    /// "DatabaseAdapter" settings, or MelmeNex.Data.dll beside this assembly when either is
    /// missing.
    /// </summary>
    public static class TrackingPersistenceAdapterHelper
    {
        public static FileInfo[] RetrieveAdapterSettings()
        {
            var files = new List<FileInfo>();
            var tracking = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "PEPTrackingPersistence") as AssemblySetting;
            var database = AdvisorSystem.Instance.Configuration.GetConfigSetting("System", "DatabaseAdapter") as AssemblySetting;
            string ownFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (tracking == null || database == null)
            {
                files.Add(new FileInfo(Path.Combine(ownFolder, "MelmeNex.Data.dll")));
            }
            else
            {
                foreach (AssemblySetting setting in new[] { tracking, database })
                {
                    string folder = string.IsNullOrEmpty(setting.AssemblyPath) ? ownFolder : Path.GetFullPath(setting.AssemblyPath);
                    files.Add(new FileInfo(Path.Combine(folder, setting.AssemblyName)));
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Hands the database adapter to the composed tracking adapter.
        /// </summary>
        public static void PostProcess(IPEPTrackingPersistenceAdapter trackingAdapter, ISQLDataAccess dbAdapter)
        {
            trackingAdapter.DatabaseAdapter = dbAdapter;
        }
    }
}
