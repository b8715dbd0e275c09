/*
 * Keeps one guide window state per host top-level window and drives the guide windows from host
 * events. SetHostRules must be called first: it stores the host rules and registration provider
 * and subscribes to the new-window, new-field and shutdown events. A new window with a matching
 * host rule gets a state in RuleStates under the write lock. It is then set up with its button and
 * message images and has its activate, create, position, hide and destroy triggers attached. A
 * field with a message gets focus and destroy triggers, and lookups and changes to RuleStates
 * entries go through _rwLock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using MelmeNex.Old.Common;
using MelmeNex.Old.InProductGuide.RuleTypes;
using MelmeNex.Old.InProductGuide.Ui;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.InProductGuide;

namespace MelmeNex.Old.InProductGuide.Rules
{
    /// <summary>
    /// Engine that tracks the rules for showing the IPA.
    /// </summary>
    public class IpaRulesEngine : IIpaRuleEngine
    {
        /// <summary>
        /// Raised before a state is created for a new window; a handler that sets Cancel on the
        /// arguments stops the guide for that window.
        /// </summary>
        public event IpaWindowHandler IpaCanShow;

        #region Initialization
        public IpaRulesEngine() : base() 
        { 
        
        }
        #endregion

        #region Properties
        /// <summary>
        /// Maps each host window identifier to its guide window state. It is created with capacity
        /// four by SetHostRules and read by the actions through the lock.
        /// </summary>
        internal IpaRuleStateCollection RuleStates { get; set; }
        internal bool TriggersAtttached { get; set; }

        /// <summary>
        /// Throws NullReferenceException until SetHostRules has stored a provider, so any use
        /// before setup fails at once instead of returning null.
        /// </summary>
        internal IRegistrationProvider RegistrationProvider
        {
            get
            {
                if (_registrationProvider == null)
                    throw new NullReferenceException("No hook provider from host product!");

                return _registrationProvider;
            }
            private set
            {
                _registrationProvider = value;
            }
        }
        /// <summary>
        /// Same guard as RegistrationProvider: every host callback in this class throws
        /// NullReferenceException if SetHostRules was not called or was given null.
        /// </summary>
        public IIpaHostProductRules HostProductRules
        {
            get
            {
                if (_hostProductRules == null)
                    throw new NullReferenceException("No rules from host product!");

                return _hostProductRules;
            }
            private set
            {
                _hostProductRules = value;
            }
        }

        /// <summary>
        /// Bit flags combined by ApplyStatus and RemoveStatus; new windows and fields are handled
        /// only while Status equals StatusCode.Unset.
        /// </summary>
        internal StatusCode Status { get; set; }
        #endregion

        #region Methods: General Setup and Shutdown
        public virtual void SetHostRules(IIpaHostProductRules hostRules, IRegistrationProvider registrationProvider)
        {
            // Rules are stored before the provider, and the provider before subscribing, because
            // the subscriptions below read RegistrationProvider through its throwing getter.
            this.HostProductRules = hostRules;
            this.RegistrationProvider = registrationProvider;
            this.RuleStates = new IpaRuleStateCollection(4);

            RegistrationProvider.NewWindow += new NewWindowHandler(RegistrationProvider_NewWindow);
            RegistrationProvider.NewField += new NewFieldHandler(RegistrationProvider_NewField);
            RegistrationProvider.EngineShutdown += new EngineShutdownHandler(RegistrationProvider_EngineShutdown);
            // Lets the host fetch a window's guide UI through GetLearningGuide; the shutdown
            // handler clears this again.
            RegistrationProvider.LearningGuideAccess = new GetLearningGuideCall(GetLearningGuide);
        }

        public void ApplyStatus(StatusCode code)
        {
            // ORs the flag bits in; while the result differs from StatusCode.Unset, the new-window
            // and new-field handlers do nothing.
            this.Status |= code;
        }

        public void RemoveStatus(StatusCode code)
        {
            this.Status &= ~code;
        }

        /// <summary>
        /// Builds one rule chain per window event. A TriggerVariable is set as the event's Trigger
        /// and feeds an EqualOperator, through an AndOperator for activate and position. The
        /// EqualOperator's result change calls the action's handler. Called once for each new
        /// window that gets a state.
        /// </summary>
        internal void AttachTriggers(IHookProvider hookProvider)
        {
            #region Activate
            TriggerVariable trigger_activateIpaWindow = new TriggerVariable();
            UiActivateEvent rule_uiActivateEvent = new UiActivateEvent(hookProvider); 
            rule_uiActivateEvent.Trigger = trigger_activateIpaWindow;
            AndOperator startActivateIpaWindow = new AndOperator(trigger_activateIpaWindow, null);
            EqualOperator whenActivateIpaWindow = new EqualOperator(startActivateIpaWindow);
            Action_ActivateIpaWindow activateIpaWindow = new Action_ActivateIpaWindow(this, hookProvider, whenActivateIpaWindow, rule_uiActivateEvent);
            #endregion
            #region Create
            TriggerVariable trigger_createIpaWindow = new TriggerVariable();
            UiCreateWinEvent rule_uiCreateWinEvent = new UiCreateWinEvent(hookProvider); 
            rule_uiCreateWinEvent.Trigger = trigger_createIpaWindow; 
            // The create and hide chains feed the trigger straight into an EqualOperator with no
            // AndOperator; whenActivateIpaWindow is reused as a plain local for each chain.
            whenActivateIpaWindow = new EqualOperator(trigger_createIpaWindow);
            Action_CreateIpaWindow createIpaWindow = new Action_CreateIpaWindow(this, hookProvider, whenActivateIpaWindow, rule_uiCreateWinEvent);
            #endregion
            #region Position
            TriggerVariable trigger_ipaWindowPosition = new TriggerVariable();
            UiPositionEvent rule_uiPositionEvent = new UiPositionEvent(hookProvider); 
            rule_uiPositionEvent.Trigger = trigger_ipaWindowPosition;
            AndOperator startPositionIpaWindow = new AndOperator(trigger_ipaWindowPosition, null);
            whenActivateIpaWindow = new EqualOperator(startPositionIpaWindow);
            Action_PositionIpaWindow positionIpaWindow = new Action_PositionIpaWindow(this, hookProvider, whenActivateIpaWindow, rule_uiPositionEvent);
            #endregion
            #region Hide
            TriggerVariable trigger_hideIpaWindow = new TriggerVariable();
            UiHideItWinEvent rule_uiHideItWinEvent = new UiHideItWinEvent(hookProvider);
            rule_uiHideItWinEvent.Trigger = trigger_hideIpaWindow;
            whenActivateIpaWindow = new EqualOperator(trigger_hideIpaWindow);
            Action_HideIpaWindow hideIpaWindow = new Action_HideIpaWindow(this, hookProvider, whenActivateIpaWindow, rule_uiHideItWinEvent);
            #endregion
            #region Destroy
            TriggerVariable trigger_destroyIpaWindow = new TriggerVariable();
            UiDestroyWinEvent rule_uiDestroyWinEvent = new UiDestroyWinEvent(hookProvider); 
            rule_uiDestroyWinEvent.Trigger = trigger_destroyIpaWindow; 
            whenActivateIpaWindow = new EqualOperator(trigger_destroyIpaWindow);
            Action_DestroyIpaWindow destroyIpaWindow = new Action_DestroyIpaWindow(this, hookProvider, whenActivateIpaWindow, rule_uiDestroyWinEvent);
            #endregion
        }

        /// <summary>
        /// Builds the field-level chains: focus events drive message changes, and a destroy chain
        /// is attached alongside. Called from the new-field handler for each field whose host rule
        /// gives a message path.
        /// </summary>
        internal void AttachFieldTriggers(IHookProvider hookProvider)
        {
            #region MessageChange
            TriggerVariable trigger_changeIpaMessage = new TriggerVariable();
            UiGotFocusEvent rule_uiActivateEvent = new UiGotFocusEvent(hookProvider); 
            rule_uiActivateEvent.Trigger = trigger_changeIpaMessage;
            AndOperator startChangeIpaMessage = new AndOperator(trigger_changeIpaMessage, null);
            EqualOperator whenChangeIpaMessage = new EqualOperator(startChangeIpaMessage);
            Action_ChangeIpaMessage changeIpaMessage = new Action_ChangeIpaMessage(this, hookProvider, whenChangeIpaMessage, rule_uiActivateEvent);
            #endregion
            #region Destroy
            TriggerVariable trigger_destroyIpaWindow = new TriggerVariable();
            UiDestroyWinEvent rule_uiDestroyWinEvent = new UiDestroyWinEvent(hookProvider); 
            rule_uiDestroyWinEvent.Trigger = trigger_destroyIpaWindow; 
            whenChangeIpaMessage = new EqualOperator(trigger_destroyIpaWindow);
            Action_DestroyIpaWindow destroyIpaWindow = new Action_DestroyIpaWindow(this, hookProvider, whenChangeIpaMessage, rule_uiDestroyWinEvent);
            #endregion
        }
        #endregion

        #region Methods: LearningGuide Object Access
        /// <summary>
        /// Returns the guide UI for a top-level window, or null when no state exists or the read
        /// lock is not gained within one second, so callers must handle null.
        /// </summary>
        internal ILearningGuideUi GetLearningGuide(ITopLevelWindowIdentification windowIdentification)
        {
            if (_rwLock.TryEnterReadLock(1000))
            {
                try
                {
                    IpaWindowState ipaWinState = null;
                    if (RuleStates.TryGetValue(windowIdentification.WindowIdentifier, out ipaWinState))
                        return ipaWinState.UI;
                    return null;
                }
                finally { _rwLock.ExitReadLock(); }
            }
            else
                return null;
        }
        #endregion

        #region Methods: Action Methods

        #region Window Creation, Positioning, Show/Hide, and Message Change
        /// <summary>
        /// Prepares a newly created state's UI. It notifies the host that an advisor was created,
        /// then loads the startup button image and the startup message with its border and
        /// low-resolution settings.
        /// </summary>
        internal void SetupNewIpaWindow(ITopLevelWindowIdentification ident, IpaWindowState winstate)
        {
            string imagePath;
            int width;
            string topBorderPath;
            string bottomBorderPath;
            string lowResTopBorderPath;
            string lowResBottomBorderPath;
            int topBorderHeight, bottomBorderHeight, lowResolutionWidth;
            int lowScreenResolutionThreshold;

            HostProductRules.InProductAdvisorCreated();

            { imagePath = null; width = 0; }
            HostProductRules.GetIpaStartupButtonImgPath(out imagePath, out width);
            // The button image is optional: an empty or null path leaves the UI without a button
            // setup, while the message setup below always runs with whatever the host returned.
            if (String.IsNullOrEmpty(imagePath) == false)
            {
                winstate.UI.SetToShowAsButton(imagePath, width);
            }
            
            { imagePath = null; width = 0; }
            { topBorderPath = null; bottomBorderPath = null; lowResTopBorderPath = null; lowResBottomBorderPath = null; }
            { topBorderHeight = 0; bottomBorderHeight = 0; lowScreenResolutionThreshold = 0; lowResolutionWidth = 0; }
            HostProductRules.GetIpaStartupMessageImgPath(out imagePath, out width, out topBorderPath, out topBorderHeight, out bottomBorderPath, out bottomBorderHeight, out lowScreenResolutionThreshold, out lowResolutionWidth, out lowResTopBorderPath, out lowResBottomBorderPath);
            winstate.UI.SetToShowAsMessage(imagePath, width, topBorderPath, topBorderHeight, bottomBorderPath, bottomBorderHeight, lowScreenResolutionThreshold, lowResolutionWidth, lowResTopBorderPath, lowResBottomBorderPath);
        }

        /// <summary>
        /// Sizes the guide form to 90% of the owner's height, centres it vertically on the owner
        /// and puts its left edge on the owner's right edge. Example: owner top 100, height 500 and
        /// right 800 give height 450 and location (800, 125). Size and location are assigned only
        /// when they differ, which avoids needless resize and move work on the form.
        /// </summary>
        internal void Position(IpaWindowState ipaWinState, WindowPosition position)
        {
            int unboundWinHeight, unboundWinPosY;

            unboundWinHeight = GenericRules.CalcLGWindowHeight(position.Coordinates.Height);
            unboundWinPosY = GenericRules.CalcLGWindowYOffset(position.Coordinates.Top, position.Coordinates.Height, unboundWinHeight);

            Form winLG = ipaWinState.UI.TheWindow;

            Size realsz = winLG.Size;
            Point realpt = winLG.Location;

            if (winLG.Size.Height != unboundWinHeight)
                winLG.Size = new Size(winLG.Size.Width, unboundWinHeight);
            if (position.Coordinates.Right != winLG.Left ||
                unboundWinPosY != winLG.Top)
                winLG.Location = new Point(position.Coordinates.Right, unboundWinPosY);
        }

        internal void Show(IpaWindowState ipaWinState, WindowPosition position)
        {
            ITopLevelWindowIdentification tli = position.WindowIdentity as ITopLevelWindowIdentification;
            if (tli == null)
                return; //Since it uses the handle of the LG Window and that window is null, never show.

            Form form = ipaWinState.UI.TheWindow;
            // Places the form in z-order relative to the owner handle and shows it without
            // resizing, moving or activating it, so keyboard focus stays in the host window.
            Win32.SetWindowPos(form.Handle, tli.WindowHandle, 0, 0, 0, 0, Win32.SWP_NOSIZE | Win32.SWP_NOMOVE | Win32.SWP_NOACTIVATE | Win32.SWP_SHOWWINDOW);

            ////When the main window is restored from a minimized state, "form.Show()" presents all menu items as disabled.
            ////Workaround in the ActionWindow in the Ipa was to touch the 
            ////Visible property directly rather than calling Show() on the form.
            form.Visible = true;
        }

        /// <summary>
        /// Asks the host for the message for the focused field. The message is applied only when
        /// its path differs from the current one (ignoring case), the file exists and the width
        /// exceeds 3. Returns true only when the UI was given a new message. Example: a null
        /// current path, with a new path to an existing file but width 0, gives false and leaves
        /// CurrentMesssagePath null.
        /// </summary>
        internal bool ChangeMessage(string windowIdentifier, IFieldWindowIdentification windowElement, IpaWindowState ipaWinState)
        {
            bool wasMessageDifferent = false;
            string newMessagePathname;
            int newWidth;
            string topBorderPath;
            string bottomBorderPath;
            string lowResTopBorderPath;
            string lowResBottomBorderPath;
            int topBorderHeight, bottomBorderHeight, lowResolutionWidth;
            int lowScreenResolutionThreshold;

            //Returns the pathname of the message file and its position coords.
            HostProductRules.GetMessagePathname(windowIdentifier, windowElement, out newMessagePathname, out newWidth, out topBorderPath, out topBorderHeight, out bottomBorderPath, out bottomBorderHeight, out lowScreenResolutionThreshold, out lowResolutionWidth, out lowResTopBorderPath, out lowResBottomBorderPath);
            // A null current path compares unequal to any non-null path, so the first valid
            // message is always applied; two nulls compare equal and skip the change.
            if (String.Compare(ipaWinState.CurrentMesssagePath, newMessagePathname, StringComparison.CurrentCultureIgnoreCase) != 0)
            {
                //Do message change per windowIdentifier and windowElement.
                if (System.IO.File.Exists(newMessagePathname) == true)
                {
                    if (newWidth > 3) //Don't accept the zero length default window dimensions.
                    {
                        ipaWinState.UI.SetToShowAsMessage(newMessagePathname, newWidth, topBorderPath, topBorderHeight, bottomBorderPath, bottomBorderHeight, lowScreenResolutionThreshold, lowResolutionWidth, lowResTopBorderPath, lowResBottomBorderPath);
                        // Recording the path stops the same message from being reloaded on every
                        // later focus event in the same window.
                        ipaWinState.CurrentMesssagePath = newMessagePathname;
                        wasMessageDifferent = true;
                    }
                }
            }
            return wasMessageDifferent;
        }

        /// <summary>
        /// Tells the host whether the window ended in button mode, closes the UI, then notifies the
        /// host of the close, pairing with InProductAdvisorCreated in SetupNewIpaWindow. The
        /// destroy action has already removed the state from RuleStates before calling this.
        /// </summary>
        internal void DestroyIpaWindow(string windowIdentifier, IpaWindowState ipaWinState, IHookProvider hookProvider)
        {
            Form window = ipaWinState.UI.TheWindow;

            //Callback the host app to tell it the new state of the IPA button or message forms.
            //NOTE: This part is easy to forget and is crucial as it keeps the host app and Engine
            // in sync. The host app should in turn have public call backs (delegates) into the 
            // Engine which can let it directly set the values on an individual window basis and 
            // cause the host app to do a repaint.
            HostProductRules.SetWindowStartsAsButtonSetting(windowIdentifier,
                ipaWinState.UI.IsShowingAs() == LearningGuideShowingAsState.Button);

            ipaWinState.UI.CloseWindow();

            HostProductRules.InProductAdvisorClose();
        }
        #endregion

        public void ShutdownEngine()
        {
        }
        #endregion

        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot cause a call through null.
        /// </summary>
        protected virtual void OnCanShow(AdvisorEventArgs e)
        {
            IpaWindowHandler handler = IpaCanShow;
            if (handler != null) handler(this, e);
        }

        #region Event handlers
        /// <summary>
        /// Runs only while Status is Unset. Under a write lock of up to two seconds, it raises
        /// IpaCanShow, checks the host rule for the window and replaces any old state with a new
        /// one holding a new guide window. Setup and trigger attachment then run outside the lock.
        /// A lock timeout, a cancel or a missing rule creates nothing.
        /// </summary>
        private void RegistrationProvider_NewWindow(object sender, NewWindowEventArgs e)
        {
            //No status_Active for Engine, meaning it can't be active if no rules available for anything.
            if (Status == StatusCode.Unset)
            {
                if (_rwLock.TryEnterWriteLock(2000))
                {
                    IpaWindowState ipaWinState = null; //Only create a new IPA window state when the window applies to IPA
                    try
                    {
                        //Fire a CanShow event and check if the event was cancelled or not
                        AdvisorEventArgs eventArgs = new AdvisorEventArgs(e.WindowIdentification.TopWindowIdentification.WindowHandle);
                        OnCanShow(eventArgs);
                        // Returning inside the try still runs the finally, so the write lock is
                        // released on cancel.
                        if (eventArgs.Cancel) return;

                        //next, verify that rule exists for the particular window to show up. Otherwise no reason to set things further along.
                        if (HostProductRules.RuleExistsForInProductAdvisor(e.WindowIdentification.WindowIdentifier))
                        {
                            // Removing before Add keeps Add from throwing on a duplicate key when
                            // an earlier state was never destroyed.
                            if (RuleStates.ContainsKey(e.WindowIdentification.WindowIdentifier))
                                RuleStates.Remove(e.WindowIdentification.WindowIdentifier); //In the rare instances there aren't 'Destroy' windows or TopWindowDestroyed calls

                            IIpaWindowUi ipaWindow = IpaWindow.GetIpaWindow(); //Only create a new IPA window when the window applies to IPA
                            ipaWinState = new IpaWindowState(ipaWindow);
                            RuleStates.Add(e.WindowIdentification.WindowIdentifier, ipaWinState);
                        }
                    }
                    finally { _rwLock.ExitWriteLock(); }

                    // ipaWinState stays null unless a state was added above, so windows with no
                    // rule, or with a cancelled CanShow, skip setup.
                    if (ipaWinState != null)
                    {
                        // Setup, the trigger chains and enabling field reports on this window's
                        // hook provider all happen after the lock is released, so they do not hold
                        // up other lock users.
                        this.SetupNewIpaWindow(e.WindowIdentification, ipaWinState);

                        // Attach and run only once for each new window being shown, regardless if windows have been reopened or not.
                        this.AttachTriggers(e.HookProvider);

                        //Allow fields to query
                        e.HookProvider.WantsFields = true;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Ignores fields with no top window or no hook provider, and does nothing unless Status is
        /// Unset. It asks the host for a message for the field and attaches the field triggers only
        /// when the returned path is non-empty; the other returned values are not used here.
        /// </summary>
        private void RegistrationProvider_NewField(object sender, IFieldWindowIdentification childIdentification, IHookProvider hookProvider)
        {
            if (childIdentification == null) return;
            if (childIdentification.TopWindowIdentification == null) return;
            if (hookProvider == null) return;

            if (Status == StatusCode.Unset)
            {
                //Check to see if there are rules for particular refresh of window.
                string windowIdentifier = childIdentification.TopWindowIdentification.WindowIdentifier;
                string newMessagePathname;
                int newMessageHgt;
                string newMessageWid;
                string parmLRPath;
                string parmTBPath;
                string parmExtraPath;
                int lva, lvb, lvc;
                int rvb;
                HostProductRules.GetMessagePathname(windowIdentifier, childIdentification, out newMessagePathname, out newMessageHgt, out newMessageWid, out lva, out parmLRPath, out lvb, out rvb, out lvc, out parmTBPath, out parmExtraPath);
                if (String.IsNullOrEmpty(newMessagePathname) == false)
                {
                    // Attach and run only once.
                    this.AttachFieldTriggers(hookProvider);
                }
            }
        }

        /// <summary>
        /// Clears the host's access to GetLearningGuide, removes the three subscriptions made in
        /// SetHostRules, then calls ShutdownEngine. Removing with new delegate instances works
        /// because delegates to the same method on the same object compare equal.
        /// </summary>
        private void RegistrationProvider_EngineShutdown(object sender)
        {
            this.RegistrationProvider.LearningGuideAccess = null;

            this.RegistrationProvider.NewWindow -= new NewWindowHandler(RegistrationProvider_NewWindow);
            this.RegistrationProvider.NewField -= new NewFieldHandler(RegistrationProvider_NewField);
            this.RegistrationProvider.EngineShutdown -= new EngineShutdownHandler(RegistrationProvider_EngineShutdown);

            this.ShutdownEngine();
        }

        #endregion

        #region Variables
        /// <summary>
        /// Guards RuleStates. Recursion is allowed, so a thread holding the write lock can enter
        /// again as a reader instead of throwing, for example an IpaCanShow handler calling
        /// GetLearningGuide.
        /// </summary>
        internal System.Threading.ReaderWriterLockSlim _rwLock = new System.Threading.ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private IRegistrationProvider _registrationProvider;
        public IHookProvider HookProvider;
        private IIpaHostProductRules _hostProductRules;
        #endregion
    }

    #region Class: Some simple calculations used by rules
    /// <summary>
    /// Just a bunch of simple static calculations used by rules.
    /// </summary>
    internal static class GenericRules
    {
        #region Helper Methods
        /// <summary>
        /// Calculates how high the IPA window should be, given how high the owner window is.
        /// </summary>
        internal static int CalcLGWindowHeight(int ownerHeight)
        {
            // Truncates toward zero: an owner height of 500 gives 450, and 333 gives 299 (299.7
            // truncated).
            return (int)(ownerHeight * 0.9);
        }

        /// <summary>
        /// Calculates the top Y offset of the IPA window, given the owner window top, height, and the IPAs new height.
        /// </summary>
        internal static int CalcLGWindowYOffset(int ownerTop, int ownerHeight, int LGWindowHgt)
        {
            // Centres the guide window vertically on the owner: top 100, height 500 and guide
            // height 450 give 100 + 50/2 = 125; integer division drops the half pixel when the
            // difference is odd.
            return ownerTop + ((ownerHeight - LGWindowHgt) / 2);
        }
        #endregion
    }
    #endregion
}
