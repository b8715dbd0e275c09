using System;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT.Help
{
    public class HelpFactory
    {
        /// <summary>
        /// Create an IEFTHelp instance based on the supplied name.
        /// </summary>
        /// <param name="helpName">The name of the configuration to use when creating the object.</param>
        public static IEFTHelp Create(String helpName)
        {
            ComponentConfiguration cfg = new ComponentConfiguration();

            String assemblyName = cfg.GetValue(helpName + ".Assembly");
            String typeName = cfg.GetValue(helpName + ".Type");

            if (assemblyName != null)
                return (IEFTHelp)InterfaceFactory.CreateInterface(assemblyName, typeName, "IEFTHelp");

            return null;
        }
    }
}
