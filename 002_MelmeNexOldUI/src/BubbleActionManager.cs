/*
 * Keeps the advisor bubbles open on one parent window, with at most one bubble for each target
 * control id. ShowBubble checks the action and takes the hook provider from the top-level window.
 * When a bubble is already open, it raises a collision event through BubbleActionService, and
 * handlers may cancel the new bubble. Otherwise it creates a BubbleMessage, wires up its events
 * and asks it to find its control. Bubble events are forwarded to the BubbleActionService
 * singleton. Hook notifications re-track the bubbles when the window moves; when the window is
 * destroyed, they close every bubble and remove this manager from the service's BubbleManagers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MelmeNex.Old.Common;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Security;
using MelmeNex.Old.Utilities;

namespace MelmeNex.Old.UI
{
	public class BubbleActionManager
	{

        /// <summary>
        /// The setter swaps subscriptions only when the instance changes: it detaches from the old
        /// provider, stores the new one, then attaches to it. Setting the same provider again does
        /// nothing, so repeated ShowBubble calls for one window do not add duplicate handlers.
        /// </summary>
        public MelmeNex.Old.Interfaces.IHookProvider HookProvider
        {
            get
            {
                return this.m_IHookProvider;
            }
            set
            {
                if (value != this.m_IHookProvider)
                {
                    this.DetachHookProvider();
                    this.m_IHookProvider = value;
                    this.AttachHookProvider();
                }
            }
        }
        /// <summary>
        /// This handle is the key used to remove this manager from
        /// BubbleActionService.Instance.BubbleManagers when the window is destroyed.
        /// </summary>
        public IntPtr ParentWindowHandle
        {
            get
            {
                return this.m_parentWindowHandle;
            }
        }
        public BubbleActionManager(IntPtr parentWindowHandle)
        {
            this.m_parentWindowHandle = parentWindowHandle;
        }
        /// <summary>
        /// Runs on every window-moved notification so that each open bubble can follow its control.
        /// </summary>
        private void TrackControls()
        {
            foreach (KeyValuePair<string, MelmeNex.Old.UI.BubbleMessage> keyValuePair in this.m_bubblesInWindow)
            {
                keyValuePair.Value.Track();
            }
        }
        /// <summary>
        /// The order matters: bubbles are closed and hooks released first, and only then is the
        /// manager dropped from the service's map.
        /// </summary>
        private void OnParentWindowClose()
        {
            this.Cleanup();
            BubbleActionService.Instance.BubbleManagers.Remove(this.ParentWindowHandle);
        }
        /// <summary>
        /// Keys are copied into an array first, because closing a bubble can remove its entry from
        /// the dictionary through bubble_Closed and DetachBubble while the loop runs.
        /// </summary>
        private void CloseAllBubbles()
        {
            string[] windowIds = new string[this.m_bubblesInWindow.Keys.Count];
            this.m_bubblesInWindow.Keys.CopyTo(windowIds, 0);
            foreach (string windowId in windowIds)
            {
                MelmeNex.Old.UI.BubbleMessage bubbleMessage = this.m_bubblesInWindow[windowId];
                bubbleMessage.Close();
            }
        }
        /// <summary>
        /// This is called only from the HookProvider setter, after the new provider has been
        /// stored.
        /// </summary>
        private void AttachHookProvider()
        {
            this.HookProvider.WindowDestroyed += new MelmeNex.Old.Interfaces.DestroyWindowHandler(this.WindowDestroyedEventHandler);
            this.HookProvider.WindowMoved += new MelmeNex.Old.Interfaces.MovedWindowHandler(this.WindowMovedEventHandler);
        }
        /// <summary>
        /// The null check covers the first assignment, when no provider has been attached yet.
        /// </summary>
        private void DetachHookProvider()
        {
            if (this.HookProvider != null)
            {
                this.HookProvider.WindowDestroyed -= new MelmeNex.Old.Interfaces.DestroyWindowHandler(this.WindowDestroyedEventHandler);
                this.HookProvider.WindowMoved -= new MelmeNex.Old.Interfaces.MovedWindowHandler(this.WindowMovedEventHandler);
            }
        }
        /// <summary>
        /// A control id that is not in the map is ignored. All seven handlers added in ShowBubble
        /// are removed, so the manager no longer reacts to this bubble.
        /// </summary>
        private void DetachBubble(MelmeNex.Old.UI.BubbleMessage bubble)
        {
            if (this.m_bubblesInWindow.ContainsKey(bubble.ActionData.WndID.ControlId))
            {
                this.m_bubblesInWindow.Remove(bubble.ActionData.WndID.ControlId);
            }
            bubble.SavingMessage -= new AdvisorMessageHandler(this.bubble_MessageSaved);
            bubble.CanShowMessage -= new AdvisorMessageHandler(this.bubble_CanShowMessage);
            bubble.PostShowMessage -= new AdvisorMessageHandler(this.bubble_PostShowMessage);
            bubble.ClickMessageLink -= new AdvisorMessageClickedHandler(this.bubble_ClickMessageLink);
            bubble.ClickMessageAction -= new AdvisorMessageClickedHandler(this.bubble_ClickMessageAction);
            bubble.ClickMessageState -= new AdvisorMessageClickedHandler(this.bubble_ClickMessageState);
            bubble.MessageClosed -= new AdvisorMessageClosedHandler(this.bubble_Closed);
        }
        /// <summary>
        /// If ActionData is not a BubbleActionData, the cast throws and the general catch marks the
        /// action NotExecuted. A BubbleMessageException also marks it NotExecuted and additionally
        /// fires post-execution. Any other exception only sets NotExecuted.
        /// </summary>
        public void ShowBubble(MelmeNex.Old.Interfaces.ActionDataContainer action)
        {
            try
            {
                MelmeNex.Old.Interfaces.ITopLevelWindowIdentification topLevelWindowIdentification = action.Element as MelmeNex.Old.Interfaces.ITopLevelWindowIdentification;
                MelmeNex.Old.UI.BubbleActionData bubbleActionData = (MelmeNex.Old.UI.BubbleActionData)action.ActionData;
                // An empty control id raises an ApplicationException, which ends with NotExecuted
                // and no post-execution event.
                if (!string.IsNullOrEmpty(bubbleActionData.WndID.ControlId))
                {
                    // A zero handle is accepted as it is. A non-zero handle must still be a live
                    // window, otherwise a BubbleMessageException is thrown.
                    if (topLevelWindowIdentification.WindowHandle == IntPtr.Zero || MelmeNex.Old.Common.Win32.IsWindow(topLevelWindowIdentification.WindowHandle))
                    {
                        this.HookProvider = topLevelWindowIdentification.GetIHookProvider();
                        if (this.HookProvider == null)
                        {
                            throw new System.ApplicationException("HookProvider cannot be null.");
                        }
                        bool cancelled = false;
                        // With one or more bubbles open, collision handlers receive the new action
                        // and the last bubble in the dictionary's Values order, and they decide
                        // through Cancel.
                        if (this.m_bubblesInWindow.Count >= 1)
                        {
                            AdvisorMessageCollisionEventArgs advisorMessageCollisionEventArgs = new AdvisorMessageCollisionEventArgs();
                            advisorMessageCollisionEventArgs.Action = action;
                            advisorMessageCollisionEventArgs.LastBubbleWindow = this.m_bubblesInWindow.Values.Last();
                            BubbleActionService.Instance.OnAdvisorMessageCollisionEvent(this, advisorMessageCollisionEventArgs);
                            cancelled = advisorMessageCollisionEventArgs.Cancel;
                            // Only execution voters get the NotExecuted result. A cancelled action
                            // is reported as finished in either case.
                            if (cancelled && action.Header.IsExecutionVoter)
                            {
                                action.Result = MelmeNex.Old.Interfaces.ActionResult.NotExecuted;
                            }
                            if (cancelled)
                            {
                                BubbleActionService.Instance.FirePostActionExecution(action);
                            }
                        }
                        // When a bubble already exists for this control id, nothing new is
                        // created, and this action gets no result and no post-execution event
                        // here.
                        if (!cancelled && !this.m_bubblesInWindow.ContainsKey(bubbleActionData.WndID.ControlId))
                        {
                            MelmeNex.Old.UI.BubbleMessage bubbleMessage = new MelmeNex.Old.UI.BubbleMessage(action, this);
                            bubbleMessage.InitialDelay = bubbleActionData.InitialDelay;
                            bubbleMessage.SavingMessage += new AdvisorMessageHandler(this.bubble_MessageSaved);
                            bubbleMessage.CanShowMessage += new AdvisorMessageHandler(this.bubble_CanShowMessage);
                            bubbleMessage.PostShowMessage += new AdvisorMessageHandler(this.bubble_PostShowMessage);
                            bubbleMessage.ClickMessageLink += new AdvisorMessageClickedHandler(this.bubble_ClickMessageLink);
                            bubbleMessage.ClickMessageAction += new AdvisorMessageClickedHandler(this.bubble_ClickMessageAction);
                            bubbleMessage.ClickMessageState += new AdvisorMessageClickedHandler(this.bubble_ClickMessageState);
                            bubbleMessage.MessageClosed += new MelmeNex.Old.UI.AdvisorMessageClosedHandler(this.bubble_Closed);
                            // The bubble is registered before RequestTargetControl, so it is
                            // already visible to TrackControls, CloseAllBubbles and DetachBubble
                            // when the request runs.
                            this.m_bubblesInWindow.Add(bubbleActionData.WndID.ControlId, bubbleMessage);
                            bubbleMessage.RequestTargetControl(bubbleActionData.WndID.ControlId, bubbleActionData.WndID.HostWindowId);
                        }
                    }
                    else
                    {
                        throw new BubbleMessageException("Parent handle is invalid.");
                    }
                }
                else
                {
                    throw new System.ApplicationException("Invalid target control id for bubble.");
                }
            }
            catch (BubbleMessageException)
            {
                action.Result = MelmeNex.Old.Interfaces.ActionResult.NotExecuted;
                BubbleActionService.Instance.FirePostActionExecution(action);
            }
            catch (System.Exception)
            {
                action.Result = MelmeNex.Old.Interfaces.ActionResult.NotExecuted;
            }
        }
        /// <summary>
        /// The bubbles are closed before the hooks are detached. The m_IHookProvider field keeps
        /// its value.
        /// </summary>
        public void Cleanup()
        {
            CloseAllBubbles();
            this.DetachHookProvider();
        }
		private void bubble_MessageSaved(object sender, AdvisorEventArgs args)
		{
			BubbleActionService.Instance.OnMessageSaved(sender, args);
		}

		private void bubble_PostShowMessage(object sender, AdvisorEventArgs e)
		{
			BubbleActionService.Instance.OnAdvisorMessagePostShow(sender, e);
		}

		private void bubble_CanShowMessage(object sender, AdvisorEventArgs e)
		{
			BubbleActionService.Instance.OnAdvisorMessageCanShow(sender, e);
		}

		/// <summary>
		/// The tracking id becomes the header id, then "|", then the bubble's tracking id, or a
		/// fixed fallback id when that is empty. For example, header "A1" with tracking "x" gives
		/// "A1|x". The steps then run in order: closed notification, setting the result, detaching,
		/// post-execution. Exceptions are swallowed.
		/// </summary>
		private void bubble_Closed(object sender, AdvisorMessageCloseEventArgs e)
		{
			try
			{
				MelmeNex.Old.UI.BubbleMessage bubbleMessage = sender as MelmeNex.Old.UI.BubbleMessage;
				if (bubbleMessage != null)
				{
					string trackingId = (string.IsNullOrEmpty(e.TrackingId) ? "f0c67ceb-2595-45d8-bc6d-babecfddf70a" : e.TrackingId);
					e.TrackingId = bubbleMessage.ActionDataContainer.Header.Id + "|" + trackingId;
					BubbleActionService.Instance.OnAdvisorMessageClosed(e);
					bubbleMessage.SetActionResult();
					this.DetachBubble(bubbleMessage);
					BubbleActionService.Instance.FirePostActionExecution(bubbleMessage.ActionDataContainer);
				}
			}
			catch(Exception)
			{
			}
		}
		/// <summary>
		/// The tracking id is the header id, then "|", then the clicked item's ID. Senders that are
		/// not a BubbleMessage are ignored.
		/// </summary>
		private void bubble_ClickMessageLink(object sender, AdvisorMessageClickedEventArgs e)
		{
			MelmeNex.Old.UI.BubbleMessage bubbleMessage = sender as MelmeNex.Old.UI.BubbleMessage;
			if (bubbleMessage != null)
			{
				e.TrackingId = bubbleMessage.ActionDataContainer.Header.Id + "|" + e.ID;
				BubbleActionService.Instance.OnAdvisorMessageLinkClicked(e);
			}
		}
		/// <summary>
		/// The arguments are forwarded unchanged, with no tracking id prefix.
		/// </summary>
		private void bubble_ClickMessageState(object sender, AdvisorMessageClickedEventArgs e)
		{
			BubbleActionService.Instance.OnAdvisorMessageStateClicked(e);
		}
		private void bubble_ClickMessageAction(object sender, AdvisorMessageClickedEventArgs e)
		{
			BubbleActionService.Instance.OnAdvisorMessageActionClicked(e);
		}
		private void WindowDestroyedEventHandler(object sender, MelmeNex.Old.Interfaces.DestroyWindowEventArgs e)
		{
			this.OnParentWindowClose();
		}
		private void WindowMovedEventHandler(object sender, MelmeNex.Old.Interfaces.MoveWindowEventArgs e)
		{
			this.TrackControls();
		}
		private IntPtr m_parentWindowHandle;
		private MelmeNex.Old.Interfaces.IHookProvider m_IHookProvider;
		/// <summary>
		/// Maps each target control id to its open bubble. An entry is added in ShowBubble and
		/// removed by DetachBubble.
		/// </summary>
		private Dictionary<string, MelmeNex.Old.UI.BubbleMessage> m_bubblesInWindow = new Dictionary<string, MelmeNex.Old.UI.BubbleMessage>();
	}
}
