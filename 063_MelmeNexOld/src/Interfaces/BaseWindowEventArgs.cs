/*
 * Window event data: the source window element and its current value.
 */
using System;

namespace MelmeNex.Old.Interfaces
{
    public class BaseWindowEventArgs : EventArgs
    {
        public IWindowIdentification WindowElement { get; set; }

        public object CurrentValue { get; set; }
  
    }
}
