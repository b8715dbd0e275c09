using System;
using System.Xml.Serialization;

namespace MelmeNex.Core
{
    /// <summary>
    /// Used for a service to define parameters to help manage their implementation.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AdvisorVariableServiceParameter))]
    [XmlInclude(typeof(ValueServiceParameter))]
    public class ServiceParameter
    {
        /// <summary>
        /// Returns or sets the parameter name
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Used for serializing a literal service parameter.
    /// </summary>
    [Serializable]
    public class ValueServiceParameter : ServiceParameter
    {
        /// <summary>
        /// Returns or sets the parameter value
        /// </summary>
        public string Value { get; set; }
    }

    /// <summary>
    /// Used for serializing a value that needs to be resolved via the registered advisor variables.
    /// </summary>
    [Serializable]
    public class AdvisorVariableServiceParameter : ServiceParameter
    {
        /// <summary>
        /// Returns or sets the name of the advisor variable in the variable cache.
        /// </summary>
        public string VariableName { get; set; }
    }
}
