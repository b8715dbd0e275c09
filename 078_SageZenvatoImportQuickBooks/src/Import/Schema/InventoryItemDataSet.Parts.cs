using System;

namespace Sage.DALRONO.RALNONO.Import.Intuit.QuickBooks.Schema
{
    public partial class InventoryItemDataSet
    {
        public partial class InventoryItemRow
        {
            /// <summary>Keys of a group's or assembly's members ("PartItems", separated by '|').</summary>
            public string[] ArrayPartItems => Split(PartItems);

            /// <summary>Quantities of those members ("PartQty", separated by '|'; empty where not given).</summary>
            public string[] ArrayPartQty => Split(PartQty);

            private static string[] Split(string value) =>
                value.Length == 0 ? new string[0] : value.Split('|');
        }
    }
}
