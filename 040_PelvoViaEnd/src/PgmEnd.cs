using System;
using System.Windows.Forms;
using PelvoVia.End.Utility;
using PelvoVia.CommDl;

namespace PelvoVia.End
{
    /// <summary>
    /// Provides a factory method, GetPgmEnd, that when provided with sufficient information will return a
    /// proper application controller for this tool to use based on the flavor of the application it is 
    /// currently executing on behalf of.
    /// </summary>
    public static class PgmEnd
    {
        /// <summary>
        /// Creates the correct Application controller to perform this tools job based on the Version.ini.
        /// This version currently has two flavors: Core Trial and Quantum Trial.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static ApplicationContext GetPgmEnd(string[] args)
        {
            // A missing /ini switch gives an empty path, which the ini lookup then fails to read.
            String iniPath = CommandParameters.GetCommandLineParam(args, CommandParameters.CommandIniPathName);
            ZenvatoApp appInfo = ZenvatoApp.GetZenvatoApp(iniPath);
            if (appInfo == null)
            {
                // Also thrown when the ini file is missing or has no VERSION value.
                throw new ArgumentException("Unknown Flavor of Ledger Application found in: " + iniPath);
            }

            if (appInfo is QuantumApp)
            {
                // The controller's constructor shows its window at once, so this returns a context
                // that is already running.
                return new QuantumPgmEndController((QuantumApp)appInfo, args);
            }

            // return default of CoreTrial app.
            return new PTCorePgmEndController((CoreApp)appInfo, args);
        }
    }
}
