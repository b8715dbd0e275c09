/*
 * Runs the Pervasive System Analyzer wizard silently against one or more servers and copies its
 * log into the diagnostic output. Execute first checks that the analyzer executable exists under
 * the install directory found in the registry. It then picks targets either from the data paths in
 * ZenvatoIniInfoList, skipping servers already seen, or from the single server entered in the
 * options dialog. For each target, RunPSA gets a temp log path, writes a temp INI file naming that
 * log and the target, launches psawizrd.exe with it, and echoes the log when the exit code is
 * zero. The registry install key is resolved once per instance by probing three product keys in
 * order.
 */
#pragma warning disable 1591

using System;
using System.Management;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using GeneralPlugins;
using DiagnosticTest;

using Microsoft.Win32;

namespace DiagnosticTest
{
    class PervasiveSystemAnalyzer : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {
        #region IDiagnosticTest Implementation
        public string Name
        {
            get { return "Pervasive System Analyzer"; }
        }

        public string Description
        {
            get { return "Run Pervasive System Analyzer."; }
        }

        public string Category
        {
            get { return "Database"; }
        }

        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        public IEnumerable<string> Products
        {
            // A new empty list is built on every read.
            get { return new List<string>(new string[] { }); }
        }

        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }

        public string Version
        {
            get { return "1.0"; }
        }

        ResultLogger IDiagnosticTest.Logger
        {
            get { return Logger; }
            set { Logger = value; }
        }
        #endregion

        #region Constants
        private const string PERVASIVE_INSTALL_INFO = @"SOFTWARE\Pervasive Software\Products\{0}\InstallInfo";
        private const string WGE_KEY = @"Pervasive.SQL Workgroup";
        private const string CLIENT_KEY = @"Pervasive.SQL Client";
        private const string SE_KEY = @"Pervasive.SQL NT Server";
        private const string PERVASIVE_INSTALLDATA_KEY = @"InstallData";
        private const string PERVASIVE_INSTALLDIR_KEY = @"InstallDir";
        private const string PSA_EXE_NAME = @"psawizrd.exe";
        #endregion

        #region Private Fields
        /// <summary>
        /// Resolved when the instance is constructed; holds String.Empty when none of the probed
        /// product keys has a non-empty InstallDir value.
        /// </summary>
        string m_pervasiveInstallKey = GetPervasiveInstallKey();
        /// <summary>
        /// Reassigned on every RunPSA call, so it always names the log of the most recent target.
        /// </summary>
        string m_logFilePath;
        /// <summary>
        /// Reassigned on every RunPSA call along with the log path.
        /// </summary>
        string m_iniFilePath;
        #endregion

        #region Options
        /// <summary>
        /// Kept for the lifetime of the test, so choices made through SetOptions carry over to
        /// later Execute calls.
        /// </summary>
        private ServerAccessOptions m_userOptions = new ServerAccessOptions();
        #endregion

        #region Public Interface
        public override bool HasOptions
        {
            get { return true; }
        }

        public override void SetOptions()
        {
            using ( ServerAccessOptionsDlg optionsDlg = new ServerAccessOptionsDlg() )
            {
                optionsDlg.Text = this.Name + " Options";
                // The dialog is handed this same instance rather than a copy.
                optionsDlg.Options = m_userOptions;
                optionsDlg.ShowDialog();
            }
        }
        #endregion

