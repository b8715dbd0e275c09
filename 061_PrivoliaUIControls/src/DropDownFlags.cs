namespace Privolia.UI.Controls
{
    /// <summary>
    /// This is a copy of ATOM_LISTDROPDOWNFLAGS in CLRWrappers/ControlLibrary.h
    /// </summary>
    public enum DropDownFlags
    {
        /// <summary>
        /// These are bit flags that may be combined, so new values must be powers of two.
        /// </summary>
        None = 0,
        CloseOnEscape = 0x1,
        CloseOnEnter = 0x2
    }
}
