/*
 * Reads the deployment's installation directory from the local-machine registry hive, choosing the
 * Wow6432Node root on 64-bit Windows. It returns null when that root key is absent, and otherwise
 * derives the applications directory as a fixed subfolder of the installation directory.
 */
using Microsoft.Win32;
using TordalorAppDeployInterfaces;
using TordalorAppDeployModels;
using System;
using System.IO;

namespace BelroNo
{
    public class AppDeployConfigurationRegistry : IAppDeployConfigurationRepository
    {
        const string ROOT32 = @"SOFTWARE\Sage Payment Solutions\Application Deployment";
        const string ROOT64 = @"SOFTWARE\Wow6432Node\Sage Payment Solutions\Application Deployment";
        const string INSTALL_DIR = "Installation Directory";

        public AppDeployConfiguration GetConfiguration()
        {
            RegistryKey key = null;
            
            if (Environment.Is64BitOperatingSystem)
            {
                key = Registry.LocalMachine.OpenSubKey(ROOT64);
            }
            else
            {
                key = Registry.LocalMachine.OpenSubKey(ROOT32);
            }

            // A missing root key means the deployment is not registered on this machine.
            if (key == null)
            {
                return null;
            }

            AppDeployConfiguration configuration = new AppDeployConfiguration();
            // For an installation directory of C:\Deploy this gives C:\Deploy\Applications.
            configuration.ApplicationsDirectory = Path.Combine(key.GetValue(INSTALL_DIR).ToString(),"Applications");
            configuration.InstallationDirectory = key.GetValue(INSTALL_DIR).ToString() ;

            return configuration;
        }
    }
}
