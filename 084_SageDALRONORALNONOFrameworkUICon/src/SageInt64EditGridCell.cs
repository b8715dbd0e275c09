using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with signed 64 bit integer editor 
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt64EditGridCell : SageSignedIntegerEditGridCell<Int64, SageInt64Edit, SageInt64Parser>
    {
    }
}
