/*
 * Runs an external engine process for one company dataset and records what it wrote to standard
 * output and standard error. Subclasses choose the engine type and may supply a count, a date
 * range and a severity. RunEngine builds an EngineLauncher from these, waits for the process to
 * finish, and counts the run as a success only when standard error is empty. RunEngineAsync moves
 * the same blocking call onto the thread pool.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;

namespace Sage.OverDrive.Engine
{
    public abstract class OverDriveEngine
    {
		/// <summary>
		/// Both connectivity adapter constants hold the same value. Only APP_ADAPTER is passed to
		/// the launcher below.
		/// </summary>
		protected static readonly string APP_ADAPTER = "Sage.Data.Exchange.SyveVik.AppAdapter";
		protected static readonly string BACKUP_CONN_ADAPTER = "Sage.Data.Exchange.GraphExcelAPI";
		protected static readonly string DATASYNC_CONN_ADAPTER = "Sage.Data.Exchange.GraphExcelAPI";		

		protected abstract EngineType SelectedEngineType { get; }
        /// <summary>
        /// A null default means the argument is left unset on the launcher. Subclasses override
        /// these to pass real values.
        /// </summary>
        protected virtual int? Count => null;
        protected virtual DateTime? DateFrom => null;
        protected virtual DateTime? DateTo => null;
        protected virtual LogSeverity? Severity => null;
        /// <summary>
        /// Both are cleared at the start of every run. Read them only after RunEngine or
        /// RunEngineAsync has finished, or they still hold the previous run's text.
        /// </summary>
        protected string LastStandardError { get; private set; }
        protected string LastStandardOutput { get; private set; }
        protected string CompanyGuid { get; set; }
        protected string CompanyPath { get; set; }

        public OverDriveEngine(string companyGuid, string companyPath)
        {
            CompanyGuid = companyGuid;
            CompanyPath = companyPath;
        }

        /// <summary>
        /// The identifier is the company GUID, a dot, then the last folder name of the path. For
        /// example, "abc" with "C:\Data\Acme" gives "abc.Acme".
        /// </summary>
        public static string GetDataSourceIdentifier(string companyGuid, string companyPath)
        {
            return $"{companyGuid}.{new DirectoryInfo(companyPath).Name}";
        }

        /// <summary>
        /// It returns false without launching anything when there is no local data path, leaving
        /// both outputs empty. Standard output is kept only when standard error is empty, so on
        /// failure LastStandardOutput stays empty.
        /// </summary>
        public bool RunEngine(EngineOperation operation, string standardInput)
        {
            LastStandardError = string.Empty;
            LastStandardOutput = string.Empty;

            // If local key path not found, can't execute
            if (OverDriveAuthModel.HasLocalDataPath)
            {
                // Create the engine launcher
                EngineLauncher launcher = GetEngineLauncher(operation);

                // Need to manually specify the standard input 
                launcher.StandardInput = standardInput;

                //Pass along any arguments that are requested
                launcher.Arguments.Count = Count;
                launcher.Arguments.DateFrom = DateFrom;
                launcher.Arguments.DateTo = DateTo;
                launcher.Arguments.Severity = Severity;

                // We'll wait for completion to obtain output
                launcher.Launch(true);

                // Return the success of the operation
                if (string.IsNullOrEmpty(launcher.StandardError))
                {
                    LastStandardOutput = launcher.StandardOutput;

                    return true;
                }
                else
                {
                    LastStandardError = launcher.StandardError;
                }
            }

            return false;
        }

        /// <summary>
        /// This wraps the synchronous call in Task.Run, so the calling thread is not blocked while
        /// the process runs.
        /// </summary>
        public async Task<bool> RunEngineAsync(EngineOperation operation, string standardInput)
        {
            bool success = false;

            await Task.Run(() =>
            {
                success = RunEngine(operation, standardInput);
            });

            return success;
        }

        private EngineLauncher GetEngineLauncher(EngineOperation operation)
        {
            EngineLauncher launcher = new EngineLauncher(SelectedEngineType, operation, APP_ADAPTER, null);
            
            // The Dataset argument is set only when a GUID is present. In that case CompanyPath
            // must be a valid path for DirectoryInfo.
            if (string.IsNullOrEmpty(CompanyGuid) == false)
                launcher.Arguments.Dataset = GetDataSourceIdentifier(CompanyGuid, CompanyPath);

            return launcher;
        }
    }
}
