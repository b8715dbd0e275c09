using System;
using System.Collections.Generic;
using System.IO;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>
    /// Builds the value of an engine operation's parameter from the command line: adapters are
    /// loaded by the names given, the package is opened (a Build makes a new one), standard input
    /// and output are the process's own, filters come from their switches. Null means "not given".
    /// </summary>
    public class InternalEngineParameterFactory
    {
        private readonly DataExchangeCoreEngine _coreEngine;
        private readonly EngineCommandLineArgs _args;

        public InternalEngineParameterFactory(DataExchangeCoreEngine coreEngine, EngineCommandLineArgs args)
        {
            _coreEngine = coreEngine;
            _args = args;
        }

        public object CreateParameterValue(InternalEngineParameter parameter, IEnumerable<InternalEngineParameter> allParameters, JobType jobType)
        {
            Type type = parameter.Type;
            if (type == typeof(IAppAdapter))
                return _args.AppAdapter == null ? null : _coreEngine.LoadAppAdapter(_args.AppAdapter);
            if (type == typeof(EnginePackage))
            {
                if (_args.Package == null)
                    return null;
                return _args.Operation == EngineOperation.Build || _args.Operation == EngineOperation.Export
                    ? EnginePackage.Create(_args.Package)
                    : EnginePackage.Open(_args.Package);
            }
            if (type == typeof(ILogWriter))
                return _coreEngine.GetService<ILogWriter>();
            if (type == typeof(SQLiteStorage))
                return _coreEngine.GetService<SQLiteStorage>();
            if (type == typeof(TextReader))
                return Console.In;
            if (type == typeof(TextWriter))
                return Console.Out;

            switch (parameter.Name.ToLowerInvariant())
            {
                case "dataset": return _args.Dataset;
                case "appadapter": return _args.AppAdapter;
                case "connectivityadapter": return _args.ConnectivityAdapter;
                case "count": return _args.Count;
                case "datefrom": return _args.DateFrom;
                case "dateto": return _args.DateTo;
                case "severity": return _args.Severity;
            }
            return null;
        }
    }
}
