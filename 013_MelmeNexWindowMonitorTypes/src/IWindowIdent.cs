/*
 * Describes an identified window by key and id, linking it to its top-level window's identity and
 * to any composite child identities.
 */
using MelmeNex.Core.MsgMonitorTypes;

namespace MelmeNex.WindowMonitor.Types
{
    public interface IWindowIdent
    {
        string Key { get; }
        string Id { get; }
        IWindowIdent TopWindowIdent { get; }
        bool IsTopWindow { get; }
        bool HasCompositeChildren { get; }
        IWindowIdent[] CompositeChildren { get; }

        IWindowIdent GetIdentOfTopMostWindow();
        IWindowIdent GetIdentOfFieldWindow();
    }
}
