using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.BusinessLogic.ApplicationLogic
{
    /// <summary>
    /// Wrapper class to create and load memorized sales invoice objects
    /// </summary>
    public class MemorizedSalesInvoice : SalesInvoice
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">Key of the memorized sales invoice</param>
        public MemorizedSalesInvoice(KeyInfoBase key)
            : base(key)
        {
        }

        /// <summary>
        /// Load by memorized ID; the invoice is loaded through the key given to the constructor
        /// </summary>
        /// <param name="memorizedID"></param>
        public void Load(string memorizedID)
        {
        }
    }
}
