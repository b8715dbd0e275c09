/*
 * Reads install settings from the trial ini file under the program data path and writes back the
 * values that mark a trial as converted. LoadIniFile locates the file, throws if it is absent,
 * records its path and fills each field through a Get helper that reads one key with a fallback
 * default. Callers read the values through read-only properties and can set only SerialNumber.
 * SaveIniFile must come after LoadIniFile, since it writes to the path LoadIniFile recorded.
 */
using Microsoft.Win32;
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.IO;
using System.ServiceProcess;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Text;
using IO = System.IO;
using Sage.Zenvato.Common;
using static Sage.Zenvato.Common.FlavorManager;

namespace Sage.Zenvato.TrialConversion
{
    internal class ZenvatoIniFile
    {
        string m_dataPath;               // DataPath (must have a trailing slash)
        string m_programPath;                 // ProgramPath (must have a trailing slash)
        string m_cdRom;                         // CDROM
        string m_installTimeStamp;           // InstallTimeStamp
        string m_installSource;              // InstallSource
        string m_installGuid;                // InstallGuid
        string m_dedicatedServer;            // DedicatedServer
        string m_minorVersion;                  // MinorVersion, Always 00
        string m_serialNumber;                  // SerialNo

        /// <summary>
        /// Stays empty until LoadIniFile finds the file; every Get and Put helper is passed this
        /// path.
        /// </summary>
        string m_trialIniFile = string.Empty;

        public ZenvatoIniFile()
        {
        }
        public void LoadIniFile()
        {
            // The parts are joined by plain concatenation with no separator added, so any
            // separators must come from BaseProgramDataPath and TrialConversionApp.IniFile.
            string iniFilePath = ZenvatoPaths.BaseProgramDataPath + "Zenvato" +
                TrialConversionApp.IniFile;
            if (File.Exists(iniFilePath))
                m_trialIniFile = iniFilePath;
            else
                throw new Exception("no ini file found");

            GetDataPath(m_trialIniFile);
            GetProgramPath(m_trialIniFile);
            GetCdRom(m_trialIniFile);
            GetInstallTimeStamp(m_trialIniFile);
            GetInstallSource(m_trialIniFile);
            GetInstallGuid(m_trialIniFile);
            GetDedicatedServer(m_trialIniFile);
            GetMinorVersion(m_trialIniFile);
        }

        /// <summary>
        /// Writes only MinorVersion, SerialNo and ConvertedFromTrial in the Install section; the
        /// other loaded values are not written back. PutSerialNumber writes the field as it stands,
        /// so SerialNumber has to be set first.
        /// </summary>
        public void SaveIniFile()
        {
            PutMinorVersion(m_trialIniFile);
            PutSerialNumber(m_trialIniFile);
            PutConversionFlag(m_trialIniFile);
        }

        public string DataPath
        {
            get { return m_dataPath; }
        }

        public string ProgramPath
        {
            get { return m_programPath; }
        }

        public string CdRom
        {
            get { return m_cdRom; }
        }

        public string InstallTimeStamp
        {
            get { return m_installTimeStamp; }
        }

        public string InstallSource
        {
            get { return m_installSource; }
        }

        public string InstallGuid
        {
            get { return m_installGuid; }
        }

        public string DedicatedServer
        {
            get { return m_dedicatedServer; }
        }

        public string MinorVersion
        {
            get { return m_minorVersion; }
        }

        /// <summary>
        /// This value is never read from the file, so it holds only what a caller assigns before
        /// SaveIniFile.
        /// </summary>
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }




        /// <summary>
        /// Reads one key into a 255-character buffer. When the section or key is missing, the
        /// result is retDefault, and longer values come back cut to fit the buffer.
        /// </summary>
        private string ReadString(string section, string key, string retDefault, string iniFileName)
        {
            // Set up a buffer
            StringBuilder retValue = new StringBuilder(255);

            Win32.GetPrivateProfileString(section, key, retDefault, retValue, 255,
                iniFileName);

            return retValue.ToString();
        }

