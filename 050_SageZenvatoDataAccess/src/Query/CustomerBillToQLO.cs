using System;
using System.Text;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerBillToQLO class.
    /// </summary>
    public class CustomerBillToQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        private static CustomerBillToQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerBillToQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerBillToQLO Instance
        {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerBillToQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // The AND is appended straight after the address join text, so it becomes part of that
            // join condition and keeps only addresses whose IsPayFromAddress is 0. It must follow
            // the address join and come before the contact join.
            AppendAddressJoinClause(sql, settings);
            sql.Append(String.Format(" AND {0} = 0", FullColumnNameFromEnum(CustomerQueryProperty.IsPayFromAddress)));
            AppendPrimaryContactJoinClause(sql, settings);
        }
        #endregion

    }
}
