/*
 * Shows and places a guide window when its activate expression changes. The constructor subscribes
 * to the EqualOperator's result-changed event. The handler reads the window position from the
 * activate event and looks up that window's state in the engine's shared RuleStates under a read
 * lock. It then moves and shows the window outside the lock.
 */
using System;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in activating an IPA window.
    /// </summary>
    class Action_ActivateIpaWindow : Action
    {
        #region Initialization
        public Action_ActivateIpaWindow(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiActivateEvent userInterfaceActivateEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpActivate_ExpressionResultChangedEvent);

            this.UserInterfaceActivateEvent = userInterfaceActivateEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiActivateEvent UserInterfaceActivateEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpActivate_ExpressionResultChangedEvent()
        {
            WindowPosition windowPosition = UserInterfaceActivateEvent.WinPosition;
            IpaWindowState ipaWinState = null;

            // If the read lock is not gained within one second, the event is dropped and the
            // window is left as it was.
            if (Engine._rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    Engine.RuleStates.TryGetValue(windowPosition.WindowIdentity.WindowIdentifier, out ipaWinState);
                }
                finally { Engine._rwLock.ExitReadLock(); }

                if (ipaWinState != null)
                {
                    this.Activate(ipaWinState, windowPosition);
                }
            }
        }
        #endregion

        #region Helper Methods
        internal void Activate(IpaWindowState winstate, WindowPosition position)
        {
            // Positioning comes before showing, so the window appears already sized to 90% of the
            // owner's height and placed at the owner's right edge.
            Engine.Position(winstate, position);
            Engine.Show(winstate, position);
        }
        #endregion
    }
}
