using System;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Acquirer
{
    internal class EFTAcquirerFactory
    {
        /// <summary>
        /// Creates a new instance of the acquirer based on the name that it is registered with.
        /// </summary>
        /// <param name="acquirerName">Acquirer name</param>
        /// <returns></returns>
        public static IEFTAcquirerRequestResponse Create(string acquirerName)
        {
            ComponentConfiguration configuration = new ComponentConfiguration();
            string strAssembly = configuration.GetValue(acquirerName + ".Assembly");
            string strType = configuration.GetValue(acquirerName + ".Type");

            // A missing assembly entry yields null rather than an exception; the type name is not
            // checked here.
            if (strAssembly != null)
                return (IEFTAcquirerRequestResponse)InterfaceFactory.CreateInterface(strAssembly, strType, "IEFTAcquirerRequestResponse");
            return null;

        }
    }
}
