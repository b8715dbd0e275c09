/*
 * Starts the target program from this assembly's own folder unless a copy from that same folder is
 * already running. Detection first filters all processes by name, then compares each match's
 * main-module directory with this assembly's directory. Processes whose module path cannot be read
 * never count as a match. When no match is found, the program is launched through the shell with
 * empty arguments.
 */
using System.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Sage.Zenvato.ProtocolHandler.Helpers
{
    internal static class OpenCompanyHelper
    {
        private const string ProgramName = "welvivio.exe";
        /// <summary>
        /// Directory of this assembly, used both to find the executable and to recognise running
        /// copies of it.
        /// </summary>
        static readonly string m_binPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        #region Private methods
        private static string ProcessName
        {
            get
            {
                // Process.ProcessName has no extension, so ".exe" is stripped before comparing.
                return Path.GetFileNameWithoutExtension(ProgramName);
            }
        }

        private static bool IsZenvatoRunning
        {
            get
            {
                // A same-named process started from another folder does not count, because its
                // module directory differs from m_binPath.
                return Process.GetProcesses()
                    .Where(p => string.Equals(ProcessName, p.ProcessName, StringComparison.InvariantCultureIgnoreCase))
                    .ToArray().Any(p => string.Equals(m_binPath, Path.GetDirectoryName(GetModuleFileName(p)), StringComparison.InvariantCultureIgnoreCase));
            }
        }

        /// <summary>
        /// Reading MainModule can throw for processes this one cannot inspect or that have already
        /// exited. Null is returned in those cases, so the directory comparison simply fails.
        /// </summary>
        private static string GetModuleFileName(Process p)
        {
            try
            {
                return p.MainModule.FileName;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Returns without doing anything when a matching process is already running.
        /// </summary>
        public static void OpenCompanyInZenvato(Guid businessId)
        {
            if (!IsZenvatoRunning)
            {
                StartProcess(ProgramName, string.Empty);
            }
        }

        private static void StartProcess(string exeName, string arguments)
        {
            Process process = new Process();
            // Resolved against the assembly folder, not the current directory. The working
            // directory, by contrast, is inherited from this process.
            process.StartInfo.FileName = Path.Combine(m_binPath, exeName);
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.WorkingDirectory = Environment.CurrentDirectory;
            process.StartInfo.Verb = "open";
            process.StartInfo.Arguments = arguments;
            process.EnableRaisingEvents = false;
            process.Start();
        }
        #endregion
    }
}
