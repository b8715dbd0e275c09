// This is a copy of the enum AXALIGN in ControlLibrary.h
namespace Privolia.UI.Controls.GridView
{
    /// <summary>
    /// This copies a native enum, so the member order defines the values and must match it.
    /// </summary>
    public enum GridColumnAlign
    {
        Left,
        Right,
        Center
    }
}
