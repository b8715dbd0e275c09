using System;
using System.IO;

namespace Sage.Zenvato.Network.DataCollector.Helpers
{
    /// <summary>
    /// Static class that provides absolute path to fix locations the component uses, example: logs folder.
    /// </summary>
    public static class Paths
    {
        /// <summary>
        /// Dat files destination folder, to place input and output files.
        /// </summary>
        public static string DatFileFolder => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Sage\\Zenvato\\Sage Network\\Data");

        /// <summary>
        /// Log file folder: [common path]\Sage\Zenvato\Sage Network\Logs
        /// </summary>
        public static string LogFilePath => Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Sage\\Zenvato\\Sage Network\\Logs");
    }
}
