/*
 * Switches a guide window's message when a field in its top window gains focus, and decides
 * whether the window shows as a button or a message. The handler finds the top window's state
 * under a read lock and settles the display mode. It then asks the engine to load the message for
 * the focused field. The message is brought forward only when the window is not in button mode and
 * the message actually changed.
 */
using System;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.Interfaces;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Represents actions involved in getting input focus by an IPA window.
    /// </summary>
    class Action_ChangeIpaMessage : Action
    {
        #region Initialization
        public Action_ChangeIpaMessage(IpaRulesEngine engine, IHookProvider hookProvider, EqualOperator equalOp, UiGotFocusEvent userInterfaceFocusEvent)
            : base(engine, hookProvider)
        {
            this.EqualOp = equalOp;
            EqualOp.ExpressionResultChangedEvent += new ExpressionResultChangedHandler(EqualOpFocus_ExpressionResultChangedEvent);

            this.UserInterfaceFocusEvent = userInterfaceFocusEvent;
        }

        #endregion

        #region Properties
        internal EqualOperator EqualOp { get; private set; }
        internal UiGotFocusEvent UserInterfaceFocusEvent { get; private set; }
        #endregion

        #region Event Handlers
        private void EqualOpFocus_ExpressionResultChangedEvent()
        {
            IpaWindowState ipaWinState = null;
            IFieldWindowIdentification windowElement = UserInterfaceFocusEvent.WinElement;

            // A read lock timeout of one second drops the event; a missing state means no guide
            // window exists for that top window.
            if (Engine._rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    Engine.RuleStates.TryGetValue(windowElement.TopWindowIdentification.WindowIdentifier, out ipaWinState);
                }
                finally { Engine._rwLock.ExitReadLock(); }

                if (ipaWinState != null)
                {
                    // Any exception from the host rules or the UI calls is caught and dropped, so
                    // it does not reach the hook that raised the event.
                    try
                    {
                        bool shownAsButton = true;

                        //Must start as a button, switch over and over again as the user
                        // goes through the app, but only once. Their choice is then
                        // considered to be their preference thereafter.
                        // Doing this as a way to override the host's AutoStart setting.
                        if (ipaWinState.ShownFirstImage == false)
                        {
                            // The host setting is read once per state. A false result makes no
                            // explicit switch here, so whether a message appears then depends on
                            // the ChangeMessage result below.
                            shownAsButton = Engine.HostProductRules.GetWindowStartsAsButtonSetting(windowElement.TopWindowIdentification.WindowIdentifier);
                            ipaWinState.ShownFirstImage = true;

                            if (shownAsButton == true)
                            {
                                ipaWinState.UI.ShowWindowAsAButtonAsync();
                            }
                        }
                        else
                        {
                            //determine current status
                            shownAsButton = (ipaWinState.UI.IsShowingAs() == LearningGuideShowingAsState.Button);
                        }

                        // The message is updated even in button mode, so a later switch to message
                        // mode shows the text for the last focused field. Example: on the first
                        // event the host says false and a new message loads, so the window is
                        // shown as that message.
                        bool changedAsMessage = Engine.ChangeMessage(windowElement.TopWindowIdentification.WindowIdentifier, windowElement, ipaWinState);

                        if (shownAsButton == false)      //only if showing as message....
                        {
                            if (changedAsMessage == true)
                            {
                                ipaWinState.UI.ShowWindowAsAMessageAsync();
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException) { }
                    catch (Exception) { }
                }
            }
        }
        #endregion
    }
}
