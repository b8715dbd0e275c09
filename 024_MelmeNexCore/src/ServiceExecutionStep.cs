using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelmeNex.Core
{
    /// <summary>
    /// Holds information about the input/output for service execution step
    /// </summary>
    [Serializable]
    public class ServiceExecutionStep
    {
        /// <summary>
        /// Classification for the service
        /// </summary>
        public string ServiceClassification;

        /// <summary>
        /// input parameters for the service
        /// </summary>
        public List<ServiceParameter> InputParameters;

        /// <summary>
        /// output parameters for the service
        /// </summary>
        public List<ServiceParameter> OutputParameters;

    }

}
