using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with unsigned 32 bit integer editor 
    /// </summary>
    [ToolboxItem(true)]
    public class SageUInt32EditGridCell : SageUnsignedIntegerEditGridCell<UInt32, SageUInt32Edit, SageUInt32Parser>
    {
    }
}
