/*
 * Builds the join part of customer queries for contact rows. A single shared instance is created
 * on first use of Instance and reused afterwards. It overrides AppendJoinClause so the SQL built
 * by the CustomerQLO base gets a contact join followed by an address join, in that order.
 */
using System;
using System.Text;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes.QueryEnums;
using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerContactQLO class.
    /// </summary>
    public class CustomerContactQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        /// <summary>
        /// Holds the one instance that Instance hands out; it stays null until the first read.
        /// </summary>
        private static CustomerContactQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerContactQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerContactQLO Instance
        {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerContactQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// Appends both joins straight to sql without calling the base version, so only these two
        /// joins are written; settings is not read.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            sql.Append(String.Format(INNER_JOIN_STATEMENT, DbManager.Instance.FormatTableName(CONTACT_TABLE),
                                     CONTACT_ALIAS,
                                     FullColumnNameFromEnum(CustomerQueryProperty.PrimaryContactGuid),
                                     FullColumnNameFromEnum(CustomerQueryProperty.ContactGuid)));

            // Comes after the contact join. Each join is filled from the formatted table name, its
            // alias and the pair of columns to match.
            sql.Append(String.Format(INNER_JOIN_STATEMENT, DbManager.Instance.FormatTableName(ADDRESS_TABLE),
                                     ADDRESS_ALIAS,
                                     FullColumnNameFromEnum(CustomerQueryProperty.AddressGuid),
                                     FullColumnNameFromEnum(CustomerQueryProperty.AddressJoinGuid)));
        }
        #endregion

    }
}
