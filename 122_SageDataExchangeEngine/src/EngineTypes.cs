using System;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>The engines the core engine holds, by the name given with -engine.</summary>
    public enum EngineType
    {
        /// <summary>Reads an application's data out (export, package build).</summary>
        SourceEngine,
        /// <summary>Writes data into an application (import).</summary>
        TargetEngine,
        /// <summary>Reads the engine's own run log.</summary>
        EventLog,
        /// <summary>Reads and writes the engine's settings.</summary>
        ConfigurationUtil,
    }

    /// <summary>What an engine is asked to do (-operation); the name of the engine method that does it.</summary>
    public enum EngineOperation
    {
        Export,
        Import,
        Build,
        GetData,
        Retrieve,
        ReadSettings,
        UpdateSettings,
    }

    public enum JobType
    {
        /// <summary>Moves data between an application and a package or connection.</summary>
        Data,
        /// <summary>Reads something and gives it on standard output.</summary>
        Query,
        /// <summary>Reads or changes settings.</summary>
        Configuration,
    }

    /// <summary>Marks an engine method as an operation and says how its run is reported.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class EngineJobAttribute : Attribute
    {
        public EngineJobAttribute(JobType jobType)
        {
            JobType = jobType;
        }

        public JobType JobType { get; private set; }
        /// <summary>No log entry for a successful run (runs that only read).</summary>
        public bool NoLogSuccess { get; set; }
        /// <summary>The result goes to standard output as it is, for scripts.</summary>
        public bool WriteResultToStandardOutput { get; set; }
    }
}
