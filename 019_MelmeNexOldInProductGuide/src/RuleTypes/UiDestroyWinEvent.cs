/*
 * Fires its trigger once, when the hook provider first reports a destroyed window, and records
 * that window's identifier.
 */
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiDestroyWinEvent
    {
        internal UiDestroyWinEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_DestroyWindowEvent);
        }

        public bool Value { get; protected set; }

        public TriggerVariable Trigger { get; set; }

        public string WindowIdentifier { get; private set; }

        internal IHookProvider HookProvider { get; set; }

        internal void Detach()
        {
            // Removal with a new delegate succeeds because delegate equality compares target and
            // method.
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_DestroyWindowEvent);
        }

        public void HookProvider_DestroyWindowEvent(object router, DestroyWindowEventArgs args)
        {
            WindowIdentifier = args.WindowIdentifier;
            // Unsubscribing before triggering means later destroy events are ignored, while the
            // event being raised still completes this call.
            Detach();

            //set trigger value
            Trigger.OnTrigger(true);
        }
    }

}
