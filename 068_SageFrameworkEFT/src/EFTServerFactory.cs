using System;
using Sage.Framework.EFT.Interfaces;
using System.Reflection;
using Sage.Framework.EFT;

namespace Sage.Framework.EFT
{
    public class EFTServerFactory
    {
        /// <summary>
        /// Create an IEFTRequestResponse instance based on the supplied configuration name.
        /// </summary>
        /// <param name="server">The name of the configuration to use when creating the object.</param>
        public static IEFTRequestResponse Create(String server)
        {
            ComponentConfiguration cfg = new ComponentConfiguration();

            String assemblyName = cfg.GetValue(server + ".Assembly");
            String typeName = cfg.GetValue(server + ".Type");

            if (assemblyName != null)
                return (IEFTRequestResponse)InterfaceFactory.CreateInterface(assemblyName, typeName, "IEFTRequestResponse");

            return null;
        }
    }
}
