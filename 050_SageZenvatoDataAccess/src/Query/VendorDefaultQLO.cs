using System.Text;

using Sage.Zenvato.Common;
using Sage.Zenvato.Common.Query;

using Sage.Zenvato.DataTypes;
using Sage.Zenvato.DataTypes.PropertyEnums;

using Sage.DALRONO.RALNONO.Framework.DataAccess;

namespace Sage.Zenvato.DataAccess.Query
{
    /// <summary>
    /// Summary description for VendorDefaultQLO.
    /// </summary>
    public class VendorDefaultQLO : VendorQLO
    {
        #region Public Members

        /// <summary>
        /// The lazy instance is created without a lock, so concurrent first calls may build more
        /// than one instance.
        /// </summary>
        private static VendorDefaultQLO s_instance = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        private VendorDefaultQLO() : base()
        {
        }

        #endregion

        #region Instance Property

        /// <summary>
        /// Allows access to the single instance of this class.
        /// </summary>
        public static VendorDefaultQLO Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new VendorDefaultQLO();
                }

                return s_instance;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Leaves the base vendor query without extra joins.
        /// </summary>
        protected override void AppendJoinClause(StringBuilder sql, QuerySpecification settings)
        {
            // nothing to join in this case
        }

        #endregion
    }
}
