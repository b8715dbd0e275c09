using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>The switches a launched engine run gets beside its engine, operation and adapter.</summary>
    public class EngineLauncherArguments
    {
        public string ConnectivityAdapter { get; set; }
        public string Dataset { get; set; }
        public int? Count { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public LogSeverity? Severity { get; set; }
        public bool RunMonitoredChild { get; set; } = true;
    }

    /// <summary>
    /// Runs the engine client (Sage.Data.Exchange.Client.exe, beside this assembly) for one
    /// operation in a process of its own, handing it standard input and keeping its standard
    /// output and error.
    /// </summary>
    public class EngineLauncher
    {
        public const string ClientFileName = "Sage.Data.Exchange.Client.exe";

        public EngineLauncher(EngineType engineType, EngineOperation operation, string appAdapter, string connectivityAdapter = null)
        {
            EngineType = engineType;
            Operation = operation;
            AppAdapter = appAdapter;
            Arguments = new EngineLauncherArguments { ConnectivityAdapter = connectivityAdapter };
        }

        public EngineType EngineType { get; private set; }
        public EngineOperation Operation { get; private set; }
        public string AppAdapter { get; private set; }
        public EngineLauncherArguments Arguments { get; private set; }
        public string StandardInput { get; set; }
        public string StandardOutput { get; private set; }
        public string StandardError { get; private set; }
        public int? ExitCode { get; private set; }

        public string GetCommandLine()
        {
            var sb = new StringBuilder();
            Add(sb, "engine", EngineType.ToString());
            Add(sb, "operation", Operation.ToString());
            Add(sb, "appadapter", AppAdapter);
            Add(sb, "connectivityadapter", Arguments.ConnectivityAdapter);
            Add(sb, "dataset", Arguments.Dataset);
            Add(sb, "count", Arguments.Count == null ? null : Arguments.Count.Value.ToString(CultureInfo.InvariantCulture));
            Add(sb, "datefrom", Arguments.DateFrom == null ? null : Arguments.DateFrom.Value.ToString("o", CultureInfo.InvariantCulture));
            Add(sb, "dateto", Arguments.DateTo == null ? null : Arguments.DateTo.Value.ToString("o", CultureInfo.InvariantCulture));
            Add(sb, "severity", Arguments.Severity == null ? null : Arguments.Severity.Value.ToString());
            Add(sb, "runmonitoredchild", Arguments.RunMonitoredChild ? null : "false");
            return sb.ToString().TrimEnd();
        }

        private static void Add(StringBuilder sb, string name, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            string arg = "-" + name + ":" + value;
            sb.Append(arg.Contains(" ") ? "\"" + arg + "\"" : arg).Append(' ');
        }

        /// <summary>Starts the run; with wait, returns when it has ended and its output is kept.</summary>
        public void Launch(bool wait)
        {
            string folder = Path.GetDirectoryName(typeof(EngineLauncher).Assembly.Location);
            var process = new Process
            {
                StartInfo = new ProcessStartInfo(Path.Combine(folder, ClientFileName), GetCommandLine())
                {
                    WorkingDirectory = folder,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                },
            };
            process.Start();
            Task<string> output = process.StandardOutput.ReadToEndAsync();
            Task<string> error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(StandardInput ?? string.Empty);
            process.StandardInput.Close();
            if (!wait)
                return;
            process.WaitForExit();
            StandardOutput = output.Result;
            StandardError = error.Result;
            ExitCode = process.ExitCode;
            process.Dispose();
        }

        /// <summary>The configuration kept for a connectivity adapter (JSON), null when none is kept.</summary>
        public static string GetConnectivityAdapterConfigAsJson(string connectivityAdapterId)
        {
            return SQLiteStorage.GetInstance().GetValue("AdapterConfig:" + connectivityAdapterId);
        }

        public static void SetConnectivityAdapterConfigAsJson(string connectivityAdapterId, string json)
        {
            SQLiteStorage.GetInstance().SetValue("AdapterConfig:" + connectivityAdapterId, json);
        }
    }
}