		public bool Execute()
		{
			// Scoped to one Execute call. If two INI files have data paths on the same server, for
			// example both resolving to "srv1", PSA runs once and the second entry logs
			// "previously analyzed". List.Contains uses ordinal string equality, so "SRV1" and
			// "srv1" count as different servers.
			List<string> analyzedServers = new List<string>();
            if ( IsPSAInstalled() )
            {
                if ( m_userOptions.CheckType == ServerAccessOptions.CheckOn.DataPathInIniFile )
                {
                    if ( ZenvatoIniInfoList.Count > 0 )
                    {
                        foreach ( ZenvatoIniInfo zenvatoIniInfo in ZenvatoIniInfoList )
                        {
                            string server = FileSystemUtilities.GetServerNameForPath( zenvatoIniInfo.DataPath );

                            WriteLine();
                            WriteFormatLine( "Ini File: {0}", zenvatoIniInfo.PathName );
                            // A null or empty server name means the data path could not be
                            // resolved, so this entry is reported and no PSA run is started.
                            if ( string.IsNullOrEmpty( server ) )
                            {
                                WriteFormatLine( "Error: Path '{0}' not found! or cannot be accessed!", zenvatoIniInfo.DataPath );
                            }
                            else if ( analyzedServers.Contains( server ) )
                            {
                                WriteFormatLine( "Server '{0}' previously analyzed.", server );
                            }
                            else
                            {
                                analyzedServers.Add( server );
                                RunPSA( server );
                            }
                        }
                    }
                    else
                    {
                        WriteFormatLine( "A Zenvato or Sage 50 data path could not be detected.  Click Options to specify a different computer" );
                    }
                }
                else
                {
                    // Passed to RunPSA as entered, with no validation.
                    string server = m_userOptions.ServerNameOrIPAddress;

                    WriteLine();
                    RunPSA( server );
                }
            }
            else
            {
                WriteFormatLine("Could not locate the Pervasive System Analyzer.");
            }

            // Returns true on every path. Failures are reported only through the written lines.
            return true;
		}

        #region Run Pervasive System Analyzer
        private void RunPSA( string networkTestTarget )
        {
            bool ok = true;
            // The log path must exist before the INI file is built, because CreateINIFile embeds
            // m_logFilePath.
            ok = CreateLogFile();
            if ( !ok )
            {
                return;
            }

            ok = CreateINIFile( networkTestTarget );
            if ( !ok )
            {
                return;
            }

            // Starts at zero. If Process.Start throws, it stays zero, so ReadLogFile still runs.
            int exitCode = 0;
            // The INI path is quoted so that spaces in the temp directory path stay within one
            // argument.
            string args = String.Format( "-p:2 -i\"{0}\" -s", m_iniFilePath );
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                // InstallDir is joined to "bin" with no separator, so the registry value must end
                // in a backslash. For example, "C:\PVSW\" gives "C:\PVSW\bin". IsPSAInstalled
                // builds its path the same way.
                string installDir = String.Format( @"{0}bin", ReadRegistryKey( m_pervasiveInstallKey, PERVASIVE_INSTALLDIR_KEY ) );
                psi.WorkingDirectory = installDir;
                psi.FileName = PSA_EXE_NAME;
                psi.Arguments = args;
                psi.CreateNoWindow = true;

                using ( Process p = Process.Start( psi ) )
                {
                    // Blocks with no timeout until the wizard exits.
                    p.WaitForExit();
                    exitCode = p.ExitCode;
                }
            }
            catch ( Exception exc )
            {
                WriteException( exc );
            }

