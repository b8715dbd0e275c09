using System;
using Sage.Framework.EFT.Interfaces;

namespace Sage.Framework.EFT
{
    public class EFTReceiptFactory
    {
        /// <summary>
        /// Create an IEFTReceipt instance based on the supplied configuration name.
        /// </summary>
        /// <param name="receiptPrinter">The name of the configuration to use when creating the object.</param>
        public static IEFTReceipt Create(String receiptPrinter)
        {
            ComponentConfiguration cfg = new ComponentConfiguration();

            String assemblyName = cfg.GetValue(receiptPrinter + ".Assembly");
            String typeName = cfg.GetValue(receiptPrinter + ".Type");

            if (assemblyName != null)
                return (IEFTReceipt)InterfaceFactory.CreateInterface(assemblyName, typeName, "IEFTReceipt");

            return null;
        }
    }
}
