/*
 * Fires its trigger with true on each window-move notification, recording a position built from
 * the moved window and its new coordinates, until a destroy notification unsubscribes it.
 */
using MelmeNex.Old.Interfaces;


namespace MelmeNex.Old.InProductGuide.RuleTypes
{
    public class UiPositionEvent
    {
        internal UiPositionEvent(IHookProvider hookProvider)
        {
            HookProvider = hookProvider;
            HookProvider.WindowMoved += new MovedWindowHandler(HookProvider_PositionWindowEvent);
            HookProvider.WindowDestroyed += new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public TriggerVariable Trigger { get; set; }
        internal IHookProvider HookProvider { get; set; }
        public WindowPosition WinPosition { get; private set; }

        internal void Detach()
        {
            HookProvider.WindowMoved -= new MovedWindowHandler(HookProvider_PositionWindowEvent);
            HookProvider.WindowDestroyed -= new DestroyWindowHandler(HookProvider_WindowDestroyed);
        }

        public void HookProvider_PositionWindowEvent(object router, MoveWindowEventArgs args)
        {
            // The as-cast gives null when the moved element is not a top-level window; a new
            // WindowPosition is built on each move.
            WinPosition = new WindowPosition(args.WindowElement as ITopLevelWindowIdentification);
            // Coordinates are set after construction, so they come from the event arguments.
            WinPosition.Coordinates = args.Coordinates;
            //set trigger value
            Trigger.OnTrigger(true);
        }

        void HookProvider_WindowDestroyed(object sender, DestroyWindowEventArgs e)
        {
            Detach();
        }
    }
}
