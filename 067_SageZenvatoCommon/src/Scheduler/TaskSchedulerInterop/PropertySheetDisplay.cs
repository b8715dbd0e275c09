/*
 * Declares two native entry points: PropertySheet from comctl32, which takes a header structure by
 * reference, and CoCreateInstance from ole32, which hands back a COM object through an out
 * parameter.
 */
using System;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Common.Scheduler.TaskSchedulerInterop
{
    class PropertySheetDisplay
    {
        [DllImport("comctl32.dll")]
        public static extern int PropertySheet([In, MarshalAs(UnmanagedType.Struct)] ref PropSheetHeader psh);  
        
        [DllImport("ole32.Dll")]  
        internal static extern uint CoCreateInstance(  
            ref Guid clsid,  
            [MarshalAs(UnmanagedType.IUnknown)] object inner,  
            UInt32 context,  
            ref Guid uuid,  
            [MarshalAs(UnmanagedType.IUnknown)] out object rReturnedComObject);
    }
}
