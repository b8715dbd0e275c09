using System;
using System.IO;
using System.Security.Cryptography;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;

using Sage.BusinessMonitor.Shared.Logging;

namespace Sage.BusinessMonitor.Shared
{
    /// <summary>
    /// Holds the pairing implementation that MEF imports from the assembly named in settings. The
    /// import is attempted once, when the singleton is first created.
    /// </summary>
    public class BizmonPairingController
    {
        /// <summary>
        /// Represent static singleton instance of BusinessMonitorPairingController
        /// </summary>
        private static BizmonPairingController _instance;

        /// <summary>
        /// Represent instance variable of the Business Monitor pairing DLL.
        /// </summary>
        [Import(typeof(IBusinessMonitorPairing))]
        public IBusinessMonitorPairing business_monitor_pairing;

        /// <summary>
        /// Returns static singleton instance of BusinessMonitorPairingController. If does not exist, a new instance is created.
        /// </summary>
        public static BizmonPairingController Instance
        {
            get
            {
                // The instance is kept for the process. If Compose failed, the import stays null
                // and every BusinessMonitorPairing access throws.
                if (_instance == null)
                {
                    _instance = new BizmonPairingController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns instance of the Business Monitor pairing dll, IBusinessMonitorPairing.
        /// </summary>
        public IBusinessMonitorPairing BusinessMonitorPairing
        {
            get
            {
                // Compose only logs its failures, so this is where callers first see that the
                // import is missing.
                if (business_monitor_pairing == null)
                    throw new InvalidOperationException("Import of IBusinessMonitorPairing failed.");

                return business_monitor_pairing;
            }
        }

        /// <summary>
        /// Initialize MEF.
        /// </summary>
        private BizmonPairingController()
        {
            Compose();
        }

        /// <summary>
        /// Hook in IBusinessMonitorPairing
        /// </summary>
        private void Compose()
        {
            try
            {
                string assemblyName = Shared.Settings.Default.AssemblyName;
                string containingFolder = Shared.Settings.Default.ContainingFolder;

                string currentPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string existingCurDir = Environment.CurrentDirectory;
                // The current directory is switched so GetFullPath resolves the relative
                // ContainingFolder against this assembly's folder. For example, "..\" plus
                // "Sage.Zenvato.UI.dll" points to the parent of this DLL's folder.
                Environment.CurrentDirectory = currentPath;

                string path = System.IO.Path.Combine(containingFolder, assemblyName);
                path = System.IO.Path.GetFullPath(path);

                // The process-wide current directory is restored before loading, so the host's
                // relative paths are unaffected.
                Environment.CurrentDirectory = existingCurDir;

                // AssemblyCatalog scans only that one assembly for exports.
                var businessMonitorPairingAssemblyCatalog = new AssemblyCatalog(path);

                //  then the DefaultExportProvider then will recognize the Export attributes in the BusinessMonitorPairingController class
                var container = new CompositionContainer(businessMonitorPairingAssemblyCatalog);

                // Inject and load all the plugins
                container.SatisfyImportsOnce(this);
            }
            catch (Exception ex)
            {
                Logging.BusinessMonitorTraceSource.Instance.TraceException("IBusinessMonitorPairing failed to compose", ex);
            }
        }
    }
}
