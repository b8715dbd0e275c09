/*
 * Writes a plain-text report of the INI entries that the base class has already collected in its
 * shared list, one block of lines per entry. Execute walks that list and hands each entry's two
 * data paths to PrintDataPath and PrintLocalDataPath. Those methods ask FileSystemUtilities for
 * the drive type and, for network drives, for the UNC name and the folder behind the share. The
 * remaining fields print as they are, with "Unknown path" used for null or empty text. Every
 * branch ends in a written line, and Execute returns true whether or not anything was found.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.IO;
using DiagnosticTest;

namespace GeneralPlugins
{
    /// <summary>
    /// Reports every ZenvatoXXX.ini entry the base class found, resolving each data path to its
    /// drive type and, for network drives, to its UNC name and the folder behind the share.
    /// </summary>
    public class IniFileTests : ZenvatoDiagnosticTestBase, IDiagnosticTest
    {

        public string Name  { get {return "Product INI files Check"; } }
        public string Description { get { return "Display the data of the ZenvatoXXX.INI file."; } }
        public string Category { get { return "Ini Files"; } }

        public IEnumerable<string> Releases
        {
            get { return StandardReleases; }
        }

        public IEnumerable<string> Products
        {
            // Returns a fresh empty list on every read, while releases and operating systems come
            // from the base class's standard sets.
            get { return new List<string>(); }
        }

        public IEnumerable<string> OperatingSystems
        {
            get { return StandardOperatingSystems; }
        }


        public string Version { get { return "1.0"; } }
        /// <summary>
        /// Both templates keep their {0} placeholder and are handed unformatted to
        /// ErrorMessageToUserAdministrator.
        /// </summary>
        private const string WMI_ERROR_RPC_SERVER_UNAVAILABLE = "<Unable to fetch server path. It could be the firewall is blocking remote access to the machine, or you lack the access rights to the machine.{0}>";
        private const string WMI_ERROR_ACCESS_DENIED = "<Unable to fetch server path. It is likely you lack the access rights to the machine.{0}>";
        public bool Execute()
        {
            // Never set to false below, so Execute reports success even when the list is empty.
            bool success = true;
            WriteLine();

            // The list is filled by the base class before Execute runs; an empty list gives a
            // single not-found line instead of the header and blocks.
            if (ZenvatoIniInfoList.Count > 0)
            {
                WriteLine("List of ZenvatoXXX.ini files found:");
                WriteLine();
                foreach (ZenvatoIniInfo pIni in ZenvatoIniInfoList)
                {
                    WriteFormatLine("Path Name: {0}", pIni.PathName);
                    // The data path gets full drive and share resolution, while the local data
                    // path only gets a drive-type suffix.
                    PrintDataPath(pIni.DataPath);
                    PrintLocalDataPath(pIni.LocalDataPath);
                    WriteFormatLine("Program Path: {0}", String.IsNullOrEmpty(pIni.ProgramPath) ? "Unknown path" : pIni.ProgramPath);
                    WriteFormatLine("Program Group: {0}", String.IsNullOrEmpty(pIni.ProgramGroup) ? "Unknown path" : pIni.ProgramGroup);
                    WriteFormatLine("Install Source: {0}", String.IsNullOrEmpty(pIni.InstallSource) ? "Unknown path" : pIni.InstallSource);
                    WriteLine();
                }
            }
            else
            {
                WriteLine("No ZenvatoXXX.ini file found");
                WriteLine();

            }
            return success;
        }

        private void PrintDataPath(string dataPath)
        {
            // Null or empty data paths stop here, before any drive lookup is tried on them.
            if (string.IsNullOrEmpty(dataPath))
            {
                WriteFormatLine("Data Path: Unknown drive");
                return;
            }
            var pathDriveType = FileSystemUtilities.GetDriveTypeForPath(dataPath);
            // Every DriveType value has a case, so each non-empty path writes exactly one line.
            switch (pathDriveType)
            {
                case System.IO.DriveType.CDRom:
                // Local drive types need no share lookup, so the path prints on its own.
                case System.IO.DriveType.Fixed:
                case System.IO.DriveType.Ram:
                case System.IO.DriveType.Removable:
                    WriteFormatLine("Data Path: {0}", dataPath);
                    break;
                case System.IO.DriveType.Network:
                    string UNC = string.Empty;
                    // UNC is printed only on the Success branch; the other results print fixed
                    // text instead.
                    switch (FileSystemUtilities.GetUniversalName(dataPath, ref UNC))
                    {
                        case FileSystemUtilities.UncResults.Success:

                            string serverPath = string.Empty;
                            string localPath = string.Empty;

                            // serverPath is used only when the result is Success; every other
                            // result puts a bracketed explanation in its place.
                            switch (FileSystemUtilities.GetRemoteLocalPath(dataPath, ref serverPath))
                            {
                                case FileSystemUtilities.RemoteLocalPathResults.LocalPath:
                                    localPath = string.Format("<'{0}' is a local path>", dataPath);
                                    break;
                                case FileSystemUtilities.RemoteLocalPathResults.PathNotShared:
                                    localPath = string.Format("<The path '{0}' has not been shared>", dataPath);
                                    break;
                                case FileSystemUtilities.RemoteLocalPathResults.RemoteMachineNameNotFound:
                                    localPath = string.Format("<Path '{0}' not found! or cannot be accessed!>", dataPath);
                                    break;
                                case FileSystemUtilities.RemoteLocalPathResults.RPCServerUnavailableError:
                                    localPath = FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_RPC_SERVER_UNAVAILABLE);
                                    break;
                                case FileSystemUtilities.RemoteLocalPathResults.AccessDeniedError:
                                    localPath = FileSystemUtilities.ErrorMessageToUserAdministrator(WMI_ERROR_ACCESS_DENIED);
                                    break;
                                case FileSystemUtilities.RemoteLocalPathResults.Success:
                                    localPath = serverPath;
                                    break;
                            }
                            // One line carries the mapped path, its UNC form and the server-side
                            // folder or the explanation chosen above.
                            WriteFormatLine("Data Path: {0} -- UNC= {1} -- Local Path on Server= {2}", dataPath, UNC, localPath);
                            break;
                        // An empty UNC or a path found to be local falls back to the plain form
                        // used for local drives.
                        case FileSystemUtilities.UncResults.Empty:
                        case FileSystemUtilities.UncResults.LocalPath:
                            WriteFormatLine("Data Path: {0}", dataPath);
                            break;
                        case FileSystemUtilities.UncResults.ConnectionError:
                            WriteFormatLine("Data Path: {0} -- {1}", dataPath, "This network connection does not exist.");
                            break;
                        case FileSystemUtilities.UncResults.OtherError:
                            WriteFormatLine("Data Path: {0} -- {1}", dataPath, "An error occur when try to obtain the UNC");
                            break;
                    }
                    break;

                case System.IO.DriveType.Unknown:
                    WriteFormatLine("Data Path: {0} -- Unknown drive", dataPath);
                    break;
                case System.IO.DriveType.NoRootDirectory:
                    // NoRootDirectory is reported with the same wording as a missing network
                    // connection.
                    WriteFormatLine("Data Path: {0} -- This network connection does not exist.", dataPath);
                    break;
            }

        }

        private void PrintLocalDataPath(string localDataPath)
        {
            string outputString = string.Empty;

            // For null or empty input the line shows an empty path field followed by "Unknown
            // path".
            if (string.IsNullOrEmpty(localDataPath))
            {
                outputString = "Unknown path";
            }
            else
            {
                var pathDriveType = FileSystemUtilities.GetDriveTypeForPath(localDataPath);
                switch (pathDriveType)
                {
                    case System.IO.DriveType.CDRom:
                    case System.IO.DriveType.Fixed:
                    case System.IO.DriveType.Ram:
                    case System.IO.DriveType.Removable:
                        // Local drive types add no suffix, so the line ends with the path and a
                        // trailing space.
                        outputString = string.Empty;
                        break;
                    case System.IO.DriveType.Network:
                        outputString = "-- Not a local path";
                        break;
                    // Unknown and NoRootDirectory drives both land here.
                    default:
                        outputString = "-- Unknown path";
                        break;
                }
            }
            WriteFormatLine("Local Data Path: {0} {1}", localDataPath, outputString);
        }
    }
}
