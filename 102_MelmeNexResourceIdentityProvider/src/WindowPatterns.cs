/*
 * Pattern adapter names: "?" means unknown, and each other value matches the role of the same
 * text.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public struct WindowPatterns
    {
        public const string UNKNOWN = "?";
        public const string TEXTBOX = "TEXTBOX";
        public const string COMBOBOX = "COMBOBOX";
        public const string LISTBOX = "LISTBOX";
        public const string CHECKBOX = "CHECKBOX";
    }
}
