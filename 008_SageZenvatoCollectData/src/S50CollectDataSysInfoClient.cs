using System.CodeDom.Compiler;
using System.Diagnostics;

using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Sage.Zenvato.CollectData
{
    [DebuggerStepThrough]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class S50CollectDataSysInfoClient : ClientBase<IS50CollectDataSysInfo>, IS50CollectDataSysInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="S50CollectDataSysInfoClient"/> class.
        /// </summary>
        public S50CollectDataSysInfoClient()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S50CollectDataSysInfoClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        public S50CollectDataSysInfoClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S50CollectDataSysInfoClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public S50CollectDataSysInfoClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S50CollectDataSysInfoClient"/> class.
        /// </summary>
        /// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public S50CollectDataSysInfoClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="S50CollectDataSysInfoClient"/> class.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="remoteAddress">The remote address.</param>
        public S50CollectDataSysInfoClient(Binding binding, EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public string GetServerTime()
        {
            return base.Channel.GetServerTime();
        }
    }
}
