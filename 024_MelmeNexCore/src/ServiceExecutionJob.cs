using System;
using System.Collections.Generic;

namespace MelmeNex.Core
{
    /// <summary>
    /// A job made of a list of service execution steps.
    /// </summary>
    [Serializable]
    public class ServiceExecutionJob
    {
        /// <summary>
        /// A public field with no initializer, so it is null until a caller assigns it.
        /// </summary>
        public List<ServiceExecutionStep> Steps;
    }
}
