using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with signed 32 bit integer editor 
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt32EditGridCell : SageSignedIntegerEditGridCell<Int32, SageInt32Edit, SageInt32Parser>
    {
    }
}
