// Stands in for the UI Automation provider assembly (UIAutomationProvider) of Windows, which Mono
// lacks. Only what 084 uses: the simple provider interface its controls hand out for WM_GETOBJECT,
// and the call that returns a provider to an automation client. With no UI Automation core on this
// platform no client ever asks, so the call answers 0 (no provider), as Windows does when no
// client is listening.
namespace System.Windows.Automation.Provider
{
    [Flags]
    public enum ProviderOptions
    {
        ClientSideProvider = 0x1,
        ServerSideProvider = 0x2,
        NonClientAreaProvider = 0x4,
        OverrideProvider = 0x8,
        ProviderOwnsSetFocus = 0x10,
        UseComThreading = 0x20
    }

    public interface IRawElementProviderSimple
    {
        ProviderOptions ProviderOptions { get; }
        object GetPatternProvider(int patternId);
        object GetPropertyValue(int propertyId);
        IRawElementProviderSimple HostRawElementProvider { get; }
    }

    public static class AutomationInteropProvider
    {
        public static IntPtr ReturnRawElementProvider(IntPtr hwnd, IntPtr wParam, IntPtr lParam, IRawElementProviderSimple el)
        {
            if (el == null)
                throw new ArgumentNullException("el");
            return IntPtr.Zero;
        }
    }
}
