/*
 * Maps InventoryItemType values to localized display strings looked up by resource key, and caches
 * the full set in an array built on first access.
 */
namespace Sage.Zenvato.Common
{
    using System;
    using DataTypes;

    public static class ItemClassTypes
    {
        private static string[] s_itemClassTypes;

        public static string GetString( InventoryItemType itemClass )
        {
            // For a member named X, the key is "Inventory.ItemClass.X".
            return ResourceManager.Instance.GetString( "Inventory.ItemClass." + itemClass.ToString() );
        }

        public static string[] All
        {
            get
            {
                // The strings are looked up only once, so later calls return the results of the
                // first lookup.
                if( Common.ItemClassTypes.s_itemClassTypes == null )
                {
                    Array values = System.Enum.GetValues( typeof( InventoryItemType ) );

                    Common.ItemClassTypes.s_itemClassTypes = new string[ values.Length ];

                    foreach( InventoryItemType value in values )
                    {
                        // Each string is stored at the member's integer value. The enum's values
                        // must therefore run from 0 to count minus 1, or this index goes out of
                        // range.
                        Common.ItemClassTypes.s_itemClassTypes[ (int)value ] = Common.ItemClassTypes.GetString( value );
                    }
                }
                return Common.ItemClassTypes.s_itemClassTypes;
            }
        }
    }
}
