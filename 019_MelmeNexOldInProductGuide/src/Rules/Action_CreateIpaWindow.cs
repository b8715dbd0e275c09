/*
 * Makes the host's top-level window the owner of its guide window when the create expression
 * changes. The handler casts the create event's window element to a top-level identification,
 * finds that window's state under a one-second read lock, and hands both to Create outside the
 * lock. Create reads the form from the state's UI and passes its handle, with the host window
 * handle, to Win32.SetOwner.
 */
using System;
using MelmeNex.Old.Common;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in creating the IPA window.
    /// </summary>
    class Action_CreateIpaWindow : Action
    {
        #region Initialization
        public Action_CreateIpaWindow(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiCreateWinEvent userInterfaceCreateEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpCreate_ExpressionResultChangedEvent);

            this.UserInterfaceCreateEvent = userInterfaceCreateEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiCreateWinEvent UserInterfaceCreateEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpCreate_ExpressionResultChangedEvent()
        {
            ITopLevelWindowIdentification windowElement = UserInterfaceCreateEvent.WindowElement as ITopLevelWindowIdentification;
            IpaWindowState ipaWinState = null;

            if (Engine._rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    Engine.RuleStates.TryGetValue(windowElement.WindowIdentifier, out ipaWinState);
                }
                finally { Engine._rwLock.ExitReadLock(); }

                if (ipaWinState != null)
                {
                    // A window with no state, because no rule applied to it, is skipped.
                    Create(ipaWinState, windowElement);
                }
            }
        }
        #endregion

        #region Helper Methods
        internal void Create(IpaWindowState winstate, ITopLevelWindowIdentification topWinIdentity)
        {
            System.Windows.Forms.Form windows = winstate.UI.TheWindow;

            // OwnerHasBeenSet makes the owner call happen once per state; later create events for
            // the same identifier find the flag set and do nothing.
            if (winstate.OwnerHasBeenSet == false)
            {
                Win32.SetOwner(windows.Handle, topWinIdentity.WindowHandle);
                winstate.OwnerHasBeenSet = true;
            }
        }
        #endregion
    }
}
