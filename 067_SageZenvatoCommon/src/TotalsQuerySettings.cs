using System;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// Settings for the totals queries of one customer, vendor or item (050's TotalsExecutor,
    /// VendorTotalsExecutor, InventoryTotalsQueryExecutor): the record whose totals are wanted and
    /// one customization per totals line.
    /// </summary>
    public class TotalsQuerySettings : QuerySettings
    {
        public int RecordNumber { get; set; }

        public TotalCustomizationInfoCollection CustomizationSettings { get; set; }
    }
}
