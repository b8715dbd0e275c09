using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>
    /// The engine's command line: switches "-name:value" (or "/name:value"), names in any case:
    /// engine, operation, appadapter, connectivityadapter, package, dataset, logs (log files,
    /// separated by ';'), count, datefrom, dateto, severity, runmonitoredchild; createShadowCopy and
    /// suppressShadowCopy belong to the client. Without -engine the engine named in the package is
    /// used; without -operation a package is imported.
    /// </summary>
    public class EngineCommandLineArgs
    {
        public EngineCommandLineArgs(string[] args)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string arg in args ?? new string[0])
            {
                if (arg.Length < 2 || (arg[0] != '-' && arg[0] != '/'))
                    throw new ArgumentException(string.Format("Unexpected argument '{0}'.", arg));
                int colon = arg.IndexOf(':');
                string name = colon < 0 ? arg.Substring(1) : arg.Substring(1, colon - 1);
                values[name] = colon < 0 ? "true" : arg.Substring(colon + 1);
            }

            string value;
            foreach (string name in values.Keys)
            {
                if (!Known.Contains(name, StringComparer.OrdinalIgnoreCase))
                    throw new ArgumentException(string.Format("Unknown switch '{0}'.", name));
            }

            Package = Get(values, "package");
            AppAdapter = Get(values, "appadapter");
            ConnectivityAdapter = Get(values, "connectivityadapter");
            Dataset = Get(values, "dataset");
            Logs = (Get(values, "logs") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            EngineType = Get(values, "engine");
            if (string.IsNullOrEmpty(EngineType))
            {
                if (string.IsNullOrEmpty(Package) || !System.IO.File.Exists(Package))
                    throw new ArgumentException("No engine given, and no package file to take it from.");
                EngineType = EnginePackage.ReadManifest(Package).EngineType;
            }

            value = Get(values, "operation");
            Operation = value == null ? EngineOperation.Import : (EngineOperation)Enum.Parse(typeof(EngineOperation), value, true);

            if ((value = Get(values, "count")) != null)
                Count = int.Parse(value, CultureInfo.InvariantCulture);
            if ((value = Get(values, "datefrom")) != null)
                DateFrom = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if ((value = Get(values, "dateto")) != null)
                DateTo = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if ((value = Get(values, "severity")) != null)
                Severity = (LogSeverity)Enum.Parse(typeof(LogSeverity), value, true);
            if ((value = Get(values, "runmonitoredchild")) != null)
                RunMonitoredChild = bool.Parse(value);
        }

        private static readonly string[] Known =
        {
            "engine", "operation", "appadapter", "connectivityadapter", "package", "dataset", "logs",
            "count", "datefrom", "dateto", "severity", "runmonitoredchild", "createShadowCopy", "suppressShadowCopy",
        };

        private static string Get(Dictionary<string, string> values, string name)
        {
            string value;
            return values.TryGetValue(name, out value) && value.Length > 0 ? value : null;
        }

        public string EngineType { get; private set; }
        public EngineOperation Operation { get; private set; }
        public string AppAdapter { get; private set; }
        public string ConnectivityAdapter { get; private set; }
        public string Package { get; private set; }
        public string Dataset { get; private set; }
        public string[] Logs { get; private set; }
        public int? Count { get; private set; }
        public DateTime? DateFrom { get; private set; }
        public DateTime? DateTo { get; private set; }
        public LogSeverity? Severity { get; private set; }
        public bool RunMonitoredChild { get; private set; }
    }
}
