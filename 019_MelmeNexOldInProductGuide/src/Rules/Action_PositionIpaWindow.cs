/*
 * Moves and resizes a guide window to follow its host window when the position expression changes.
 * The handler reads the new position from the position event and looks up the state inside a
 * one-second read lock, then calls the engine's Position outside the lock.
 */
using System;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in positioning the IPA window.
    /// </summary>
    class Action_PositionIpaWindow : Action
    {
        #region Initialization
        public Action_PositionIpaWindow(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiPositionEvent userInterfacePositionEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpPos_ExpressionResultChangedEvent);

            this.UserInterfacePositionEvent = userInterfacePositionEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiPositionEvent UserInterfacePositionEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpPos_ExpressionResultChangedEvent()
        {
            IpaWindowState ipaWinState = null;
            WindowPosition windowPosition = null;

            if (Engine._rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    // The position is read inside the lock, so a lock timeout skips both the read
                    // and the move.
                    windowPosition = UserInterfacePositionEvent.WinPosition;
                    Engine.RuleStates.TryGetValue(windowPosition.WindowIdentity.WindowIdentifier, out ipaWinState);
                }
                finally { Engine._rwLock.ExitReadLock(); }


                if (ipaWinState != null)
                {
                    try
                    {
                        // Exceptions from sizing or moving the form are caught and ignored, so a
                        // failed move does not propagate to the event source.
                        Engine.Position(ipaWinState, windowPosition);
                    }
                    catch (Exception) { }
                }
            }
        }
        #endregion
    }
}
