/*
 * Reads and writes per-application deployment settings kept in the Windows registry, one subkey
 * per application id under an Applications key. A lookup tries the current-user hive first and
 * falls back to the local-machine hive, marking a local-machine hit as installed for all users. An
 * update writes to the hive that flag selects, so a configuration read here is written back to the
 * hive it came from. The root path is picked by operating-system bitness.
 */
using Microsoft.Win32;
using TordalorAppDeployInterfaces;
using TordalorAppDeployModels;
using System;

namespace BelroNo
{
    public class AppConfigurationRegistry : IAppConfigurationRepository
    {
        const string ROOT32 = @"SOFTWARE\Sage Payment Solutions\Application Deployment";
        /// <summary>
        /// Wow6432Node is the registry view that 32-bit processes see on 64-bit Windows, so both
        /// bitnesses of this code address the same keys.
        /// </summary>
        const string ROOT64 = @"SOFTWARE\Wow6432Node\Sage Payment Solutions\Application Deployment";
        const string APPS = "Applications";

        const string SHIM_PATH = "ShimPath";
        const string INSTALL_LEVEL = "InstallLevel";
        const string EXE_PATH = "ExePath";
        const string APP_PATH = "ApplicationPath";
        const string VERSION = "Version";

        public ApplicationConfiguration GetConfiguration(string applicationId)
        {
            // When an application exists in both hives, the per-user entry wins and the
            // machine-wide one is never consulted.
            ApplicationConfiguration configuration = GetConfiguration(applicationId, Registry.CurrentUser);

            if (configuration == null)
            {
                configuration = GetConfiguration(applicationId, Registry.LocalMachine);
                if (configuration != null)
                {
                    // This is the only place the flag is set; a per-user hit leaves it at its
                    // default.
                    configuration.IsInstalledForAllUsers = true;
                }
            }

            return configuration;
        }

        public void UpdateConfiguration(ApplicationConfiguration applicationConfiguration)
        {
            // The flag alone decides the hive, so setting it wrongly writes to a different key
            // than the one that was read.
            if (!applicationConfiguration.IsInstalledForAllUsers)
            {
                UpdateConfiguration(applicationConfiguration, Registry.CurrentUser);
            }
            else
            {
                UpdateConfiguration(applicationConfiguration, Registry.LocalMachine);
            }
        }

        private ApplicationConfiguration GetConfiguration(string applicationId, RegistryKey basekey)
        {
            var root = Environment.Is64BitOperatingSystem ? ROOT64 : ROOT32;
            // For id "Foo" on a 64-bit system this is ROOT64 followed by \Applications\Foo.
            var path = root + @"\" + APPS + @"\" + applicationId;

            // Opened read-only; a missing key yields null, which the public overload treats as not
            // installed in this hive.
            RegistryKey applicationKey = basekey.OpenSubKey(path);

            if (applicationKey == null)
            {
                return null;
            }

            ApplicationConfiguration configuration = new ApplicationConfiguration();
            configuration.ApplicationId = applicationId;
            configuration.CurrentVersion = applicationKey.GetValue(VERSION).ToString();
            configuration.EntryPoint = applicationKey.GetValue(EXE_PATH).ToString();
            configuration.RootDirectory = applicationKey.GetValue("RootPath").ToString();

            return configuration;
        }

        private void UpdateConfiguration(ApplicationConfiguration applicationConfiguration, RegistryKey basekey)
        {
            var root = Environment.Is64BitOperatingSystem ? ROOT64 : ROOT32;
            var path = root + @"\" + APPS + @"\" + applicationConfiguration.ApplicationId;

            // Write access must be requested explicitly, because the single-argument OpenSubKey
            // opens read-only and SetValue would then fail.
            RegistryKey applicationKey = basekey.OpenSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);

            applicationKey.SetValue(EXE_PATH, applicationConfiguration.EntryPoint);
            applicationKey.SetValue(VERSION, applicationConfiguration.CurrentVersion);
            applicationKey.SetValue("RootPath", applicationConfiguration.RootDirectory);
        }
    }
}
