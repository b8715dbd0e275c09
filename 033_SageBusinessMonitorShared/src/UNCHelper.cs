using System;
using System.IO;
using System.Management;
using System.Security.Principal;
using System.Collections.Generic;

using Sage.BusinessMonitor.Shared.Logging;

namespace Sage.BusinessMonitor.Shared
{
    public class UNCHelper
    {
        public enum UncResults
        {
            Success = 0,
            Empty,
            LocalPath,
            ConnectionError,
            OtherError
        }

        /// <summary>
        /// This queries WMI Win32_Share for a share whose folder equals this exact folder, compared
        /// case-insensitively on full paths, and returns "\\machine\share". Otherwise the input
        /// comes back unchanged. A folder that does not exist resolves to "" and matches nothing.
        /// </summary>
        private static string GetUNCPathFromLocalSharedFolder(string localFolderName)
        {
            string uniqueUncFolderPath = localFolderName;
            string uncCheckFolderPath = UNCHelper.GetDirectoryFullPath(localFolderName).ToLower();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, Path FROM Win32_share");
            ManagementObjectCollection query;
            try
            {
                query = searcher.Get();
            }
            catch (NotImplementedException ex)
            {
                // No WMI off Windows (Mono): no share is known, so the folder stays as it is.
                BusinessMonitorTraceSource.Instance.TraceException("GetUNCPathFromLocalSharedFolder", ex);
                return uniqueUncFolderPath;
            }

            //  Start search on the local machine.
            string machineName = Environment.MachineName;

            if (query.Count != 0)
            {
                foreach (ManagementObject mo in query)
                {
                    string sharedPath = mo["Path"] as string;
                    string shareName = mo["Name"] as string;

                    string sharedFolderPath = string.Empty;

                    if (!string.IsNullOrEmpty(sharedPath))
                    {
                        sharedFolderPath = UNCHelper.GetDirectoryFullPath(sharedPath).ToLower();
                    }

                    if (!string.IsNullOrEmpty(sharedFolderPath) && String.Compare(sharedFolderPath, uncCheckFolderPath) == 0)
                    {
                        // For example, share "Data" on C:\Company on machine PC1 gives \\PC1\Data.
                        uniqueUncFolderPath = @"\\" + machineName + @"\" + shareName;
                        break;
                    }
                }
            }

            return uniqueUncFolderPath;
        }

        /// <summary>
        /// This walks up parent folders until one is shared, then re-appends the child names. For
        /// example, C:\Company\Pro with C:\Company shared as Data on PC1 gives \\PC1\Data\Pro. With
        /// no shared ancestor, the walk stops at the root and rebuilds the original path.
        /// </summary>
        public static string ConvertLocalFolderPathToUNCPathViaSharedFolders(string localPath)
        {
            DirectoryInfo di = null;
            string uniquePath = localPath;

            uniquePath = GetUNCPathFromLocalSharedFolder(localPath);

            try
            {
                di = new DirectoryInfo(uniquePath);
            }
            catch (Exception ex)
            {
                BusinessMonitorTraceSource.Instance.TraceException("ConvertLocalFolderPathToUNC", ex);
            }

            Stack<DirectoryInfo> stack = new Stack<DirectoryInfo>();

            // The loop ends at the first UNC result or at a root, which has no parent.
            while (di != null && !UNCHelper.IsUncPath(uniquePath))
            {
                if (di.Parent == null)
                {
                    break;
                }

                stack.Push(di);

                DirectoryInfo parentFolder = di.Parent;
                uniquePath = GetUNCPathFromLocalSharedFolder(parentFolder.FullName);

                try
                {
                    di = new DirectoryInfo(uniquePath);
                }
                catch (Exception ex)
                {
                    BusinessMonitorTraceSource.Instance.TraceException("ConvertLocalFolderPathToUNC", ex);
                }
            }

            // Re-build the shared folders path
            string current = uniquePath;
            // The nearest ancestor was pushed last, so names are appended from the top of the tree
            // down.
            while (stack.Count > 0)
            {
                current = Path.Combine(current, stack.Pop().Name);
            }

            return current;
        }