            if ( exitCode == 0 )
            {
                ReadLogFile();
            }
        }

        private void ReadLogFile()
        {
            try
            {
                // GetTempFileName already created this file empty, so it normally exists even when
                // PSA wrote nothing to it.
                if ( File.Exists( m_logFilePath ) )
                {
                    using ( StreamReader sr = new StreamReader( m_logFilePath ) )
                    {
                        String line;
                        while ( ( line = sr.ReadLine() ) != null )
                        {
                            // Each log line is copied unchanged into the diagnostic output.
                            WriteLine( line );
                        }
                    }
                }
                else
                {
                    WriteFormatLine( "Unable to find log file {0}", m_logFilePath );
                }
            }
            catch ( Exception exc )
            {
                WriteException( exc );
            }
        }

        private bool CreateLogFile()
        {
            try
            {
                // Path.GetTempFileName creates a zero-byte file and returns its path. PSA is told
                // to write there through the INI file.
                m_logFilePath = Path.GetTempFileName();
                return true;
            }
            catch ( Exception exc )
            {
                WriteException( exc );
            }

            return false;
        }

        private bool CreateINIFile( string networkTestTarget )
        {
            // Read from the InstallData registry value of the resolved product key.
            string targetDir = GetTargetDir();
            string logFilePath = m_logFilePath;
            string analyzeSystem = "Yes";
            string testNetworkCommunication = "Yes";
            string testTransactional = "Yes";
            string testRelational = "Yes";

            StringBuilder iniContents = new StringBuilder();
            iniContents.AppendLine( "[Common]" );
            iniContents.AppendLine( String.Format( "TargetDir={0}", targetDir ) );
            iniContents.AppendLine();
            iniContents.AppendLine( "[PSA]" );
            iniContents.AppendLine( String.Format( "LogFilePath={0}", logFilePath ) );
            iniContents.AppendLine( String.Format( "AnalyzeSystem={0}", analyzeSystem ) );
            iniContents.AppendLine( String.Format( "TestNetworkCommunication={0}", testNetworkCommunication ) );
            iniContents.AppendLine( String.Format( "TestTransactional={0}", testTransactional ) );
            iniContents.AppendLine( String.Format( "TestRelational={0}", testRelational ) );
            // The target is written as given, so an empty server name produces an empty
            // NetworkTestTarget entry.
            iniContents.AppendLine( String.Format( "NetworkTestTarget={0}", networkTestTarget ) );

            try
            {
                m_iniFilePath = Path.GetTempFileName();
                // The file opened here is the empty temp file created on the previous line, so
                // Append writes from offset zero.
                using ( FileStream fs = new FileStream( m_iniFilePath, FileMode.Append ) )
                {
                    // GetBytes does not emit the byte-order mark, so the file holds only the
                    // encoded INI text.
                    Byte[] iniText = new UTF8Encoding( true ).GetBytes( iniContents.ToString() );
                    fs.Write( iniText, 0, iniText.Length );
                }
                return true;
            }
            catch ( Exception exc )
            {
                WriteException( exc );
            }

            return false;
        }
        #endregion

        #region Get Pervasive Info
        private string GetTargetDir()
        {
            return ReadRegistryKey( m_pervasiveInstallKey, PERVASIVE_INSTALLDATA_KEY );
        }
        #endregion

        #region Helper Methods
        private bool IsPSAInstalled()
        {
            // An empty result covers both a missing install key and a missing InstallDir value.
            string installDir = ReadRegistryKey( m_pervasiveInstallKey, PERVASIVE_INSTALLDIR_KEY );
            if ( !string.IsNullOrEmpty( installDir ) )
            {
                // For example, an InstallDir of "C:\PVSW\" yields "C:\PVSW\bin\psawizrd.exe".
                string exePath = String.Format( @"{0}bin\{1}", installDir, PSA_EXE_NAME );
                if ( File.Exists( exePath ) )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the Workgroup, Client and NT Server product keys in that order and returns the
        /// first full key path whose InstallDir is non-empty. For example, if only the Client
        /// product is installed, it returns "SOFTWARE\Pervasive Software\Products\Pervasive.SQL
        /// Client\InstallInfo".
        /// </summary>
        private static string GetPervasiveInstallKey()
        {
            List<string> pervasiveInstalls = new List<string>
			{
				WGE_KEY, CLIENT_KEY, SE_KEY
			};

            foreach ( string install in pervasiveInstalls )
            {
                string pervasiveInstallkey = string.Format( PERVASIVE_INSTALL_INFO, install );
                string installDir = ReadRegistryKey( pervasiveInstallkey, PERVASIVE_INSTALLDIR_KEY );
                if ( !string.IsNullOrEmpty( installDir ) )
                {
                    return pervasiveInstallkey;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Reads from HKEY_LOCAL_MACHINE. Returns String.Empty when the subkey or the value is
        /// missing, and converts non-string values with ToString.
        /// </summary>
        static string ReadRegistryKey( string subKey, string valueName )
        {
            string value = String.Empty;
            using ( RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( subKey ) )
            {
                if ( regkey != null )
                {
                    object regValue = regkey.GetValue( valueName );
                    if ( regValue != null )
                    {
                        value = regValue.ToString();
                    }
                }
            }
            return value;
        }
        #endregion
    }
}
