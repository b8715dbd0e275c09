using Sage.Zenvato.Common.Query;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerAddressQLO class.
    /// </summary>
    public class CustomerAddressQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        /// <summary>
        /// Created lazily by Instance; the check and the assignment are not synchronized, so
        /// concurrent first calls can each create an instance.
        /// </summary>
        private static CustomerAddressQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerAddressQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerAddressQLO Instance
        {
            // Adds no join override, so it inherits all query behaviour of CustomerQLO unchanged.
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerAddressQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion
    }
}
