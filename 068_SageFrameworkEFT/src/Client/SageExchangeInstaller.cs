using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace Sage.Framework.EFT.Client
{
    /// <summary>
    /// Detects the exchange module through a registry path and offers to run its bundled installer.
    /// </summary>
    public class SageExchangeInstaller
    {
        /// <summary>
        /// Check for presence of installed exchange
        ///     assumes 'Application Deployment' registry entry pointing
        ///     to installed SEM component
        /// </summary>
        /// <returns></returns>
        public static bool IsInstalled()
        {
            string RegKey = @"Software\Sage Payment Solutions\Application Deployment";
            string RegKeyValue = @"Path";

            // Check for SEM registry entry - for the path
            //  of the location to find the 'old' stuff
            //
            using (RegistryKey ControlKey = Registry.LocalMachine.OpenSubKey(RegKey))
            {
                // A missing key, an empty Path value and a path to a file that no longer exists
                // all count as not installed.
                if (ControlKey != null)
                {
                    // GetValue returns the empty-string default when Path is absent, so the check
                    // below treats it like a blank value.
                    string FileNamePath = (string)ControlKey.GetValue(RegKeyValue, string.Empty);
                    if (!string.IsNullOrEmpty(FileNamePath))
                    {
                        if ( File.Exists(FileNamePath) )
                        {
                            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Sage Exchange is installed");
                            return true;
                        }
                    }
                }
            }

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Sage Exchange is not installed");
            return false;
        }

        public static bool Install()
        {        
            DialogResult result = EFTMessageBox.Show(null, 0, StringResources.Sage_Exchange_Install_Notice,
                StringResources.Default_MessageBox_Caption,
                MessageBoxExButtons.YesNo, MessageBoxIcon.Question);    
        
            // True means only that the user agreed and a start was attempted. The installer may
            // still have failed to start.
            if (result == DialogResult.Yes)
            {
                LaunchInstaller();
                return true;
            }
            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"The user declined to install Sage Exchange");
            return false;
        }


        /// <summary>
        /// Launch EFT Exchange installer
        /// </summary>
        protected static void LaunchInstaller()
        {
            // Example: a program path of C:\App gives C:\App\TORDALOR\<installer name>.exe, where the
            // name comes from the string resources.
            string InstallerPath = ZenvatoINIFile.GetProgramPath();
            InstallerPath = Path.Combine(InstallerPath, @"TORDALOR\" + StringResources.Sage_Exchange_Installer_Name + @".exe");

            EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Info1, @"Launching Sage Exchange installer");
            
            // A failure to start is only logged. It never reaches the caller, so Install still
            // returns true.
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = InstallerPath;
                p.Start();
            }
            catch (Exception ex)
            {
                EFTEventLog.Instance.WriteEvent(EFTLogFile.RecordType.Exception, ex.Message);
            }
        }
    }
}
