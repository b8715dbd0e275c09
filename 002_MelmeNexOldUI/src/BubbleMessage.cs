using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using MelmeNex.Old.Common;
using System.IO;
using System.Drawing.Drawing2D;
using MelmeNex.Old.Interfaces;
using MelmeNex.Old.Utilities;
using System.Timers;
using System.Windows.Forms;


namespace MelmeNex.Old.UI
{
    /// <summary>
    /// 
    /// </summary>
    internal class BubbleMessage : AdvisorMessageBase
    {
        #region RegionAndDrawing2DConstants

        /// <summary>
        /// Corner arc size in pixels; every path below subtracts it from the far edge so that the
        /// arc's bounding square fits inside the shape.
        /// </summary>
        private const int RADIUS = 25;
        /// <summary>
        /// The arrow adds this many pixels to both the width and the height of the form, so
        /// TotalWidth and TotalHeight are 35 pixels larger than the bubble whenever an arrow is
        /// shown.
        /// </summary>
        public const int ARROW_LENGTH = 35;
        public const int BORDER_WIDTH = 2;

        /// <summary>
        /// These are passed as the forShadow argument. FOR_FORM builds the window region, and
        /// FOR_SHADOW builds the halo outline, which is widened by HaloMargin.
        /// </summary>
        private const bool FOR_FORM = false;
        private const bool FOR_SHADOW = true;

        #endregion RegionAndDrawing2DConstants

        /// <summary>
        /// The element to use as a pseudo element to indicate that the bubble be forever closed, cancelled, or dismissed.
        /// </summary>
        internal const string MISC_CLOSE_PSEUDO_ELEMENT_ID = "f0c67ceb-2595-45d8-bc6d-babecfddf70a";

        #region Events

        /// <summary>
        /// Occurs when the message is closed.
        /// </summary>
        public event AdvisorMessageClosedHandler MessageClosed;

        #endregion //Events

        // Raises the MessageClosed event
        /// <summary>
        /// Called when [message closed].
        /// </summary>
        protected virtual void OnMessageClosed()
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            AdvisorMessageClosedHandler handler = MessageClosed;
            if (handler != null)
            {
                AdvisorMessageCloseEventArgs e = new AdvisorMessageCloseEventArgs(ActionDataContainer, SourceElementId);
                // Subscribers can tell a bubble whose page finished loading apart from one that
                // closed before it was ever displayed.
                e.MessageWasShown = this.MessageShown;
                handler(this, e);
            }
        }

        /// <summary>
        /// Creates the round rectangle path for form.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        private GraphicsPath CreateRoundRectanglePathForForm(int width, int height)
        {
            // This fits the CreateDrawPath delegate, so the shrinking form can rebuild a plain
            // rounded outline at each size it animates through.
            return CreateRoundRectanglePath(width, height, FOR_FORM);
        }

        /// <summary>
        /// Called when [saving message].
        /// </summary>
        protected override void OnSavingMessage()
        {
            //Capture a image of the message

            Image img = ShrinkingForm.CaptureWindow(
                this.Handle, this.BubbleBounds.X, this.BubbleBounds.Y, this.BubbleBounds.Width, this.BubbleBounds.Height);

            //Draw a ShrinkingForm
            ShrinkingForm shrink = new ShrinkingForm(this.Handle);
            // The shrink form draws its outline through this callback, so it uses the same corner
            // radius as the bubble.
            shrink.m_createDrawPath = new ShrinkingForm.CreateDrawPath(this.CreateRoundRectanglePathForForm);

            if (this.Owner != null)
                shrink.Owner = this.Owner;

            // The region is copied so the shrink animation starts with exactly the bubble's
            // current shape, arrow included.
            shrink.Region = this.Region;

            // This reads the native owner set in the constructor through GWL_HWNDPARENT. That
            // owner can be a window of another process, which the Owner property cannot represent.
            IntPtr thisOwnerPtr = Win32.GetWindowLong(this.Handle, (int)Win32.GetWindowLongFlags.GWLP_HWNDPARENT);
            shrink.Animate(thisOwnerPtr, img, this.Location);

            //If the shrink form is activated after animation, bring its parent form to top.
            IntPtr activeWindow = Win32.GetActiveWindow();
            // The shrink form can end up active once the animation finishes. When that happens,
            // the host window is raised so it does not drop behind other windows.
            if (activeWindow == shrink.Handle)
                this.BringParentToFront();

            // The bubble is hidden only after the animation. The image was captured before this,
            // while the window was still visible.
            this.Hide();

            // This repaints the owner at once so the area the bubble uncovered does not stay blank
            // until the next paint.
            if (this.Owner != null)
                this.Owner.Update();

            // The base handler runs last, after the visual shrink and hide are done.
            base.OnSavingMessage();
        }

