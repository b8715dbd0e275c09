using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Engine.Engines;
using Sage.Data.Exchange.Model;

namespace Sage.Data.Exchange
{
    /// <summary>
    /// The engine core: holds the engines by name (EngineType), the services they use (the store,
    /// the log writer) and loads adapters by name from the program's folder.
    /// </summary>
    public class DataExchangeCoreEngine : IDisposable
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public DataExchangeCoreEngine()
        {
            var storage = SQLiteStorage.GetInstance();
            _services[typeof(SQLiteStorage)] = storage;
            _services[typeof(ILogWriter)] = new DbLogWriter(null, storage);
        }

        /// <summary>The engine of that name (any case), ready to run; null when there is none.</summary>
        public object GetInitialisedEngine(string engineName)
        {
            EngineType type;
            if (string.IsNullOrEmpty(engineName) || !Enum.TryParse(engineName, true, out type) || !Enum.IsDefined(typeof(EngineType), type))
                return null;
            switch (type)
            {
                case EngineType.SourceEngine: return new SourceEngine(this);
                case EngineType.TargetEngine: return new TargetEngine(this);
                case EngineType.EventLog: return new EventLogEngine((DbLogWriter)GetService<ILogWriter>());
                default: return new ConfigurationUtilEngine(GetService<SQLiteStorage>());
            }
        }

        public T GetService<T>() where T : class
        {
            object service;
            return _services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        /// <summary>
        /// An application adapter by its name: either the full name of a type, in the assembly
        /// named by the longest leading part of the name that has a file in the program's folder
        /// ("Sage.Data.Exchange.SyveVik.AppAdapter" in Sage.Data.Exchange.SyveVik.dll), or the name
        /// of an assembly that holds one adapter type.
        /// </summary>
        public IAppAdapter LoadAppAdapter(string name)
        {
            // The program's folder: in the shadow-copying domain the assemblies themselves are loaded from the cache.
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string assemblyName = name;
            while (!string.IsNullOrEmpty(assemblyName) && !File.Exists(Path.Combine(folder, assemblyName + ".dll")))
            {
                int dot = assemblyName.LastIndexOf('.');
                assemblyName = dot < 0 ? null : assemblyName.Substring(0, dot);
            }
            if (assemblyName == null)
                throw new ApplicationCodeException(string.Format("The adapter '{0}' was not found.", name), "AdapterNotFound");

            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, assemblyName + ".dll"));
            Type type = assemblyName == name
                ? assembly.GetTypes().FirstOrDefault(t => typeof(IAppAdapter).IsAssignableFrom(t) && !t.IsAbstract)
                : assembly.GetType(name);
            if (type == null || !typeof(IAppAdapter).IsAssignableFrom(type))
                throw new ApplicationCodeException(string.Format("The adapter '{0}' was not found.", name), "AdapterNotFound");
            return (IAppAdapter)Activator.CreateInstance(type);
        }

        public void Dispose()
        {
            _services.Clear();
        }
    }
}
