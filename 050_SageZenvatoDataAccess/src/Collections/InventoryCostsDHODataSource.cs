/*
 * Supplies DHODataSource with the inventory cost item type and the data layer singleton it loads
 * through. All query handling is inherited. The parameterless constructor forwards false as async.
 */
#pragma warning disable CS0067 // We can't remove entire chunks of code generated in ADA to remove unused events.
#pragma warning disable CS1591 // We can't add comments to data access code.
namespace Sage.Zenvato.DataAccess.Collections
{
    using System;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataAccess;
    using Sage.DALRONO.RALNONO.Framework.DataAccess.Collections;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;
    
    public class InventoryCostsDHODataSource : DHODataSource
    {
        public InventoryCostsDHODataSource() : this(false)
        {
        }
        
        public InventoryCostsDHODataSource(bool async) : base(async)
        {
        }
        
        protected override Type ItemType
        {
            get
            {
                return typeof(InventoryCostsDHO);
            }
        }
        
        protected override EntityDLO DLO
        {
            get
            {
                // Every instance reads through this shared InventoryCostsDLO.
                return InventoryCostsDLO.Instance;
            }
        }
    }
}
#pragma warning restore CS1591
#pragma warning restore CS0618