        /// <summary>
        /// Called when [shown].
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            // Without a parent window there is nothing to track, so the bubble keeps the location
            // it already has.
            if (m_parentWindow != null)
            {
                this.Track();
            }
            base.OnShown(e);
        }

        /// <summary>
        /// Called when window is finally shown
        /// </summary>
        /// <param name="e">The <see cref="MelmeNex.Old.Utilities.AdvisorEventArgs"/> instance containing the event data.</param>
        protected override void OnWindowShown(AdvisorEventArgs args)
        {
            // The window-shown notification goes out only after the HTML document has loaded,
            // because MessageShown is set in the DocumentCompleted handler. Earlier calls are
            // dropped.
            if (this.MessageShown)
                base.OnWindowShown(args);
        }

        /// <summary>
        /// Sets the action result.
        /// </summary>
        internal void SetActionResult()
        {
            // A bubble closed before its page loaded is recorded as NotSeen, and any other bubble
            // is recorded as Seen.
            if (!MessageShown)
                SetActionResult(ActionResult.NotSeen);
            else
                SetActionResult(ActionResult.Seen);
        }

        /// <summary>
        /// Sets the action result.
        /// </summary>
        /// <param name="actionResult">The action result.</param>
        internal void SetActionResult(ActionResult result)
        {
            this.ActionDataContainer.Result = result;
        }

        #region ChangeMessageFn
        private delegate BubbleMessage SetManualDisplayFn(bool bManualDisplay);
        /// <summary>
        /// Sets a manual display for the bubble.
        /// </summary>
        /// <param name="bManualDisplay">if set to <c>true</c> [b manual display].</param>
        /// <returns></returns>
        public BubbleMessage SetManualDisplay(bool bManualDisplay)
        {
            // This call can come from a worker thread, so it is marshalled to the UI thread. The
            // return value is this instance, which allows calls to be chained.
            if (this.InvokeRequired)
            {
                return (BubbleMessage)this.Invoke(
                    new SetManualDisplayFn(this.SetManualDisplay), new object[] { bManualDisplay });
            }
            else
            {
                m_bManualDisplay = bManualDisplay;
                return this;
            }
        }

        /// <summary>
        /// Resets the manual display.
        /// </summary>
        private void ResetManualDisplay()
        {
            SetManualDisplay(false);
        }

        private delegate void ShowNoActivateFn(IntPtr handle);
        public override void ShowNoActivate(IntPtr handle)
        {
            // Showing the window must happen on the thread that owns it.
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowNoActivateFn(this.ShowNoActivate), new object[] { handle });
            }
            else
            {
                base.ShowNoActivate(handle);
            }
        }

        private delegate void TrackFn();
        public override void Track()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has moved the bubble.
                this.Invoke(new TrackFn(this.Track));
            }
            else
            {
                // There is nothing to follow until SetTargetControl has supplied tracking.
                if (this.TargetTracking != null)
                {
                    try
                    {
                        // Reading the coordinates can throw InvalidOperationException. It is
                        // ignored, and the bubble keeps its last position until the next Track
                        // call.
                        TrackInternal(this.TargetTracking.GetCoordinates());
                    }
                    catch (System.InvalidOperationException)
                    {

                    }
                }
            }
        }

        private void TrackInternal(System.Windows.Rect wRect)
        {


            RectangleF cRect = new RectangleF(new PointF((float)wRect.Location.X, (float)wRect.Location.Y), new SizeF((float)wRect.Size.Width, (float)wRect.Size.Height));
            // A field with zero width or height, such as one that is hidden or collapsed, leaves
            // the bubble where it is.
            if ((cRect.Height != 0) && (cRect.Width != 0))
            {
                Point ptToTrack = new Point();
                // The horizontal centre of the field is used. For a field at X=100 that is 80
                // wide, the arrow points at X=140.
                ptToTrack.X = ((int)(cRect.Right - cRect.Width / 2));

                int x = 0;
                int y = 0;
                switch (this.ArrowCorner)
                {
                    // The arrow points up from the bubble's top-right corner, so the form sits
                    // below the field with its right edge on the field's centre. With
                    // ActionData.Width 200, TotalWidth is 200+4+35=239, and for centre 140 the
                    // result is x=140-239=-99.
                    case BubbleActionData.ArrowLocation.TopRight:
                        ptToTrack.Y = (int)cRect.Bottom;
                        x = (ptToTrack.X - this.TotalWidth);
                        y = (ptToTrack.Y);
                        break;
                    // The arrow points down from the bottom-right corner, so the whole form, arrow
                    // included, sits above the field.
                    case BubbleActionData.ArrowLocation.BottomRight:
                        ptToTrack.Y = (int)cRect.Top;
                        x = (ptToTrack.X - this.TotalWidth);
                        y = (ptToTrack.Y - this.TotalHeight);
                        break;
                    // The left edge of the form is on the field's centre, and the form sits above
                    // the field.
                    case BubbleActionData.ArrowLocation.BottomLeft:
                        ptToTrack.Y = (int)cRect.Top;
                        x = (ptToTrack.X);
                        y = (ptToTrack.Y - this.TotalHeight);
                        break;
                    // The left edge of the form is on the field's centre, and the form sits below
                    // the field.
                    case BubbleActionData.ArrowLocation.TopLeft:
                        ptToTrack.Y = (int)cRect.Bottom;
                        x = (ptToTrack.X);
                        y = (ptToTrack.Y);
                        break;
                    case BubbleActionData.ArrowLocation.None:
                        // With no arrow, the top-left corner of the bubble sits at the centre of
                        // the field.
                        ptToTrack.Y = (int)((cRect.Top + cRect.Bottom) / 2);
                        x = (ptToTrack.X);
                        y = (ptToTrack.Y);
                        break;
                }

                // On the first placement the form shrinks to 1x1, so nothing with an unloaded page
                // is visible. The real size is saved here and restored in the DocumentCompleted
                // handler.
                if (firstShow)
                {
                    Size s1 = new Size(1, 1);
                    initSize = Size;
                    SetSize(s1);
                    firstShow = false;
                }
                // The offsets from the action data are added after the corner has been chosen, so
                // they shift the bubble in every arrow position.
                this.SetLocation(new Point(x + this.XParentOffset, y + this.YParentOffset));

            }
        }


        private delegate void SetLocationFn(Point location);
        public void SetLocation(Point location)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    object[] args = { location };
                    // This delegate is static, so it is shared by all BubbleMessage instances.
                    // Each constructor overwrites it, and Dispose clears it. Any failure during
                    // the cross-thread call is ignored.
                    this.Invoke(m_delegSetLocation, args);
                }
                catch (System.Exception)
                {
                    // Not critical if this doesn't happen.
                }
            }
            else
            {
                this.Location = location;
            }
        }


        private delegate void SetSizeFn(Size size);
        public void SetSize(Size size)
        {

            if (this.InvokeRequired)
            {
                try
                {
                    object[] args = { size };
                    // Like SetLocation, this goes through the shared static delegate, and
                    // exceptions from a cross-thread call are ignored.
                    this.Invoke(m_delegSetSize, args);

                }
                catch (System.Exception)
                {
                    // Not critical if this doesn't happen.
                }

            }
            else
            {

                this.Size = size;
            }
        }

        #endregion

        #region Bubble_Gui

        /// <summary>
        /// Requests the target control.
        /// </summary>
        /// <param name="controlID">The control ID.</param>
        /// <param name="hostWindowID">The parent window ID.</param>
        internal void RequestTargetControl(string controlID, string hostWindowID)
        {
            // Reading Handle forces the window handle to exist, so InvokeRequired gives the
            // correct answer when the tracking callback arrives on another thread.
            IntPtr handle = this.Handle;

            // The lookup finishes asynchronously. SetTargetControl is called with the result, and
            // the result may be null.
            this.m_parentWindow.RequestChildWindowForTracking(controlID, hostWindowID, SetTargetControl);
        }

        private delegate void SetTargetControlFn(IFieldWindowIdentification targetControl, IWindowTracking tracking);

        /// <summary>
        /// Targets the control callback.
        /// </summary>
        /// <param name="targetControl">The target control.</param>
        internal void SetTargetControl(IFieldWindowIdentification targetControl, IWindowTracking tracking)
        {
            if (this.InvokeRequired)
            {
                SetTargetControlFn del = new SetTargetControlFn(this.SetTargetControl);
                object[] args = { targetControl, tracking };
                // Invoke blocks the calling thread until the UI thread has stored the target and
                // shown or closed the bubble.
                this.Invoke(del, args);
            }
            else
            {
                this.TargetControl = targetControl;
                this.TargetTracking = tracking;

                // we really need both the control and its assosciated tracking to show this bubble
                if ((null != this.TargetControl) && (null != this.TargetTracking))
                {
                    DisplayBubbleNoActivate();
                }
                else
                {
                    // if the target control cannot be found, then log it and close the bubble
                    IPALogger.Instance.WriteEvent(IPALogger.RecordType.Info, string.Format("Could not locate target field '{0}'", this.ActionData.WndID.ControlId));
                    // When the field cannot be found, the bubble closes without ever being shown,
                    // which makes MessageShown false for the close event.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Displays the bubble NO activate.
        /// </summary>
        private void DisplayBubbleNoActivate()
        {
            try
            {
                // The bubble closes unless one of these conditions holds: the tracked field is
                // visible, or the field has no identifier but its top window does.
                bool closeBubble = true;
                string fieldURL = this.TargetControl.WindowIdentifier;
                string topWindowURL = TargetControl.TopWindowIdentification.WindowIdentifier;
                if (this.TargetTracking.IsVisible ||
                    (string.IsNullOrEmpty(fieldURL) && !string.IsNullOrEmpty(topWindowURL)))
                    closeBubble = false;

                // if the bubble shouldn't be shown, then close it to prevent further execution
                if (this.CancelShow || closeBubble)
                {
                    if (this.CancelShow)
                        IPALogger.Instance.WriteEvent(IPALogger.RecordType.Info, "DisplayBubbleNoActivate - bubble will close because showing is canceled..");
                    else if (closeBubble)
                        IPALogger.Instance.WriteEvent(IPALogger.RecordType.Info, "DisplayBubbleNoActivate - bubble will close because target control is not visible.");

                    this.Close();
                }
                else if (!this.Visible)
                {
                    // The bubble is shown without taking focus away from the host application, and
                    // only if it is not visible already.
                    this.ShowNoActivate(ParentHandle);
                }

            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Fields

        private Size initSize;
        private bool m_bManualDisplay = false;
        private HtmlDocument m_doc;
        private string m_bubbleMessageFilePath;
        /// <summary>
        /// These delegates are static fields, not per-instance fields, and they are assigned in the
        /// constructor.
        /// </summary>
        private static SetLocationFn m_delegSetLocation;
        private static SetSizeFn m_delegSetSize;

        private GraphicsPath m_formPath;

        private bool m_windowClosed;
        private IContainer components;
        private AdvisorWebBrowser m_browserBubbleText;

        #endregion

        #region HelperFunctions

        /// <summary>
        /// Brings the parent to front.
        /// </summary>
        private void BringParentToFront()
        {
            // There is nothing to raise without a parent handle, and nothing to raise if the
            // message never loaded.
            if (ParentHandle == IntPtr.Zero)
                return;
            if (MessageShown == false)
                return;
            else
            {
                uint flags = Win32.SWP_NOSIZE | Win32.SWP_NOMOVE | Win32.SWP_SHOWWINDOW;
                // HWND_TOP
                Win32.SetWindowPos(ParentHandle, new IntPtr(0), 0, 0, 0, 0, flags);

            }
        }

        #endregion

        #region RegionAndDrawing2D

        /// <summary>
        /// The path is built from four corner arcs, and CloseFigure joins them with straight edges.
        /// For the shadow, the right and bottom arcs move outward by HaloMargin. For example, with
        /// width 200 the top-right arc starts at x=175, or at x=205 when HaloMargin is 30.
        /// </summary>
        private GraphicsPath CreateRoundRectanglePath(int width, int height, bool forShadow)
        {
            GraphicsPath path = new GraphicsPath();
            float cornerRadius = RADIUS;
            int shadowMargin = 0;
            if (forShadow)
                shadowMargin = HaloMargin;

            // HaloBounds is recorded only for the shadow path, and it covers the bubble plus the
            // margin.
            if (forShadow)
                HaloBounds = new Rectangle(0, 0, width + HaloMargin, height + HaloMargin);

            // Add Arc to lose the transparent corners
            // Add Top Left corner arc
            path.AddArc(0, 0, cornerRadius, cornerRadius, 180, 90);

            // Add Top Right corner arc
            path.AddArc((width - RADIUS) + shadowMargin, 0, cornerRadius, cornerRadius, 270, 90);

            //Add bottom right
            path.AddArc((width - RADIUS) + shadowMargin, (height - RADIUS) + shadowMargin, cornerRadius, cornerRadius, 0, 90);

            //bottom left
            path.AddArc(0, (height - RADIUS) + shadowMargin, cornerRadius, cornerRadius, 90, 90);

            //End and close the path
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// The ArrowLocation.None case adds no figure here. SetRegionData uses
        /// CreateRoundRectanglePath for that case.
        /// </summary>
        private GraphicsPath CreateRoundRectanglePathWithArrow(bool forShadow)
        {
            GraphicsPath path = new GraphicsPath();

            int shadowMargin = 0;
            if (forShadow)
                shadowMargin = HaloMargin;

            float cornerRadius = RADIUS;

            // based on where we need to show the bubble.. ArrowPath, BubblePath and HaloPath are drawn.
            switch (this.ArrowCorner)
            {
                case BubbleActionData.ArrowLocation.TopRight:
                    this.BubbleArrowPathTopRight(forShadow, path, shadowMargin, cornerRadius);
                    break;

                case BubbleActionData.ArrowLocation.BottomRight:
                    this.BubbleArrowPathBottomRight(forShadow, path, shadowMargin, cornerRadius);
                    break;

                case BubbleActionData.ArrowLocation.BottomLeft:
                    this.BubbleArrowPathBottomLeft(forShadow, path, shadowMargin, cornerRadius);
                    break;

                case BubbleActionData.ArrowLocation.TopLeft:
                    this.BubbleArrowPathTopLeft(forShadow, path, shadowMargin, cornerRadius);
                    break;
            }

            //End and close the path
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Every arrow builder sets HaloBounds first, whether the path is for the form or the
        /// shadow. Points are added clockwise from the top-left so that the joined figure does not
        /// cross itself.
        /// </summary>
        private void BubbleArrowPathTopLeft(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new Rectangle(ARROW_LENGTH,
                ARROW_LENGTH,
                this.BubbleWidth + HaloMargin,
                this.BubbleHeight + HaloMargin);

            // For the shadow, the arrow goes into its own ArrowPath and the halo outline gets a
            // normal corner arc. For the form, the arrow lines replace the top-left arc, so the
            // tip at (0,0) becomes part of the window region.
            if (forShadow)
            {
                //Add the arc
                path.AddArc(ARROW_LENGTH /* 35 */, ARROW_LENGTH /* 35 */, cornerRadius, cornerRadius, 180, 90);

                //Add a line and close the figure
                ArrowPath = new GraphicsPath();
                // The arrow runs from the bubble's left edge, RADIUS pixels below its top, to the
                // tip at (0,0). It then returns along the top edge to a point RADIUS pixels from
                // the left.
                ArrowPath.AddLine(new Point(ARROW_LENGTH + (shadowMargin / 2), ARROW_LENGTH + RADIUS + shadowMargin),
                    new Point(0, 0));
                ArrowPath.AddLine(new Point(0, 0),
                    new Point(ARROW_LENGTH + RADIUS + shadowMargin, ARROW_LENGTH + (shadowMargin / 2)));
            }
            else
            {
                path.AddLine(new Point(ARROW_LENGTH, ARROW_LENGTH + RADIUS),
                    new Point(0, 0));
                path.AddLine(new Point(0, 0),
                    new Point(ARROW_LENGTH + RADIUS, ARROW_LENGTH));
            }

            // Add Top Right corner arc
            path.AddArc(this.BubbleWidth + ARROW_LENGTH + (shadowMargin - RADIUS), ARROW_LENGTH, cornerRadius,
                cornerRadius, 270, 90);

            //Add bottom right
            path.AddArc(this.BubbleWidth + ARROW_LENGTH + (shadowMargin - RADIUS),
                (this.BubbleHeight + ARROW_LENGTH - RADIUS) + shadowMargin, cornerRadius, cornerRadius, 0, 90);

            //bottom left
            path.AddArc(ARROW_LENGTH, (this.BubbleHeight + ARROW_LENGTH - RADIUS) + shadowMargin, cornerRadius,
                cornerRadius, 90, 90);
        }

        /// <summary>
        /// The bubble starts ARROW_LENGTH pixels from the left, and its top is at y=0. The tip at
        /// (0, BubbleHeight+35) lies below and to the left of the bubble.
        /// </summary>
        private void BubbleArrowPathBottomLeft(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new Rectangle(ARROW_LENGTH, 0,
                this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);

            // Add Top Left corner arc
            path.AddArc(ARROW_LENGTH, 0, cornerRadius, cornerRadius, 180, 90);

            // Add Top Right corner arc
            path.AddArc(
                this.BubbleWidth + ARROW_LENGTH + (shadowMargin - RADIUS), 0, cornerRadius, cornerRadius, 270, 90);

            //Add bottom right
            path.AddArc(this.BubbleWidth + ARROW_LENGTH + (shadowMargin - RADIUS),
                (this.BubbleHeight - RADIUS) + shadowMargin, cornerRadius, cornerRadius, 0, 90);

            // The arrow is added last so the figure closes from the tip back to the top-left arc.
            if (forShadow)
            {
                //bottom left
                path.AddArc(ARROW_LENGTH, (this.BubbleHeight - RADIUS) + shadowMargin,
                    cornerRadius, cornerRadius, 90, 90);

                //Add a line and close the figure
                ArrowPath = new GraphicsPath();
                ArrowPath.AddLine(new Point(ARROW_LENGTH + RADIUS + shadowMargin, this.BubbleHeight + (shadowMargin / 2)),
                    new Point(0, this.BubbleHeight + ARROW_LENGTH + shadowMargin));
                ArrowPath.AddLine(new Point(0, this.BubbleHeight + ARROW_LENGTH + shadowMargin),
                    new Point(ARROW_LENGTH + shadowMargin, this.BubbleHeight - RADIUS - shadowMargin));
            }
            else
            {
                //Add a line and close the figure
                path.AddLine(new Point(ARROW_LENGTH + RADIUS, this.BubbleHeight),
                    new Point(0, this.BubbleHeight + ARROW_LENGTH));
                path.AddLine(new Point(0, this.BubbleHeight + ARROW_LENGTH),
                    new Point(ARROW_LENGTH, this.BubbleHeight - RADIUS));
            }
        }

        /// <summary>
        /// The bubble starts at (0,0), and the tip is at (BubbleWidth+35, BubbleHeight+35). The
        /// arrow lines are inserted between the right and bottom edges, in place of the
        /// bottom-right arc on the form.
        /// </summary>
        private void BubbleArrowPathBottomRight(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new Rectangle(0, 0,
                this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);

            // Add Top Left corner arc
            path.AddArc(0, 0, cornerRadius, cornerRadius, 180, 90);

            // Add Top Right corner arc
            path.AddArc(this.BubbleWidth + (shadowMargin - RADIUS), 0, cornerRadius, cornerRadius, 270, 90);

            // Only the shadow outline keeps the bottom-right arc, because its arrow is stored
            // separately in ArrowPath.
            if (forShadow)
            {
                //Add bottom right
                path.AddArc(this.BubbleWidth + (shadowMargin - RADIUS), (this.BubbleHeight - RADIUS) + shadowMargin,
                    cornerRadius, cornerRadius, 0, 90);

                //Add a line and close the figure
                ArrowPath = new GraphicsPath();
                ArrowPath.AddLine(new Point(this.BubbleWidth, this.BubbleHeight - RADIUS - shadowMargin),
                    new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, this.BubbleHeight + ARROW_LENGTH + shadowMargin));
                ArrowPath.AddLine(new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, this.BubbleHeight + ARROW_LENGTH + shadowMargin),
                    new Point(this.BubbleWidth - RADIUS - shadowMargin, this.BubbleHeight));
            }
            else
            {
                //Add a line and close the figure
                path.AddLine(new Point(this.BubbleWidth, this.BubbleHeight - RADIUS),
                    new Point(this.BubbleWidth + ARROW_LENGTH, this.BubbleHeight + ARROW_LENGTH));
                path.AddLine(new Point(this.BubbleWidth + ARROW_LENGTH, this.BubbleHeight + ARROW_LENGTH),
                    new Point(this.BubbleWidth - RADIUS, this.BubbleHeight));
            }

            //bottom left
            path.AddArc(0, (this.BubbleHeight - RADIUS) + shadowMargin, cornerRadius, cornerRadius, 90, 90);
        }

        /// <summary>
        /// The bubble starts ARROW_LENGTH pixels down, and the tip is at (BubbleWidth+35, 0) above
        /// the top-right corner.
        /// </summary>
        private void BubbleArrowPathTopRight(bool forShadow, GraphicsPath path, int shadowMargin, float cornerRadius)
        {
            this.HaloBounds = new Rectangle(0, ARROW_LENGTH,
                this.BubbleWidth + HaloMargin, this.BubbleHeight + HaloMargin);

            //Add the arc

            path.AddArc(0, ARROW_LENGTH /* 35 */, cornerRadius, cornerRadius, 180, 90);

            if (forShadow)
            {
                path.AddArc(this.BubbleWidth + (shadowMargin - RADIUS), ARROW_LENGTH /* 35 */, cornerRadius, cornerRadius, 270, 90);

                //Add a line and close the figure
                ArrowPath = new GraphicsPath();
                ArrowPath.AddLine(new Point(this.BubbleWidth - RADIUS - shadowMargin, ARROW_LENGTH + shadowMargin),
                    new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, 0));
                ArrowPath.AddLine(new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, 0),
                    new Point(this.BubbleWidth + (shadowMargin / 2), ARROW_LENGTH + RADIUS + shadowMargin));
            }
            else
            {
                // Here shadowMargin is always 0, so these are plain form coordinates.
                path.AddLine(new Point(this.BubbleWidth - RADIUS + (shadowMargin / 2), ARROW_LENGTH),
                    new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, 0));
                path.AddLine(new Point(this.BubbleWidth + ARROW_LENGTH + shadowMargin, 0),
                    new Point(this.BubbleWidth + shadowMargin, ARROW_LENGTH + RADIUS + (shadowMargin / 2)));
            }

            path.AddArc(this.BubbleWidth - RADIUS + shadowMargin, this.BubbleHeight + ARROW_LENGTH - RADIUS + shadowMargin,
                cornerRadius, cornerRadius, 0, 90);
            path.AddArc(0, this.BubbleHeight + ARROW_LENGTH - RADIUS + shadowMargin, cornerRadius,
                cornerRadius, 90, 90);
        }

        /// <summary>
        /// The browser is inset by 2 pixels to match the 4 pixels added to BubbleWidth and
        /// BubbleHeight in the constructor. It moves right and down by ARROW_LENGTH when the arrow
        /// occupies the left or top strip. This must agree with BubbleBounds.
        /// </summary>
        private void PositionBrowserControl()
        {
            switch (this.ArrowCorner)
            {
                case BubbleActionData.ArrowLocation.TopRight:
                    this.m_browserBubbleText.Location = new Point(2, 2 + ARROW_LENGTH);
                    break;
                case BubbleActionData.ArrowLocation.BottomRight:
                    this.m_browserBubbleText.Location = new Point(2, 2);
                    break;
                case BubbleActionData.ArrowLocation.BottomLeft:
                    this.m_browserBubbleText.Location = new Point(Math.Abs(2 + ARROW_LENGTH), 2);
                    break;
                case BubbleActionData.ArrowLocation.TopLeft:
                    this.m_browserBubbleText.Location = new Point(Math.Abs(2 + ARROW_LENGTH), 2 + ARROW_LENGTH);
                    break;
                case BubbleActionData.ArrowLocation.None:
                    this.m_browserBubbleText.Location = new Point(2, 2);
                    break;

            }
        }

        /// <summary>
        /// Sets the region data.
        /// </summary>
        protected override void SetRegionData()
        {
            // Both paths depend on BubbleWidth, BubbleHeight, ArrowCorner and HaloMargin, so this
            // must run again after any of them changes.
            if (this.ArrowCorner == BubbleActionData.ArrowLocation.None)
            {
                m_formPath = this.CreateRoundRectanglePath(this.TotalWidth, this.TotalHeight, FOR_FORM);
                this.HaloPath = CreateRoundRectanglePath(this.TotalWidth, this.TotalHeight, FOR_SHADOW);
            }
            else
            {
                m_formPath = this.CreateRoundRectanglePathWithArrow(FOR_FORM);
                this.HaloPath = this.CreateRoundRectanglePathWithArrow(FOR_SHADOW);
            }

            Region newRegion = new Region(m_formPath);
            // The old region is emptied before the new one is assigned.
            if (this.Region != null)
                this.Region.MakeEmpty();
            this.Region = newRegion;

            //Create the browser region.
            GraphicsPath browserPath;
            // The browser gets its own rounded region so its corners do not cover the rounded
            // corners of the form.
            browserPath = this.CreateRoundRectanglePath(this.m_browserBubbleText.Width, this.m_browserBubbleText.Height, FOR_FORM);
            Region newBrowserRegion = new Region(browserPath);
            if (this.m_browserBubbleText.Region != null)

            {
                this.m_browserBubbleText.Region.MakeEmpty(); 
            }
            this.m_browserBubbleText.Region = newBrowserRegion;
        }

        #endregion

        #region UIControlContainer

        public BubbleActionData ActionData
        {
            // This is null when the container holds a different action type. The constructor
            // dereferences it, so only BubbleActionData containers are accepted.
            get { return this.m_actionDataContainer.ActionData as BubbleActionData; }
        }

        public ActionDataContainer ActionDataContainer
        {
            get { return this.m_actionDataContainer; }
            set { this.m_actionDataContainer = value; }
        }

        internal string SourceElementId { get; set; }


        #endregion //UIControlContainer

        #region UIControl

        /// <summary>
        /// Gets a value indicating whether [allow show tip].
        /// </summary>
        /// <value><c>true</c> if [allow show tip]; otherwise, <c>false</c>.</value>
        public bool AllowShowMessage { get; set; }

        public string MessagePath
        {
            get { return this.m_bubbleMessageFilePath; }
            set
            {
                this.m_bubbleMessageFilePath = value;
            }
        }

        /// <summary>
        /// Gets the offset in pixels from the X parent.
        /// </summary>
        /// <value>The X parent offset.</value>
        private int XParentOffset { get; set; }

        /// <summary>
        /// Gets the offset in pixels from the Y parent.
        /// </summary>
        /// <value>The Y parent offset.</value>
        private int YParentOffset { get; set; }

        /// <summary>
        /// Gets the height of the total.
        /// </summary>
        /// <value>The height of the total.</value>
        private int TotalHeight
        {
            get
            {
                // The arrow adds ARROW_LENGTH to the form height only when an arrow is shown. For
                // example, ActionData.Height 100 gives BubbleHeight 104, and TotalHeight 139 with
                // an arrow.
                if (this.ArrowCorner == BubbleActionData.ArrowLocation.None) return this.BubbleHeight;
                return this.BubbleHeight + ARROW_LENGTH;
            }
        }

        /// <summary>
        /// Gets the width of the total.
        /// </summary>
        /// <value>The width of the total.</value>
        private int TotalWidth
        {
            get
            {
                // In the same way, ActionData.Width 200 gives a width of 204 without an arrow and
                // 239 with one.
                if (this.ArrowCorner == BubbleActionData.ArrowLocation.None) return this.BubbleWidth;
                return this.BubbleWidth + ARROW_LENGTH;
            }
        }

        /// <summary>
        /// Gets the height of the bubble.
        /// </summary>
        /// <value>The height of the bubble.</value>
        public int BubbleHeight { get; protected set; }

        /// <summary>
        /// Gets the width of the bubble.
        /// </summary>
        /// <value>The width of the bubble.</value>
        public int BubbleWidth { get; protected set; }

        /// <summary>
        /// Gets or sets the arrow corner.
        /// </summary>
        /// <value>The arrow corner.</value>
        internal BubbleActionData.ArrowLocation ArrowCorner { get; set; }

        /// <summary>
        /// Gets the halo path.
        /// </summary>
        /// <value>The halo path.</value>
        public GraphicsPath HaloPath { get; private set; }

        /// <summary>
        /// Gets the arrow path.
        /// </summary>
        /// <value>The arrow path.</value>
        public GraphicsPath ArrowPath { get; protected set; }

        #endregion

        #region Positonalproperties

        /// <summary>
        /// Gets the bubble bounds.
        /// </summary>
        /// <value>The bubble bounds.</value>
        public Rectangle BubbleBounds
        {
            get
            {
                // These bounds are the bubble body in form coordinates, without the arrow strip.
                // They must match the offsets used in PositionBrowserControl and in the path
                // builders.
                Rectangle bubbleBounds = new Rectangle();

                switch (ArrowCorner)
                {
                    case BubbleActionData.ArrowLocation.TopRight:
                        bubbleBounds = new Rectangle(0, ARROW_LENGTH, this.BubbleWidth, this.BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.BottomRight:
                        bubbleBounds = new Rectangle(0, 0, this.BubbleWidth, this.BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.BottomLeft:
                        bubbleBounds = new Rectangle(ARROW_LENGTH, 0, this.BubbleWidth, this.BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.TopLeft:
                        bubbleBounds = new Rectangle(ARROW_LENGTH, ARROW_LENGTH, this.BubbleWidth, this.BubbleHeight);
                        break;
                    case BubbleActionData.ArrowLocation.None:
                        bubbleBounds = new Rectangle(0, 0, this.BubbleWidth, this.BubbleHeight);
                        break;
                }
                return bubbleBounds;
            }
        }

        public override Rectangle ParentBounds
        {
            get
            {
                // The halo and the saving capture use only the bubble body, not the full form that
                // includes the arrow.
                return BubbleBounds;
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BubbleMessage"/> class.
        /// </summary>
        /// <param name="action">The action.</param>
        public BubbleMessage(ActionDataContainer action, BubbleActionManager manager)
            : base()
        {
            InitializeComponent();
            // The 4 pixels add a 2-pixel margin on each side around the browser, which
            // PositionBrowserControl keeps in place.
            this.m_browserBubbleText.ScriptErrorsSuppressed = true;
            // Copy all of the local properties
            this.ActionDataContainer = action;

            // Manual start position is needed because placement is driven by TrackInternal and not
            // by Windows Forms.
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.Text = string.Empty;
            this.ControlBox = false;

            // Every new bubble resets ShowAgain to true on its action data.
            this.ActionData.ShowAgain = true;
            this.BubbleHeight = this.ActionData.Height + 4 /* includes a margin of 2px all around */;
            this.BubbleWidth = this.ActionData.Width + 4 /* includes a margin of 2px all around */;

            this.XParentOffset = this.ActionData.XParentOffset;
            this.YParentOffset = this.ActionData.YParentOffset;
            this.ArrowCorner = this.ActionData.ArrowCorner;
            // The browser gets the exact message size from the action data, without the margin.
            this.m_browserBubbleText.Size = new Size(this.ActionData.Width, this.ActionData.Height);
            // The browser must be positioned after ArrowCorner is set, because its offset depends
            // on the corner.
            this.PositionBrowserControl();
            // set the appropriate dimensions of the form to show the bubble
            this.Size = new Size(this.TotalWidth, this.TotalHeight);

            this.CancelShow = false;

            //Set up owner window(if there is a parent)
            ITopLevelWindowIdentification wndIdent;
            // A parent is set up only when the action element identifies a top-level window.
            // Otherwise m_parentWindow stays null, and OnShown will not track.
            wndIdent = action.Element as ITopLevelWindowIdentification;
            if (wndIdent != null)
            {
                m_parentWindow = wndIdent;
                // The native owner keeps the bubble above the host window, and this works even for
                // a window from another process.
                Win32.SetWindowLongPtr(this.Handle, (int)Win32.GetWindowLongFlags.GWLP_HWNDPARENT, wndIdent.WindowHandle);
                ParentHandle = wndIdent.WindowHandle;
                Form mw =
                    Control.FromHandle(wndIdent.WindowHandle) as Form;
                // The Owner property is set only when the handle belongs to a Form in this
                // process.
                if (mw != null)
                {
                    this.Owner = mw;
                }
            }

            SetFadeVisual(false);

            this.MessagePath = this.ActionData.AbsoluteMessagePath;
            // The static delegates now point at this instance, replacing those of any bubble built
            // earlier.
            m_delegSetLocation = new SetLocationFn(this.SetLocation);
            m_delegSetSize = new SetSizeFn(this.SetSize);

        }

        /// <summary>
        /// Dispose the instance.
        /// </summary>
        /// <param name="disposing"> whether disposing or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                // The shared static delegates are cleared, including any that a newer bubble had
                // set.
                m_delegSetLocation = null;
                m_delegSetSize = null;
            }
            base.Dispose(disposing);
        }

        #region Fields

        private bool firstShow=true;

        #endregion


        /// <summary>
        /// Inits this instance.
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // A missing or empty path leaves the bubble without content. DocumentCompleted never
            // runs, so the first-show size of 1x1 stays in place.
            if (!IsDisposed && !string.IsNullOrEmpty(MessagePath))
            {

                // Setup Navigate
                m_browserBubbleText.Navigate(MessagePath);
                // Navigate can raise Navigating synchronously, and Navigating sets CancelShow when
                // the file is missing. That is why the flag is checked after Navigate.
                if (this.CancelShow)
                {
                    IPALogger.Instance.WriteEvent(IPALogger.RecordType.Info, "Init() - Bubble will close because CancelShow was set.");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Occurs when browser has completed loading message into window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.WebBrowserDocumentCompletedEventArgs"/> instance containing the event data.</param>
        private void m_browserBubbleText_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // A document without a body does not count as shown, and the bubble stays at its 1x1
            // size.
            if (m_browserBubbleText.Document == null || m_browserBubbleText.Document.Body == null)
                return;


            // This is the only place that marks the message as shown, and it makes
            // BringParentToFront, OnWindowShown and SetActionResult treat the bubble as seen.
            this.m_messageShown = true;

            //Set the size back to the message size.
            this.SetSize(this.initSize);

            //Tell the native window to rebuild it's region.
            this.HaloMargin = 30;
            //Create the respective paths for the form and halo.
            this.SetRegionData();

            if (this.HaloForm != null)
            {
                //Find where the halo should go
                this.CalcHaloLocation();
                // The halo is placed and sized before it is shown so it does not appear at a stale
                // position.
                this.CalcHaloSize();

                this.ShowHalo();
                this.m_halo.RePaintProjection();
            }

            //SetupBrowserClickEvent must come after the call to SetRegionData() otherwise playing
            //the scripts are not correctly submitted on first iteration because the HtmlDocument 
            //is recreated after the call to SetRegionData().
            this.SetupBrowserClickEvent();


            // The host is notified last, once the size, region and click handling are all in
            // place.
            AdvisorEventArgs args = new AdvisorEventArgs(this.m_actionDataContainer);
            this.OnWindowShown(args);
        }

        private void m_browserBubbleText_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Only local file URLs are checked. Other URLs go ahead without this existence test.
            if (e.Url.IsFile && !string.IsNullOrEmpty(e.Url.LocalPath))
            {
                //If the file used to load the messages doesn't exist,
                //don't show the bubble and log it
                if (File.Exists(e.Url.LocalPath) == false)
                {
                    IPALogger.Instance.WriteEvent(IPALogger.RecordType.Info,
                        string.Format("Could not locate the message file '{0}'",
                       e.Url.LocalPath));
                    // Cancelling the navigation means DocumentCompleted does not mark the message
                    // as shown. The bubble is closed by Init or by DisplayBubbleNoActivate.
                    e.Cancel = true;
                    this.CancelShow = true;
                }
            }
        }

        /// <summary>
        /// Setups the browser click event.
        /// </summary>
        private void SetupBrowserClickEvent()
        {
            m_doc = m_browserBubbleText.Document;
            // The handler is removed before it is added again, so reloading the document never
            // attaches it twice.
            m_doc.Click -= new HtmlElementEventHandler(iEvent_onclick);
            m_doc.Click += new HtmlElementEventHandler(iEvent_onclick);
        }

        /// <summary>
        /// Iexplorers the onclick.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.HtmlElementEventArgs"/> instance containing the event data.</param>
        private void iEvent_onclick(object sender, HtmlElementEventArgs e)
        {
            // Any exception thrown while handling a click, such as a click on no element or an
            // unparsable checkbox value, is swallowed here.
            try
            {

                HtmlElement element;

                // save the element id
                SourceElementId = GetHtmlAttribute(e, "id");

                // get the html element that raised the event
                element = m_doc.GetElementFromPoint(e.ClientMousePosition);

                // The element is looked up again from the mouse position, not taken from the event
                // source. Tag names are compared without regard to case.
                string tag = element.TagName;

                // if the element source was an anchor tag, process a link click
                if (string.Compare(tag, "a", true) == 0)
                {
                    OnLinkClicked(e);
                }
                else if (string.Compare(tag, "input", true) == 0)
                {
                    // check the type of input element we are dealing with
                    string elementType = GetHtmlAttribute(e, "type");

                    if (string.Compare(elementType, "button", true) == 0)
                    {
                        // Inputs of any type other than button or checkbox are ignored.
                        OnActionClicked(e);
                    }
                    else if (string.Compare(elementType, "checkbox", true) == 0)
                    {
                        OnStateClicked(e);
                    }

                }
                else if (string.Compare(tag, "img", true) == 0)
                {
                    // image are treated as an action type (at least within ADVISOR)
                    OnActionClicked(e);
                }
            }
            catch (Exception )
            {
                //Just eat the exception
            }
        }

        /// <summary>
        /// Called when [close properly].
        /// </summary>
        protected override void CloseProperly()
        {
            // Close can arrive more than once. This flag ensures MessageClosed is raised only
            // once.
            if (m_windowClosed)
            {
                return;
            }

            // The parent is raised only if its handle still refers to a live window, because the
            // host may already have closed it.
            if (Win32.IsWindow(ParentHandle))
            {
                BringParentToFront();
            }

            OnMessageClosed();

            m_windowClosed = true;
        }

        /// <summary>
        /// Called when [show tip again click].
        /// </summary>
        private bool OnActionClicked(HtmlElementEventArgs e)
        {
            string value = GetHtmlAttribute(e, "value");

            // Button values are compared without regard to case. Bookmark, Close and DontShowAgain
            // are handled here, and any other value is passed to the host.
            if (string.Compare(value, "Bookmark", true) == 0)
            {
                try
                {
                    // A failure during the save animation must not keep the bubble open, so the
                    // Close call in finally always runs.
                    try
                    {
                        OnSavingMessage();
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    this.Close();
                }
            }
            else if (string.Compare(value, "Close", true) == 0)
            {
                this.Close();
            }
            else if (string.Compare(value, "DontShowAgain", true) == 0)
            {
                // DontShowAgain is reported as a state click with the value true, not as an
                // action.
                this.OnStateClicked(e, true);
            }
            else
            {
                // get the target element from the event args
                HtmlElement sourceElement = this.m_doc.GetElementFromPoint(e.ClientMousePosition);

                // generate the click eventargs
                AdvisorMessageClickedEventArgs eventArgs = new AdvisorMessageClickedEventArgs(sourceElement, this.ActionDataContainer);
                eventArgs.Value = value;

                // and send it off
                this.OnClickMessageAction(eventArgs);

                // check to see if the host application wants to close the message
                if (eventArgs.CloseMessage)
                {
                    this.Close();
                }
            }

            return true;
        }

        private bool OnStateClicked(HtmlElementEventArgs e, bool bState)
        {
            // get the target element from the event args
            HtmlElement sourceElement = this.m_doc.GetElementFromPoint(e.ClientMousePosition);

            // generate the click eventargs
            AdvisorMessageClickedEventArgs eventArgs = new AdvisorMessageClickedEventArgs(sourceElement, this.ActionDataContainer);
            eventArgs.Value = bState;

            // and send it off
            this.OnClickMessageState(eventArgs);

            // check to see if the host application wants to close the message
            if (eventArgs.CloseMessage)
            {
                this.Close();
            }

            return true;
        }

        private bool OnStateClicked(HtmlElementEventArgs e)
        {
            string value = GetHtmlAttribute(e, "value");
            // GetHtmlAttribute never returns null, so a missing value attribute arrives as an
            // empty string. The value must parse as a Boolean, and otherwise Convert throws
            // FormatException, which the click handler swallows.
            bool bState = (value == null) || Convert.ToBoolean(value);

            return this.OnStateClicked(e, bState);
        }

        private string GetHtmlAttribute(System.Windows.Forms.HtmlElementEventArgs e, string attributeName)
        {
            // get the target element from the event args
            HtmlElement element = this.m_doc.GetElementFromPoint(e.ClientMousePosition);

            // Missing or empty attributes become an empty string, so the string.Compare calls in
            // the callers never receive null.
            string attrValue = element.GetAttribute(attributeName);
            //If the value is null, make it an empty string.
            if (string.IsNullOrEmpty(attrValue))
            {
                attrValue = string.Empty;
            }

            return attrValue;
        }

        /// <summary>
        /// Called when [advisor link clicked].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.HtmlElementEventArgs"/> instance containing the event data.</param>
        private void OnLinkClicked(HtmlElementEventArgs e)
        {
            // get the target element from the event args
            HtmlElement sourceElement = this.m_doc.GetElementFromPoint(e.ClientMousePosition);

            // generate the click eventargs
            AdvisorMessageClickedEventArgs eventArgs = new AdvisorMessageClickedEventArgs(sourceElement, this.ActionDataContainer);
            // The value attribute of the link is passed to the host, and it is empty when the link
            // has none.
            eventArgs.Value = GetHtmlAttribute(e, "value");

            // and send it off
            this.OnClickMessageLink(eventArgs);

            // check to see if the host application wants to close the message
            if (eventArgs.CloseMessage)
            {
                this.Close();
            }

        }

        /// <summary>
        /// Progress the form for halo.
        /// </summary>
        protected override GraphicsPath GetHaloPath()
        {
            return this.HaloPath;
        }

        /// <summary>
        /// Calcs the halo location.
        /// </summary>
        /// <returns></returns>
        protected override Point CalcHaloLocation()
        {
            // The result is (0,0) when there is no halo form.
            Point myLocation = new Point();
            if (HaloForm != null)
            {
                int calcX = this.Location.X + this.Width / 2;
                int calcY = this.Location.Y + this.Height / 2;
                // These two assignments replace the ones above. The centre is computed from the
                // bubble body, with ARROW_LENGTH added in y.
                calcX = this.Location.X + this.ParentBounds.Width / 2;
                calcY = Location.Y + this.ParentBounds.Height / 2 + ARROW_LENGTH;

                // The centre and the ARROW_LENGTH term cancel out, so the result is the form
                // location minus half the halo margin. With HaloMargin 30 and a location of
                // (500,300), the halo goes at (485,285).
                float left = calcX - (this.ParentBounds.Width / 2) - (this.HaloMargin / 2);
                float top = calcY - (this.ParentBounds.Height / 2) - (this.HaloMargin / 2) - ARROW_LENGTH;
                myLocation = new Point(Convert.ToInt32(left), Convert.ToInt32(top));
            }
            return myLocation;
        }

        private void InitializeComponent()
        {
            this.m_browserBubbleText = new MelmeNex.Old.UI.AdvisorWebBrowser();
            this.SuspendLayout();
            // 
            // m_browserBubbleText
            // 
            this.m_browserBubbleText.Location = new System.Drawing.Point(50, 50);
            this.m_browserBubbleText.Name = "m_browserBubbleText";
            this.m_browserBubbleText.ScrollBarsEnabled = false;
            this.m_browserBubbleText.Size = new System.Drawing.Size(50, 50);
            this.m_browserBubbleText.TabIndex = 8;
            this.m_browserBubbleText.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.m_browserBubbleText_DocumentCompleted);
            this.m_browserBubbleText.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.m_browserBubbleText_Navigating);
            this.m_browserBubbleText.IsWebBrowserContextMenuEnabled = false;
            this.m_browserBubbleText.ScriptErrorsSuppressed = true;
            this.m_browserBubbleText.WebBrowserShortcutsEnabled = false;
            this.m_browserBubbleText.AllowWebBrowserDrop = false;
            this.m_browserBubbleText.AllowNavigation = false;
            // 
            // BubbleMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.m_browserBubbleText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BubbleView";
            this.ShowIcon = false;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
