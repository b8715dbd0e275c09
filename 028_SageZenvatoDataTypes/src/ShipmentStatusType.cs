/*
 * Shipment state is 0 Unsaved, 1 Shipped or 2 Void, with Unsaved as the default.
 */
using System;

namespace Sage.Zenvato.DataTypes
{
    public enum ShipmentStatusType
    {
        Unsaved = 0x0,
        Shipped = 0x1,
        Void = 0x2,
    }
}