        /// <summary>
        /// Get the drive type for a path.
        /// The path is first resolved to the full path of an existing directory.
        /// If it is a UNC path to an existing directory, it is treated as a network drive.
        /// Otherwise the drive type of the path's drive is returned.
        /// </summary>
        /// <param name="path">The folder path to check</param>
        /// <returns>The DriveType with a Unknown default</returns>
        public static DriveType GetDriveTypeForPath(string path)
        {
            path = GetDirectoryFullPath(path);

            // A path that does not exist or cannot be read resolves to empty, which gives Unknown.
            if (string.IsNullOrEmpty(path))
            {
                return DriveType.Unknown;
            }

            DriveInfo driveInfo = null;

            // DriveInfo does not accept UNC paths, so for those only the directory's existence is
            // checked.
            if (IsUncPath(path))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(path);
                if (dirInfo.Exists)
                {
                    return DriveType.Network;
                }
                return DriveType.Unknown;
            }
            else
            {
                driveInfo = new DriveInfo(path);
                return driveInfo.DriveType;
            }
        }

        /// <summary>
        /// Determine if a given path is a UNC path.
        /// </summary>
        /// <param name="path">The folder path to check</param>
        /// <returns>True:  The path is a UNC path.  False: The path is not a UNC path.</returns>
        public static bool IsUncPath(string path)
        {
            return Win32.PathIsUNC(path);
        }

        /// <summary>
        /// Get the UNC path from a path.
        /// If the path is a local path, the path will be returned.
        /// If the path is a remote path (e.g. mapped drive to a share),
        /// the UNC path to the share will be returned  
        /// </summary>
        /// <param name="path">The path to get a UNC path for (e.g. "C:\\dir" or "S:\\ProCompany").</param>
        /// <returns>The UNC path (e.g. "C:\\dir" or "\\\\myServer\\Share\\ProCompany").</returns>
        private static UncResults GetUniversalName(string path, ref string uncPath)
        {
            uncPath = string.Empty;
            UncResults returnValue;

            // To check if the drive is mapped to a network drive.
            if (GetDriveTypeForPath(path) == DriveType.Network)
            {
                // Info level 1 requests UNIVERSAL_NAME_INFO, and size is the 1024-byte buffer
                // length passed to WNetGetUniversalName.
                uint size = 1024;
                IntPtr lpBuff = System.Runtime.InteropServices.Marshal.AllocCoTaskMem((int)size);

                uint result = Win32.WNetGetUniversalName(path, 1u, lpBuff, ref size);

                if (result == 0)
                {
                    UNIVERSAL_NAME_INFO uni = (UNIVERSAL_NAME_INFO)System.Runtime.InteropServices.Marshal.PtrToStructure(lpBuff, typeof(UNIVERSAL_NAME_INFO));
                    uncPath = uni.lpUniversalName;

                    if (string.IsNullOrEmpty(uncPath))
                    {
                        returnValue = UncResults.Empty;
                    }
                    else
                    {
                        returnValue = UncResults.Success;
                    }
                }
                else if (result == 2250u)
                {
                    returnValue = UncResults.ConnectionError;
                }
                else
                {
                    // Unknown error.
                    returnValue = UncResults.OtherError;
                }

                // Free memory.
                System.Runtime.InteropServices.Marshal.FreeCoTaskMem(lpBuff);
            }
            else
            {
                // A non-network path is echoed back unchanged with LocalPath.
                returnValue = UncResults.LocalPath;
                uncPath = path;
            }
            
            return returnValue;
        }

        /// <summary>
        /// The result code is discarded. Callers get "" on any network failure and the original
        /// path for non-network input, then check IsUncPath themselves.
        /// </summary>
        public static string GetUniversalNamePath(string path)
        {
            string uncPath = string.Empty;
            UncResults result = UNCHelper.GetUniversalName(path, ref uncPath);

            return uncPath;
        }

        /// <summary>
        /// This returns "" for paths that do not exist or are invalid, logging the exception
        /// instead of throwing.
        /// </summary>
        public static string GetDirectoryFullPath(string path)
        {
            string returnValue = string.Empty;

            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                if (di.Exists)
                {
                    returnValue = di.FullName;
                }
            }
            catch (Exception ex)
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceException("GetDirectoryFullPath", ex);
            }

            return returnValue;
        }
    }
}
