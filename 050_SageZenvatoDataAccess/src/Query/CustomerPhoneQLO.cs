/*
 * Adjusts customer queries for phone lookups through a shared instance created on first use of
 * Instance. It adds a contact join only when the query is a union. Before the base class writes
 * the union part, it gives the union specification the main query's filters and rewrites first,
 * middle and last name filters to their join-side properties. The remapping happens only when
 * UnionSpecification is set; when it is null, the base union code runs unchanged.
 */
using System;
using System.Text;
using System.Data;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.Common.Filter;
using Sage.DALRONO.RALNONO.Framework.DataAccess;
using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.QueryEnums;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Implementation for the CustomerPhoneQLO class.
    /// </summary>
    public class CustomerPhoneQLO : CustomerQLO
    {
        #region Instance

        #region Data Members

        private static CustomerPhoneQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for Class. This method is private because we force this class to be a singleton.
        /// </summary>
        private CustomerPhoneQLO() : base() { }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static CustomerPhoneQLO Instance
        {
            get 
            {
                if (s_instance == null)
                {
                    s_instance = new CustomerPhoneQLO();
                }
                return s_instance; 
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // Non-union queries get no join text at all from this override.
            if (settings.IsUnion == true)
            {
                sql.Append(String.Format(INNER_JOIN_STATEMENT, CONTACT_TABLE,
                                        CONTACT_ALIAS,
                                        FullColumnNameFromEnum(CustomerQueryProperty.PrimaryContactGuid),
                                        FullColumnNameFromEnum(CustomerQueryProperty.ContactGuid)));
            }
            
        }

        public override void AppendUnionClause(StringBuilder sql, QuerySpecification settings, IDbCommand command)
        {
            if (settings.UnionSpecification != null)
            {
                settings.UnionSpecification.Filters = settings.Filters;
                // The foreach casts every operand to PropertyFilter, so an operand of another type
                // raises InvalidCastException here.
                foreach (PropertyFilter filter in settings.UnionSpecification.Filters.Operands)
                {
                    // Only the key changes and the comparison value is carried over. For example,
                    // a FirstName filter becomes a FirstName_Join filter with the same value, and
                    // filters on any other key are left as they are.
                    if (filter.ComparisonData.Key.CompareTo(CustomerQueryProperty.FirstName) == 0)
                    {
                        filter.SetComparisonData(CustomerQueryProperty.FirstName_Join, filter.ComparisonData.Value);
                    }
                    else if (filter.ComparisonData.Key.CompareTo(CustomerQueryProperty.LastName) == 0)
                    {
                        filter.SetComparisonData(CustomerQueryProperty.LastName_Join, filter.ComparisonData.Value);
                    }
                    else if (filter.ComparisonData.Key.CompareTo(CustomerQueryProperty.MiddleInitial) == 0)
                    {
                        filter.SetComparisonData(CustomerQueryProperty.MiddleInitial_Join, filter.ComparisonData.Value);
                    }
                    
                }
            }
            // Runs in every case, after the remapping, so the base code sees the rewritten
            // filters.
            base.AppendUnionClause(sql, settings, command);
        }

        #endregion

    }
}
