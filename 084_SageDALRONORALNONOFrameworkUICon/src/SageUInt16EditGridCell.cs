using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with unsigned 16 bit integer editor
    /// </summary>
    [ToolboxItem(true)]
    public class SageUInt16EditGridCell : SageUnsignedIntegerEditGridCell<UInt16, SageUInt16Edit, SageUInt16Parser>
    {
    }
}
