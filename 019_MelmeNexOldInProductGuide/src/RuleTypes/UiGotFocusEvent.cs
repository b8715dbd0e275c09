/*
 * Passes focus notifications from a hook provider on to a trigger as true and keeps the focused
 * element when it is a field; a destroy notification unsubscribes both handlers.
 */
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiGotFocusEvent
    {
        internal UiGotFocusEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowFocused += new FocusWindowHandler(HookProvider_WindowFocusEvent);
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public TriggerVariable Trigger { get; set; }
        internal IHookProvider HookProvider { get; set; }
        public IFieldWindowIdentification WinElement
        {
            get;
            private set;
        }

        internal void Detach()
        {
            HookProvider.WindowFocused -= new FocusWindowHandler(HookProvider_WindowFocusEvent);
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public void HookProvider_WindowFocusEvent(object router, FocusWindowEventArgs args)
        {
            // The as-cast yields null for elements that are not fields, yet the trigger still
            // fires, so readers of WinElement must handle null.
            WinElement = args.WindowElement as IFieldWindowIdentification;
            // set value of trigger (to true for gotfocus)
            Trigger.OnTrigger(true);
        }

        void HookProvider_WindowDestroyed(object sender, DestroyWindowEventArgs e)
        {
            // Runs for every destroyed window, not just the focused one.
            Detach();
        }
    }
}
