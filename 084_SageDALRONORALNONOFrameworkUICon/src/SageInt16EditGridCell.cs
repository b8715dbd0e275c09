using System;
using System.ComponentModel;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls
{
    /// <summary>
    /// Grid cell with signed 16 bit integer editor
    /// </summary>
    [ToolboxItem(true)]
    public class SageInt16EditGridCell : SageSignedIntegerEditGridCell<Int16, SageInt16Edit, SageInt16Parser>
    {
    }
}
