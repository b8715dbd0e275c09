using System.Text;
using Sage.Zenvato.Common.Query;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerCustomFieldQLO class.
    /// </summary>
    public class CustomerCustomFieldQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        private static CustomerCustomFieldQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerCustomFieldQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerCustomFieldQLO Instance
        {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerCustomFieldQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// Left empty on purpose so that no joins are added to the customer query.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
        }
        #endregion

    }
}
