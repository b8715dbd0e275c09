using System;
using System.Collections.Generic;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in destroying the IPA window.
    /// </summary>
    class Action_DestroyIpaWindow : Action
    {
        #region Initialization
        public Action_DestroyIpaWindow(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiDestroyWinEvent userInterfaceDestroyEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpDestroy_ExpressionResultChangedEvent);

            this.UserInterfaceDestroyEvent = userInterfaceDestroyEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiDestroyWinEvent UserInterfaceDestroyEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpDestroy_ExpressionResultChangedEvent()
        {
            IpaWindowState ipaWinState = null;
            string windowIdentifier = null;

            //must be a write lock to ensure ALL events are done or waited upon 
            //until winstate is destroyed and no events are done on it afterwards
            if (Engine._rwLock.TryEnterWriteLock(2000))
            {
                try
                {
                    windowIdentifier = UserInterfaceDestroyEvent.WindowIdentifier;
                    Engine.RuleStates.TryGetValue(windowIdentifier, out ipaWinState);
                    //only one state per window, so no need to look through all the states for windows as IPA had
                    Engine.RuleStates.Remove(windowIdentifier);
                }
                finally { Engine._rwLock.ExitWriteLock(); }

                if (ipaWinState != null)
                {
                    // The state is removed under the write lock, so no other event sees it while
                    // the window closes here.
                    Engine.DestroyIpaWindow(windowIdentifier, ipaWinState, HookProvider);
                }
            }
        }
        #endregion
    }
}
