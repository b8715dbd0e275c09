using System;
using System.Windows.Forms;

using Sage.Zenvato.Advisor.Hook.HookThreading;

using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using MelmeNex.Old.Common;


namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// This helper class will break apart a UIElementQueryInfo
    /// to help figure out what field the automation events came from.
    /// 
    /// The reason for this class is that Automation needs to spy into
    /// other app space to make sure certain controls are not dead and can
    /// be tracked on.
    /// 
    /// This is to find out if we can bullseye a TOP LEVEL window and not if the
    /// fields that are on it are supportable by tracking usage.
    /// </summary>
    public class UIElementQueryInfo
    {
        // Textpattern is the "makeup" pattern string identifier for
        // a great number of title edit boxes on Windows.
        internal const string PATTERN_TEXTPATTERN = "TEXTPATTERN";

        // Togglepattern should either be a push button or a toggle button
        // which are buttons, checkboxes and the like.
        internal const string PATTERN_TOGGLEPATTERN = "TOGGLEPATTERN";

        // Selectionitem should be a combobox, listboxview or a tab control.
        internal const string PATTERN_SELECTPATTERN = "SELECTPATTERN";

        /// <summary>
        /// Scroll has no comment of its own; it is one of the pattern names together with the three
        /// above.
        /// </summary>
        internal const string PATTERN_SCROLLPATTERN = "SCROLLPATTERN";

        private string _automationId = string.Empty;
        public string AutomationId
        {
            get { return _automationId; }
            // The stored id is the one MessagingHelper generates from the given name, not the raw
            // value, so reading it back can differ from what was assigned.
            internal set { _automationId = MessagingHelper.GenerateWindowsIdentiferFromName(value); }
        }

        private string _classname = string.Empty;
        public string ClassName
        {
            get { return _classname; }
            internal set { _classname = value;}
        }

        private ControlTypesCollection.ControlTypes _controlType;
        internal ControlTypesCollection.ControlTypes ControlLocalType 
        { 
            get { return _controlType; } 
            set { _controlType = value; } 
        }

        /// <summary>
        /// Set only by the handle constructor; the default constructor leaves it IntPtr.Zero and
        /// ClassName empty.
        /// </summary>
        internal IntPtr Handle
        {
            get;
            private set;
        }

        public UIElementQueryInfo()
        {
        }

        public UIElementQueryInfo(IntPtr handle)
        {
            Handle = handle;
            ClassName = Win32.GetWindowClassName(handle);
        }

        internal static void LoadSupportedPatterns(UIElementQueryInfo uiElement, string localizedType)
        {
            // The type depends on both the localized type name and the class name, so ClassName
            // must already be set, as the handle constructor does.
            uiElement.ControlLocalType = ControlTypesCollection.GetControlType(localizedType, uiElement.ClassName);
        }
    }
}
