/*
 * Reacts to window-creation notifications from a hook provider by storing the created window's
 * identification and firing the trigger with true, until a destroy notification unsubscribes it.
 */
using MelmeNex.Old.Interfaces;


namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiCreateWinEvent
    {
        internal UiCreateWinEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowCreatedNonThreaded += new CreateWindowHandler(HookProvider_CreateWindowEvent);
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public TriggerVariable Trigger { get; set; }
        public IWindowIdentification WindowElement { get; private set; }

        internal IHookProvider HookProvider { get; set; }

        internal void Detach()
        {
            HookProvider.WindowCreatedNonThreaded -= new CreateWindowHandler(HookProvider_CreateWindowEvent);
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public void HookProvider_CreateWindowEvent(object router, CreateWindowEventArgs args)
        {
            // Overwritten on every creation, so it holds only the latest window; Trigger must
            // already be set or the call below throws.
            WindowElement = args.WindowElement;

            //set trigger value
            Trigger.OnTrigger(true);
        }

        /// <summary>
        /// The destroyed window is not checked, so any destroy event ends both subscriptions.
        /// </summary>
        void HookProvider_WindowDestroyed(object sender, DestroyWindowEventArgs e)
        {
            Detach();
        }
    }
}
