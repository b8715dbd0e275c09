/*
 * Provides a cross-process lock for one area by creating a hidden marker file under the data
 * folder and deleting it to release. A second Start on an instance that already holds the lock
 * returns true again. Any other instance finds the file and returns false.
 */
using Sage.DALRONO.RALNONO.Framework.Common;
using System;
using System.IO;

namespace Sage.Zenvato.Common
{
    public class GlobalLock
    {
        public enum Area
        {
            CompanyTiering
        }

        private String Path { get; set; }
        private bool HasLock { get; set; }
        private String FILE_EXTENSION = ".lck";

        public GlobalLock(Area area)
        {
            // Example: CompanyTiering is 0, so the path is DataPath followed directly by 0.lck,
            // with no separator inserted.
            Path = String.Format("{0}{1}{2}", ZenvatoPaths.DataPath, (int)area, FILE_EXTENSION);
            HasLock = false;
        }

        /// <summary>
        /// Returns false when the file already exists, including a file left over from a crashed
        /// holder. Nothing here removes a stale file. The create fails if the file already exists,
        /// so only one process can pass it.
        /// </summary>
        public bool Start()
        {
            if (!File.Exists(Path))
            {
                try
                {
                    using (File.Open(Path, FileMode.CreateNew))
                    {
                        // hide the file
                        FileAttributes attributes = File.GetAttributes(Path);
                        if ((attributes & FileAttributes.Hidden) != FileAttributes.Hidden)
                        {
                            File.SetAttributes(Path, attributes | FileAttributes.Hidden);
                        }
                    }
                    // Set only after the create and the hide both succeed; an exception before
                    // this point is logged and leaves the flag false.
                    HasLock = true;
                }
                catch (Exception e)
                {
                    ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Infrastructure, "Error creating global lock file: " + e.Message);
                }
            }
            return HasLock;
        }

        public void End()
        {
            if (HasLock)
            {
                if (File.Exists(Path))
                {
                    try
                    {
                        File.Delete(Path);
                        // If the delete fails, HasLock stays true, so End can be called again to
                        // retry.
                        HasLock = false;
                    }
                    catch (Exception e)
                    {
                        ZenvatoLogFile.Instance.Error(LogFile.LogCategory.Infrastructure, "Error deleting global lock file: " + e.Message);
                    }
                }
                else
                {
                    HasLock = false;
                }
            }
        }
    }
}
