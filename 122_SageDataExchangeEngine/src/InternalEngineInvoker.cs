using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sage.Data.Exchange.Engine
{
    /// <summary>One parameter of an engine operation.</summary>
    public class InternalEngineParameter
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public bool IsOptional { get; set; }
    }

    /// <summary>
    /// Calls the engine method named by the operation (any case) with the parameter values built
    /// for it; how the run is reported comes from the method's EngineJob attribute.
    /// </summary>
    public class InternalEngineInvoker
    {
        private readonly object _engine;
        private readonly MethodInfo _method;

        public InternalEngineInvoker(object engine, string operation)
        {
            _engine = engine;
            _method = engine.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => string.Equals(m.Name, operation, StringComparison.OrdinalIgnoreCase) && m.IsDefined(typeof(EngineJobAttribute), false));
            if (_method == null)
                throw new ArgumentException(string.Format("The engine '{0}' has no operation '{1}'.", engine.GetType().Name, operation));

            var job = (EngineJobAttribute)_method.GetCustomAttributes(typeof(EngineJobAttribute), false)[0];
            JobType = job.JobType;
            NoLogSuccess = job.NoLogSuccess;
            WriteResultToStandardOutput = job.WriteResultToStandardOutput;
            Parameters = _method.GetParameters()
                .Select(p => new InternalEngineParameter { Name = p.Name, Type = p.ParameterType, IsOptional = p.IsOptional })
                .ToList();
        }

        public IList<InternalEngineParameter> Parameters { get; private set; }
        public JobType JobType { get; private set; }
        public bool NoLogSuccess { get; private set; }
        public bool WriteResultToStandardOutput { get; private set; }

        /// <summary>
        /// Values missing from the dictionary are an error unless the parameter is optional. A
        /// failure inside the operation comes out as a TargetInvocationException.
        /// </summary>
        public object Invoke(Dictionary<string, object> parameterValues)
        {
            var parameters = _method.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object value;
                if (parameterValues.TryGetValue(parameters[i].Name, out value))
                    values[i] = value;
                else if (parameters[i].IsOptional)
                    values[i] = parameters[i].DefaultValue;
                else
                    throw new ArgumentException(string.Format("The operation '{0}' needs a value for '{1}'.", _method.Name, parameters[i].Name));
            }
            return _method.Invoke(_engine, values);
        }
    }
}
