/*
 * Gives a single shared VendorQLO variant whose join step adds the address join and then the
 * employee join, both inherited from VendorQLO. Instance creates the one object on first access.
 */
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Summary description for VendorPurchaseRepQLO.
    /// </summary>
    public class VendorPurchaseRepQLO : VendorQLO
    {
        #region Public Members

        private static VendorPurchaseRepQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        private VendorPurchaseRepQLO() : base()
        {
        }

        #endregion

        #region Instance Property

        /// <summary>
        /// Allows access to the single instance of this class.
        /// </summary>
        public static VendorPurchaseRepQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new VendorPurchaseRepQLO();
                }

                return s_instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The joins are appended in this order, address before employee, so they appear in the SQL
        /// in that order.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            AppendAddressJoinClause(sql, settings);
            AppendEmployeeJoinClause(sql, settings);
        }

        #endregion
    }
}
