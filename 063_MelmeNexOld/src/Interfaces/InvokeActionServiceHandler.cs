using System;

namespace MelmeNex.Old.Interfaces
{
    /// <summary>
    /// Defines the InvokeActionService EventArgs handler
    /// </summary>
    public delegate void InvokeActionServiceHandler(object sender, InvokeActionServiceEventArgs e);
}
