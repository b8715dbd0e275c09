/*
 * Gives a single shared VendorQLO variant whose join step adds only the address join inherited
 * from VendorQLO. The private constructor and the lazily created Instance make every caller share
 * one object.
 */
using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Summary description for VendorAddressQLO.
    /// </summary>
    public class VendorAddressQLO : VendorQLO
    {
        #region Public Members

        private static VendorAddressQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        private VendorAddressQLO() : base()
        {
        }

        #endregion

        #region Instance Property

        /// <summary>
        /// Allows access to the single instance of this class.
        /// </summary>
        public static VendorAddressQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new VendorAddressQLO();
                }

                return s_instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Replaces the base join step with the address join alone.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            AppendAddressJoinClause(sql, settings);
        }

        #endregion
    }
}
