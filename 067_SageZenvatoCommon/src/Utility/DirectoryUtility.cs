using Sage.Zenvato.Common.Win32;
using System.Diagnostics;
using System.IO;

namespace Sage.Zenvato.Common.Utility
{
    /// <summary>
    /// Use this utility to calculate the size of a directory file groups in various directorysize units.
    /// </summary>
    /// <example>
    /// \code
    /// DirectoryInfo reportsDir = new DirectoryInfo(@"c:\data\reports");
    /// long bytesUsed = DirectoryUtility.DirectorySize(reportsDir, DirectoryUtility.DirectorySizeUnit.Bytes);  //What's that in bytes?
    /// \endcode
    /// </example>
    /// 
    public class DirectoryUtility
    {
        private static readonly double BYTES_PER_KB = 1024;
        private static readonly double BYTES_PER_MB = 1024 * 1024;
        /// <summary>
        /// All three products fit in int before widening to double; 1024 to the fourth power would
        /// overflow.
        /// </summary>
        private static readonly double BYTES_PER_GB = 1024 * 1024 * 1024;

        /// <summary>
        /// Supported Units: Bytes, Kilobytes, Megabytes and Gigabytes
        /// </summary>
        public enum DirectorySizeUnit { Bytes, Kilobytes, Megabytes, Gigabytes };

        /// <summary>
        /// Determines the cumulative size of a folder and all of its subfolders and files.
        /// </summary>
        /// <param name="directoryInfo">Folder to examine.</param>
        /// <param name="unit">Units to represent output.</param>
        /// <returns>Size of directoryInfo and subfolders and files in requested unit.</returns>
        public static long DirectorySize(DirectoryInfo directoryInfo, DirectorySizeUnit unit)
        {
            double unitConversion;

            switch (unit)
            {
                case DirectorySizeUnit.Kilobytes:
                    unitConversion = BYTES_PER_KB;
                    break;
                case DirectorySizeUnit.Megabytes:
                    unitConversion = BYTES_PER_MB;
                    break;
                case DirectorySizeUnit.Gigabytes:
                    unitConversion = BYTES_PER_GB;
                    break;

                default:
                    // Any unlisted enum value, including an out-of-range cast, falls back to
                    // bytes.
                    unitConversion = 1;  // Bytes
                    break;
            }

            // For example, 1536 bytes in Kilobytes gives 1.5 here, and Math.Round then returns 2.
            double directorySizeInBytesRaw = DirectorySize(directoryInfo, unitConversion);
            // Math.Round uses banker's rounding, so 2.5 units becomes 2 and 3.5 becomes 4.
            double directorySizeInBytesRounded = System.Math.Round(directorySizeInBytesRaw);

            return (long)directorySizeInBytesRounded;
        }

        /// <summary>
        /// Recursively adds up the sizes of the files in a folder and its subfolders.
        /// </summary>
        /// <param name="directoryInfo">Folder to examine.</param>
        /// <param name="unitConversion">Number of bytes per output unit.</param>
        /// <returns>Cumulative size in the requested unit.</returns>
        private static double DirectorySize(DirectoryInfo directoryInfo, double unitConversion)
        {
            // A missing folder counts as zero rather than throwing, and so does a subfolder
            // removed mid-walk.
            if (!directoryInfo.Exists)
            {
                // Early exit
                return 0;
            }

            double runningSize = 0;

            // Process all of the files in the current directory to dtermine the size of each file.
            foreach (FileInfo thisFile in directoryInfo.GetFiles())
            {
                // Each file is converted before summing, so rounding happens only once at the end
                // on the total, not per file.
                runningSize += thisFile.Length / unitConversion;
            }

            // Iterate through sub-directories recursively.
            foreach (DirectoryInfo thisDiretoryInfo in directoryInfo.GetDirectories())
            {
                // Recursion depth follows folder nesting; GetFiles and GetDirectories throw on
                // folders the caller cannot read, which aborts the whole total.
                runningSize += DirectorySize(thisDiretoryInfo, unitConversion);
            }
            return runningSize;
        }
    }
}