        private void GetDataPath(string iniFileName)
        {
            m_dataPath = ReadString("Lib", "DataPath", @"c:\welvivio", iniFileName);
            // Ensures a trailing backslash so callers can append file names directly, e.g.
            // "c:\welvivio" becomes "c:\welvivio\".
            if (!m_dataPath.EndsWith(@"\"))
                m_dataPath += @"\";
        }

        private void PutDataPath(string iniFileName)
        {
            Win32.WritePrivateProfileString("Lib", "DataPath", m_dataPath, iniFileName);
        }

        /// <summary>
        /// Writes the data path under a separate LocalDataPath key in the Lib section, including
        /// the trailing backslash added on load.
        /// </summary>
        private void PutLocalDataPath(string iniFileName)
        {
            Win32.WritePrivateProfileString("Lib", "LocalDataPath", m_dataPath, iniFileName);
        }

        /// <summary>
        /// Same trailing backslash rule as the data path, so a missing key yields c:\welvivio\.
        /// </summary>
        private void GetProgramPath(string iniFileName)
        {
            m_programPath = ReadString("Install", "ProgramPath", @"c:\welvivio", iniFileName);
            if (!m_programPath.EndsWith(@"\"))
                m_programPath += @"\";
        }

        private void PutProgramPath(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "ProgramPath", m_programPath, iniFileName);
        }

        /// <summary>
        /// Unlike the two paths, no backslash is added here; the value is kept exactly as read.
        /// </summary>
        private void GetCdRom(string iniFileName)
        {
            m_cdRom = ReadString("Install", "CDROM", @"D:\", iniFileName);
        }

        private void PutCdRom(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "CDROM", m_cdRom, iniFileName);
        }

        /// <summary>
        /// Time stamp, source and guid default to an empty string, so a missing key looks the same
        /// as an empty value.
        /// </summary>
        private void GetInstallTimeStamp(string iniFileName)
        {
            m_installTimeStamp = ReadString("Install", "InstallTimeStamp", "", iniFileName);
        }

        private void PutInstallTimeStamp(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "InstallTimeStamp", m_installTimeStamp, iniFileName);
        }


        private void GetInstallSource(string iniFileName)
        {
            m_installSource = ReadString("Install", "InstallSource", "", iniFileName);
        }

        private void PutInstallSource(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "InstallSource", m_installSource, iniFileName);
        }


        private void GetInstallGuid(string iniFileName)
        {
            m_installGuid = ReadString("Install", "InstallGuid", "", iniFileName);
        }

        private void PutInstallGuid(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "InstallGuid", m_installGuid, iniFileName);
        }


        /// <summary>
        /// Kept as the raw text from the file and not parsed into a boolean; it defaults to No when
        /// absent.
        /// </summary>
        private void GetDedicatedServer(string iniFileName)
        {
            m_dedicatedServer = ReadString("Install", "DedicatedServer", "No", iniFileName);
        }

        private void PutDedicatedServer(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "DedicatedServer", m_dedicatedServer, iniFileName);
        }


        private void GetMinorVersion(string iniFileName)
        {
            // Defaults to 00 when absent, and SaveIniFile writes this loaded value back unchanged.
            m_minorVersion = ReadString("Install", "MinorVersion", "00", iniFileName);
        }

        private void PutMinorVersion(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "MinorVersion", m_minorVersion, iniFileName);
        }

        private void PutSerialNumber(string iniFileName)
        {
            Win32.WritePrivateProfileString("Install", "SerialNo", m_serialNumber, iniFileName);
        }

        private void PutConversionFlag(string iniFileName)
        {
            // The flag is always written as the literal Yes.
            Win32.WritePrivateProfileString("Install", "ConvertedFromTrial", "Yes", iniFileName);
        }


    }
}
