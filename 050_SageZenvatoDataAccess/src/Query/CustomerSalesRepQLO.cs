/*
 * Builds the join part of customer queries that need the sales rep, through a shared instance made
 * on first use of Instance. It appends an address join restricted by IsPayFromAddress = 0, then
 * the primary contact join, then an employee join, in that order.
 */
using System;
using System.Text;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerSalesRepQLO class.
    /// </summary>
    public class CustomerSalesRepQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        private static CustomerSalesRepQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerSalesRepQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerSalesRepQLO Instance
        {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerSalesRepQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            AppendAddressJoinClause(sql, settings);
            // This text has no JOIN keyword of its own, so it must follow the address join
            // directly to extend that join's condition; placed after another join, it would attach
            // to that join instead.
            sql.Append(String.Format(" AND {0} = 0", FullColumnNameFromEnum(CustomerQueryProperty.IsPayFromAddress)));
            AppendPrimaryContactJoinClause(sql, settings);
            // Matches the employee row by EmployeeGuid against EmployeeJoinGuid, using the
            // formatted table name and its alias.
            sql.Append(String.Format(INNER_JOIN_STATEMENT, DbManager.Instance.FormatTableName(EMPLOYEE_TABLE),
                                     EMPLOYEE_ALIAS,
                                     FullColumnNameFromEnum(CustomerQueryProperty.EmployeeGuid),
                                     FullColumnNameFromEnum(CustomerQueryProperty.EmployeeJoinGuid)));
        }
        #endregion

    }
}
