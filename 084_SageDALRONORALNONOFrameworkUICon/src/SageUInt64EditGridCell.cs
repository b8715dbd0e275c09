using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with unsigned 64 bit integer editor 
    /// </summary>
    [ToolboxItem(true)]
    public class SageUInt64EditGridCell : SageUnsignedIntegerEditGridCell<UInt64, SageUInt64Edit, SageUInt64Parser>
    {
    }
}
