using System;
using MelmeNex.Old.Utilities;
using System.Collections.Generic;
namespace Sage.Zenvato.Advisor.Hook
{
    /// <summary>
    /// Control types supported by the Learning Guide are loaded into a Dictionary. The key is the type name (no spaces) 
    /// and the value is the ControlTypes enum.  
    /// This is used to convert the controlType string that Windows Automation gives us to our enum when creating the UIElementQueryInfo
    /// </summary>
    class ControlTypesCollection : Dictionary<string, ControlTypesCollection.ControlTypes>
    {
        /// <summary>
        /// Values start at zero with unknown, which is what a failed lookup leaves behind.
        /// </summary>
        internal enum ControlTypes : ushort
        {
            unknown = 0,
            button,
            calendar, //not supported by us but included here to make sure our load doesn't bomb
            checkbox,
            combobox,
            edit,
            list,
            pane,
            text,
            tab,
            tabitem,
        }
        private static ControlTypesCollection _collect;

        /// <summary>
        /// Keys are the enum member names, such as "tabitem", so a localized type name matches only
        /// once its spaces are removed and it is lower case.
        /// </summary>
        static ControlTypesCollection()
        {
            // Twelve slots leave room for the eleven enum members.
            _collect = new ControlTypesCollection(12);
            foreach (ControlTypes aType in Enum.GetValues(typeof(ControlTypes)))
            {
                _collect.Add(aType.ToString(), aType);
            }
        }

        private ControlTypesCollection(int initialSize) : base(initialSize)
        { }


        internal static ControlTypes GetControlType(string localizedName, string windowClass)
        {
            ControlTypes controlType = ControlTypes.unknown;
            // A pane match is not trusted; the class name gets a chance to give a more specific
            // type. The localized name must not be null, or Replace throws.
            if (_collect.TryGetValue(localizedName.Replace(" ", ""), out controlType) && controlType != ControlTypes.pane)
            {
                return controlType;
            }
            controlType = GetControlTypeFromClassName(windowClass);
            return controlType;
        }

        internal static ControlTypes GetControlTypeFromClassName(string windowClass)
        {
            switch (windowClass)
            {
                case "PICTURECHECKBOX":
                    return ControlTypes.checkbox;
                case "BITMAPBUTTON":
                    return ControlTypes.button;
                case "ABD_Folder":
                    return ControlTypes.tab;
                // A list view is reported as unknown on purpose, ahead of the substring rules
                // below.
                case "SysListView32":
                    return ControlTypes.unknown;
                default:
                    break;
            }//we're gonna try to recognize the class names

            //w are unknown so ignore letter casing
            var className = windowClass.ToUpper();
            if (className.Contains("CHECKBOX"))
            {
                return ControlTypes.checkbox;
            }
            if (className.Contains("WINDOWSFORMS"))
            {
                if (className.Contains("EDIT"))
                {
                    return ControlTypes.edit;
                }
                if (className.Contains("BUTTON"))
                {
                    return ControlTypes.button;
                }
                if (className.Contains("COMBOBOX"))
                {
                    return ControlTypes.combobox;
                }
                if (className.Contains("SYSTAB"))
                {
                    return ControlTypes.tab;
                }
            }
            // Under these prefixes, edit-like markers win over CHECK and BUTTON when a class name
            // holds several of them.
            if (className.Contains("ABD") || className.Contains("BBD") || className.Contains("PCW"))
            {
                if (className.Contains("DOLLAR") || className.Contains("EDIT") || className.Contains("QTY") || className.Contains("PRICE"))
                {
                    return ControlTypes.edit;
                }
                if (className.Contains("CHECK"))
                {
                    return ControlTypes.checkbox;
                }
                if (className.Contains("BUTTON"))
                {
                    return ControlTypes.button;
                }
            }
            return ControlTypes.unknown;
        }
    }
}
