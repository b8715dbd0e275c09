/*
 * Wraps a native window handle and answers the questions identification asks about it: whether it
 * is top-level, which accessibility role it has, which field id it carries and which window is its
 * top-level ancestor. WinForms controls in this process are recognized through Control.FromHandle
 * and described by their managed data. Other windows are described through Win32 calls and
 * IAccessible.
 */
using System;
using System.Collections.Generic;
using MelmeNex.Shared;
using System.Windows.Forms;

namespace MelmeNex.ResourceIdentityProvider
{
    public class WinEntity32 : WinEntity
    {
        /// <summary>
        /// Control.FromHandle yields null for a handle with no WinForms control in this process,
        /// which makes IsWinForm false. This constructor leaves IsTopWindow null, and MakeEntity32
        /// fills it in.
        /// </summary>
        public WinEntity32(IntPtr hwnd)
        {
            this.Hwnd = hwnd;
            this.FormControl = Control.FromHandle(hwnd);
        }
        
        public override Techkind WindowTechnology
        {
            get { return Techkind.Win32; }
        }

        /// <summary>
        /// The handle as a decimal string; WindowIdent joins these strings to form its keys.
        /// </summary>
        public override string Key
        {
            get { return Hwnd.ToString(); }
        }

        internal IntPtr Hwnd
        {
            get;
            private set;
        }

        internal Control FormControl
        {
            get;
            private set;
        }

        public bool IsWinForm
        {
            get
            {
                return (FormControl != null);
            }
        }

        internal static WinEntity32 MakeEntity32(IntPtr hwnd)
        {
            WinEntity32 w32Entity = new WinEntity32(hwnd);
            w32Entity.IsTopWindow = Win32Internal.IsTopmostWindow(w32Entity.Hwnd);
            return w32Entity;
        }

        /// <summary>
        /// Uses the WinForms accessibility object when the handle is a WinForms control; otherwise
        /// it uses the client object's IAccessible with child id 0, meaning the object itself.
        /// Text, ComboBox, List and CheckButton map to the matching role strings, and any other
        /// role, or none, gives DEFAULT_CONTROL.
        /// </summary>
        internal string GetRoleViaAccessibility(IntPtr hwnd)
        {
            object accRole = null;

            Control formControl = Control.FromHandle(hwnd);

            if (formControl != null)
            {
                System.Windows.Forms.AccessibleObject aCont = null;

                aCont = formControl.AccessibilityObject;

                if (aCont != null)
                {
                    accRole = aCont.Role;
                }
            }
            else
            {
                Accessibility.IAccessible pIAcc = null;
                Win32Internal.GetIAccessibilty(hwnd, Win32Internal.OBJID.CLIENT, out pIAcc);
                
                if (pIAcc != null)
                {
                    int varChildId = 0;

                    accRole = pIAcc.get_accRole(varChildId);
                }
            }

            string roleName = WindowRoles.DEFAULT_CONTROL;

            // If no role was found, accRole is still null and the default role name is kept.
            switch (accRole == null ? AccessibleRole.Default : (System.Windows.Forms.AccessibleRole)accRole)
            {
                case AccessibleRole.Text:
                    roleName = WindowRoles.TEXTBOX;
                    break;

                case AccessibleRole.ComboBox:
                    roleName = WindowRoles.COMBOBOX;
                    break;

                case AccessibleRole.List:
                    roleName = WindowRoles.LISTBOX;
                    break;

                case AccessibleRole.CheckButton:
                    roleName = WindowRoles.CHECKBOX;
                    break;
            }

            return roleName;
        }

        internal string GetFieldsWindowId(WinEntity32 w32entity)
        {
            string fieldId = string.Empty;

            // Reads IsTopWindow.Value, so the entity must come from MakeEntity32; a top-level
            // window gets an empty id.
            if ( ! this.IsTopWindow.Value)
            {
                if (w32entity.IsWinForm)
                {
                    fieldId = w32entity.FormControl.Name;
                }
                else
                {
                    // A child that is not a WinForms control is named by its dialog control id,
                    // written as a decimal string.
                    fieldId = Win32Internal.GetDlgCtrlID(w32entity.Hwnd).ToString();
                }
            }

            return fieldId;
        }

        /// <summary>
        /// Builds a new entity for the top-level ancestor unless this entity is already top-level.
        /// </summary>
        public override WinEntity GetTopWindowEntity()
        {
            if (this.IsTopWindow.Value)
            {
                return this;
            }

            IntPtr topHwnd = Win32Internal.GetTopmostWindow(this.Hwnd);

            return WinEntity32.MakeEntity32(topHwnd);
        }

        /// <summary>
        /// Returns true unless both style bits 0x0002 and 0x0001 are set.
        /// </summary>
        internal bool ComboboxHasEditFieldStyle(IntPtr hwnd)
        {
            bool hasDropdown = Win32Internal.WindowHasThisStyle(hwnd, 0x0002);
            bool hasDropdownList = Win32Internal.WindowHasThisStyle(hwnd, 0x0001);

            return (!hasDropdown || !hasDropdownList);
        } 
    }
}
