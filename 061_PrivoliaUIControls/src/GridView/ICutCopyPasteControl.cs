/*
 * Contract for cut, copy and paste. Flags report which actions are available, cut and copy return
 * strings, and paste takes one.
 */
namespace Privolia.UI.Controls.GridView
{
    public interface ICutCopyPasteControl
    {
        bool CanCut { get; }
        bool CanCopy { get; }
        bool CanPaste { get; }
        string DoCut();
        string DoCopy();
        void DoPaste(string value);
    }
}
