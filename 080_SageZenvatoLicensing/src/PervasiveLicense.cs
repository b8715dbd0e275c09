/*
 * Locates a command-line license admin tool, runs it to export license data into a temporary file,
 * and returns that file's text. A separate helper looks up a temporary key in the installations
 * file. GetPervasiveLicenseData calls GetPervasiveCmdLineLicenseAdminPath, which reads the install
 * directory from HKLM through GetHKLMRegistryStringValue and falls back to a Program Files folder.
 * It also calls GetAuthorizationFileName, which supplies a unique output path. GetTempPervasiveKey
 * stands apart from these and only reads the installations XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.Licensing
{
    public static class PervasiveLicense
    {
        #region Constants
        public static readonly string PervasiveInstallInfoRegKey = "Software\\Actian\\Zen\\InstallInfo\\Workgroup";
        public static readonly string PervasiveInstallDirRegValue = "InstallDir";
        public static readonly string PervasiveLicenseFileExtension = ".atw";
        public static readonly string PervasiveLicenseAdminTool = "bin\\clilcadm.exe";
        public static readonly string ActianZenPath = "Actian\\Zen";
        #endregion

        #region Public methods
        /// <summary>
        /// Returns defaultValue when the subkey is missing, when the value is absent, or when
        /// reading or casting it fails, for example a numeric value that is not a string.
        /// </summary>
        public static string GetHKLMRegistryStringValue(string path, string key, string defaultValue)
        {
            string retValue = defaultValue;

            using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(path))
            {
                if (null != reg)
                {
                    try
                    {
                        object regValue = reg.GetValue(key, defaultValue);
                        if (null != regValue)
                        {
                            retValue = (string)regValue;
                        }
                    }
                    catch (Exception)
                    {
                        //suppress any problems with getting registry
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Tries each MAC address in list order against the XPath template filled with serial
        /// number, hardware signature and that MAC, and returns the text of the first match. An
        /// empty list or no match gives an empty string. Errors from loading the file are not
        /// caught here and reach the caller.
        /// </summary>
        public static string GetTempPervasiveKey(string serialNumber, string hardwareSignature, List<string> validMACAddresses)
        {
            XmlNode installationNode = null;

            //Retrieve the temporary activation key from the installations file
            XmlDocument activationTempDoc = new XmlDocument();
            activationTempDoc.Load(ZenvatoPaths.DataPath + Installations.SoftwareInstallationsFileName);

            foreach (string mac in validMACAddresses)
            {
                installationNode = activationTempDoc.SelectSingleNode(string.Format(Installations.XPathFindTempPervasiveKey, serialNumber, hardwareSignature, mac));
                if (null != installationNode)
                {
                    break;
                }
            }

            if (null == installationNode)
            {
                return string.Empty;
            }

            return installationNode.InnerText;
        }

        public static string GetPervasiveCmdLineLicenseAdminPath()
        {
            // Fallback when the registry holds no install directory: the relative folder under
            // Program Files. For a 32-bit process on 64-bit Windows, that is the x86 Program Files
            // folder.
            string defaultInstallationFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), ActianZenPath);

            string pervasiveInstallFolderPath = GetHKLMRegistryStringValue(PervasiveInstallInfoRegKey, PervasiveInstallDirRegValue, defaultInstallationFolder);
            // The registry value may or may not end with a backslash, so it is normalised before
            // joining: D:\Tools and D:\Tools\ both become D:\Tools\, and then the tool's relative
            // path is appended.
            if(!pervasiveInstallFolderPath.EndsWith("\\"))
            {
                pervasiveInstallFolderPath += "\\";
            }

            return pervasiveInstallFolderPath + PervasiveLicenseAdminTool;
        }

        /// <summary>
        /// Path.GetTempFileName creates a unique zero-byte .tmp file. That file is deleted so only
        /// its name is kept, and the license extension is appended after .tmp. The resulting path
        /// does not exist yet, leaving the admin tool free to create it.
        /// </summary>
        public static string GetAuthorizationFileName()
        {
            string path = Path.GetTempFileName();
            if(File.Exists(path))
            {
                File.Delete(path);
            }
            return string.Format("{0}{1}", path, PervasiveLicenseFileExtension);
        }
        
        /// <summary>
        /// Returns an empty string when the tool is not found or writes no file. Otherwise it
        /// returns the file's text with trailing CR and LF characters removed, and the file is
        /// deleted afterwards.
        /// </summary>
        public static string GetPervasiveLicenseData()
        {
            string cmdLicenseAdminPath = GetPervasiveCmdLineLicenseAdminPath();
            string writeFilePath = GetAuthorizationFileName();
            string commandLine = String.Format(" -w \"{0}\"", writeFilePath);

            string serialInfo = string.Empty;

            if (File.Exists(cmdLicenseAdminPath))
            {
                Process clilcadm = new Process();

                // Runs hidden with no console window and blocks until the tool exits, with no
                // timeout. The exit code is not checked; only whether the output file appeared
                // matters.
                clilcadm.StartInfo = new ProcessStartInfo(cmdLicenseAdminPath, commandLine);
                clilcadm.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                clilcadm.StartInfo.UseShellExecute = false;
                clilcadm.StartInfo.CreateNoWindow = true;
                clilcadm.Start();

                clilcadm.WaitForExit();

                if (File.Exists(writeFilePath))
                {
                    try
                    {
                        //Read through the stream and get the pervasive codes out
                        using (StreamReader sr = new StreamReader(writeFilePath))
                        {
                            serialInfo = sr.ReadToEnd();
                            serialInfo = serialInfo.TrimEnd(new char[]{'\r', '\n'});
                            sr.Close();
                        }

                        File.Delete(writeFilePath);
                    }
                    catch (Exception exc)
                    {
                        serialInfo = exc.Message;
                        // Exception occurred while getting pervasive serial numbers
                    }
                }
            }
            return serialInfo;
        }
        #endregion
    }
}
