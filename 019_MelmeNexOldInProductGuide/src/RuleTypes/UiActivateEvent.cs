/*
 * Turns window-activation notifications from a hook provider into trigger firings, keeping the
 * last position and activation state, until a destroy notification unsubscribes both handlers.
 */
using MelmeNex.Old.Interfaces;


namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiActivateEvent
    {
        internal UiActivateEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowActivated += new ActivateWindowHandler(HookProvider_ActivateWindowEvent);
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public bool Value { get; protected set; }
        public TriggerVariable Trigger { get; set; }
        public WindowPosition WinPosition { get; private set; }

        internal IHookProvider HookProvider { get; set; }

        internal void Detach()
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            HookProvider.WindowActivated -= new ActivateWindowHandler(HookProvider_ActivateWindowEvent);
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public void HookProvider_ActivateWindowEvent(object router, ActivateWindowEventArgs args)
        {
            WinPosition = args.Position;
            // Deactivation passes false, which OnTrigger ignores, so only activations reach the
            // rule; Trigger must be set before the first event or the next line throws.
            Value = args.Activating;
            //set trigger value
            Trigger.OnTrigger(Value);
        }

        void HookProvider_WindowDestroyed(object sender, DestroyWindowEventArgs e)
        {
            Detach();
        }
    }
}
