using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    /// <summary>
    /// A utility class for file system support.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 1 MB is 1024 × 1024 bytes, so a file of 2097152 bytes reports 2.
        /// </summary>
        private static readonly decimal BytesInMB = 1048576;

        /// <summary>
        /// Delete file without Exception.
        /// </summary>
        /// <param name="filePathName">File path name.</param>
        public static void SafeDelete(string filePathName)
        {
            // Makes up to six attempts, 500 ms apart. After the last failure it only logs a
            // warning and never throws, and the caller blocks until it finishes.
            Task.Run(() =>
            {
                if (File.Exists(filePathName))
                {
                    int retry;
                    // in practice we shouldn't retry more than 3 times, after that special setup should be made on customer side
                    for (retry = 0; retry <= 5; retry++)
                    {
                        try
                        {
                            // Making sure that if the file exists that it is deleted
                            SageNetworkLogFile.Instance.Debug($"Deleting {filePathName}");
                            File.Delete(filePathName);
                        }
                        catch (Exception ex)
                        {
                            // The logged count runs from 0 to 5 against a total of 5.
                            SageNetworkLogFile.Instance.Warning($"Unable to delete {filePathName} ({retry} of {5}).  {ex.Message}");
                            if (retry < 5)
                            {
                                Thread.Sleep(500);
                            }
                            continue;
                        }

                        break;
                    }
                }
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Create the folders if it doesn't exist.
        /// </summary>
        /// <param name="pathName">Folder path.</param>
        public static void CreateDirectory(string pathName)
        {
            if (!Directory.Exists(pathName))
            {
                SageNetworkLogFile.Instance.Debug("Creating folder " + pathName + ".");
                Directory.CreateDirectory(pathName);
            }
        }

        /// <summary>
        /// Delete directory
        /// </summary>
        /// <param name="pathName">Folder path name</param>
        /// <param name="recursive">true to recursively delete subdirectories</param>
        public static void DeleteDirectory(string pathName, bool recursive)
        {
            Task.Run(() =>
            {
                // A missing folder is a no-op. A failed non-recursive delete of a folder that is
                // not empty is retried six times and then ignored.
                if (Directory.Exists(pathName))
                {
                    int retry;
                    // in practice we shouldn't retry more than 3 times, after that special setup should be made on customer side
                    for (retry = 0; retry <= 5; retry++)
                    {
                        try
                        {
                            // Making sure that if the folder exists that it is deleted
                            SageNetworkLogFile.Instance.Debug("deleting folder " + pathName + ".");
                            Directory.Delete(pathName, recursive);
                        }
                        catch (Exception ex)
                        {
                            SageNetworkLogFile.Instance.Warning($"Unable to delete {pathName} ({retry} of {5}).  {ex.Message}");
                            if (retry < 5)
                            {
                                Thread.Sleep(500);
                            }
                            continue;
                        }

                        break;
                    }
                }
            }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Get file size in MB
        /// </summary>
        /// <param name="filePathName">The path to the file.</param>
        /// <returns>The file size in MB</returns>
        public static decimal GetFileSizeMB(string filePathName)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(filePathName);
                // A missing file gives 0 and logs an error. Other I/O errors still propagate.
                return System.Convert.ToDecimal(fileInfo.Length) / BytesInMB;
            }
            catch (FileNotFoundException)
            {
                SageNetworkLogFile.Instance.Error("Could not find " + filePathName + " to get size of file");
            }

            return decimal.Zero;
        }
    }
}
