/*
 * Role names given to windows: "?" means not yet known, while DEFAULT_CONTROL goes to windows
 * whose accessibility role is unmapped.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public struct WindowRoles
    {
        public const string UNKNOWN = "?";
        public const string DEFAULT_CONTROL = "DEFAULT_CONTROL";
        public const string TEXTBOX = "TEXTBOX";
        public const string COMBOBOX = "COMBOBOX";
        public const string LISTBOX = "LISTBOX";
        public const string CHECKBOX = "CHECKBOX";
    }
}
