/*
 * Fires its trigger with true whenever the hook provider raises its hide-it notification, storing
 * the top-level window passed with it; a destroy notification ends both subscriptions.
 */
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiHideItWinEvent
    {
        internal UiHideItWinEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowHideIt += new HideItWindowHandler(HookProvider_HideItWindowEvent);
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public TriggerVariable Trigger { get; set; }

        public ITopLevelWindowIdentification TopLevelWindowElement { get; private set; }

        internal IHookProvider HookProvider { get; set; }

        internal void Detach()
        {
            HookProvider.WindowHideIt -= new HideItWindowHandler(HookProvider_HideItWindowEvent);
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        /// <summary>
        /// The provider hands over the window identification itself as the argument, not an args
        /// object as the other rule events receive.
        /// </summary>
        public void HookProvider_HideItWindowEvent(object router, ITopLevelWindowIdentification args)
        {
            // Replaced on each notification; Trigger must be set before then or the call below
            // throws.
            this.TopLevelWindowElement = args;

            //set trigger value
            Trigger.OnTrigger(true);
        }

        void HookProvider_WindowDestroyed(object sender, DestroyWindowEventArgs e)
        {
            Detach();
        }
    }

}
