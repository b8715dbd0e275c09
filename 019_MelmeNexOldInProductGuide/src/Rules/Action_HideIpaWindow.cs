/*
 * Hides a guide window when the hide expression changes, without removing its state. The handler
 * looks up the top-level window's state under a one-second read lock and sets the form's Visible
 * to false. The entry stays in RuleStates, so later activate and position events can reuse the
 * same window.
 */
using System;
using MelmeNex.Old.Common;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in hiding an IPA window.
    /// Keeps the window around in case they just want to reposition it.
    /// </summary>
    class Action_HideIpaWindow : Action
    {
        #region Initialization
        public Action_HideIpaWindow(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiHideItWinEvent userInterfaceCreateEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpCreate_ExpressionResultChangedEvent);

            this.UserInterfaceCreateEvent = userInterfaceCreateEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiHideItWinEvent UserInterfaceCreateEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpCreate_ExpressionResultChangedEvent()
        {
            ITopLevelWindowIdentification windowElement = UserInterfaceCreateEvent.TopLevelWindowElement;
            IpaWindowState ipaWinState = null;

            // On lock timeout the event is dropped and the window stays visible.
            if (Engine._rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    Engine.RuleStates.TryGetValue(windowElement.WindowIdentifier, out ipaWinState);
                }
                finally { Engine._rwLock.ExitReadLock(); }


                if (ipaWinState != null)
                {
                    System.Windows.Forms.Form windows = ipaWinState.UI.TheWindow;
                    // Only visibility changes; owner, size, location and current message stay as
                    // they were, and Show sets Visible back to true on the next activation.
                    windows.Visible = false;
                }
            }
        }
        #endregion
    }
}
