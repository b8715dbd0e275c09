using System;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Advisor.Hook
{
    // This class will represent what values belong to what kind.
    //
    internal class UsagePatterns
    {
        // This version of the GetUsagePatterns is used when the caller does already have the
        // UIElementQuerryInfo handle.
        internal static UsagePattern GetUsagePatterns(UIElementQueryInfo uiElement, IUnknownWindow unknownWindowHandler)
        {
            // Uses the control type already stored on the element rather than deriving it again
            // from the class name.
            return GetUsagePatterns(uiElement.Handle, uiElement.ControlLocalType, unknownWindowHandler);
        }

        // This version of the GetUsagePatterns is used when the caller has yet to get the UIElementQuery Info.
        internal static UsagePattern GetUsagePatterns(IntPtr handle, string className, IUnknownWindow unknownWindowHandler)
        {
            // Get the Control Type from the classname.
            ControlTypesCollection.ControlTypes controlType = ControlTypesCollection.GetControlTypeFromClassName(className);

            return GetUsagePatterns(handle, controlType, unknownWindowHandler);
        }

        // This version of GetUsagePatterns actually does the work 
        internal static UsagePattern GetUsagePatterns(IntPtr handle, ControlTypesCollection.ControlTypes controlType, IUnknownWindow unknownWindowHandler )
        {
            // Edit control.
            if (controlType == ControlTypesCollection.ControlTypes.edit)
            {
                return new TextUsage();
            }
            else if ((controlType == ControlTypesCollection.ControlTypes.button) || (controlType == ControlTypesCollection.ControlTypes.checkbox))
            {
                // Buttons and check boxes share the toggle pattern; a push button reads 0 from
                // BM_GETCHECK, so it reports invocations but normally no value change.
                return new ToggleUsage();
            }
            else if (controlType == ControlTypesCollection.ControlTypes.combobox)
            {
                return new SelectionUsage();
            }
            else if (controlType == ControlTypesCollection.ControlTypes.tab)
            {
                return new TabUsage();
            }
            else if (controlType == ControlTypesCollection.ControlTypes.unknown)
            {
                // Only the unknown type tries the accessibility object; an unknown window with no
                // handler, no object or no grid interface becomes UnknownUsage.
                object unknownUIAObject = null;

                if (unknownWindowHandler != null)
                {
                    IntPtr unknownIDispatch = unknownWindowHandler.GetIUnknown_WindowAccessObject(handle, String.Empty);
                    if (unknownIDispatch != IntPtr.Zero)
                    {
                        unknownUIAObject = Marshal.GetObjectForIUnknown(unknownIDispatch);
                        // The pointer is released right after wrapping; the runtime wrapper from
                        // GetObjectForIUnknown holds its own reference, so the object stays
                        // usable.
                        Marshal.Release(unknownIDispatch);
                    }
                }
                
                if ((unknownUIAObject != null) && (unknownUIAObject is IGridAccessible))
                {
                    return new GridUsage() { GridAdapter = (unknownUIAObject as IGridAccessible) };
                }
            }
            // Also reached for any control type not matched above.
            return new UnknownUsage();
        }

        public UsagePatterns()
        {
        }

        #region Supporting Structures
        public struct RefStructToPtr
        {
            public UInt32 ptr;
        };
        #endregion
    }
}
