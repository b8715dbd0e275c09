/*
 * Names the value reader chosen per pattern: "?" marks an unknown one, and GENERIC is the fallback
 * for other known patterns.
 */
namespace MelmeNex.ResourceIdentityProvider
{
    public struct ValueReaderKind
    {
        public const string UNKNOWN_RDR = "?";
        public const string DEFAULT_RDR ="GENERIC";
        public const string COMBOBOX_RDR = "COMBOBOX";
        public const string TOGGLE_RDR = "TOGGLE";
        public const string LISTBOX_RDR = "LISTBOX";
    }
}
