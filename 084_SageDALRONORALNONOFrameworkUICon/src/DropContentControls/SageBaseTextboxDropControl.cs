using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Sage.DALRONO.RALNONO.Framework.Common;
using Sage.DALRONO.RALNONO.Framework.DataTypes;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;
using Sage.DALRONO.RALNONO.Framework.UI.Binding;

namespace Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls
{
	/// <summary>
	/// Summary description for BaseTextboxDropControl.
	/// </summary>
	public class SageBaseTextboxDropControl<T> : SageTextBox where T : SageDropControlHost, new()
    {
        protected static Rectangle s_desktopCommon;
        protected static Rectangle[] s_desktopWorkingAreas;

        /// <summary>
        /// Runs once per closed generic type, so the working areas are captured at that moment and
        /// later monitor or taskbar changes are not seen by the placement code.
        /// </summary>
        static SageBaseTextboxDropControl()
        {
            Screen[] screens = Screen.AllScreens;

            // One entry per screen, in Screen.AllScreens order; FindCurrentScreen returns the
            // first match in this order.
            s_desktopWorkingAreas = new Rectangle[screens.Length];
            int minLeft = 0, minTop = 0, minBottom = 32767, maxRight = 0;

            for (int i = 0; i <= screens.GetUpperBound(0); i++)
            {
                s_desktopWorkingAreas[i] = screens[i].WorkingArea;
                if (s_desktopWorkingAreas[i].X < minLeft) minLeft = s_desktopWorkingAreas[i].X;
                if (s_desktopWorkingAreas[i].Y > minTop) minTop = s_desktopWorkingAreas[i].Y;
                if (s_desktopWorkingAreas[i].Bottom < minBottom) minBottom = s_desktopWorkingAreas[i].Bottom - s_desktopCommon.Y;
                if (s_desktopWorkingAreas[i].Right > maxRight) maxRight = s_desktopWorkingAreas[i].Right;
            }
            s_desktopCommon = new Rectangle(minLeft, minTop, maxRight - minLeft, minBottom - minTop);
        }

        /// <summary>
        /// Each control owns its own host instance. It is added as a child, but its CreateParams
        /// make it a popup window, so its Location is a screen point.
        /// </summary>
        protected T m_list = new T();
        private List<Control> m_containers = new List<Control>();
        protected SageDropDownButton m_dropButton = new SageDropDownButton();
        protected static int DEFAULT_DROPDOWN_OVERLAP = 20;
        private const int EM_SETMARGINS = 0x00d3;
        private const int EC_LEFTMARGIN = 0x0001;
        private const int EC_RIGHTMARGIN = 0x0002;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>
        /// </remarks>
        public SageBaseTextboxDropControl()
        {
            SuspendLayout();

            // Add the host before the button so both exist before layout resumes.
            Controls.Add(m_list);

            m_dropButton.TabStop = false;

            m_dropButton.Margin = new Padding(0, 0, 0, 0);
            m_dropButton.Padding = new Padding(0, 0, 0, 0);

            // The button has the width of a vertical scroll bar and sits 3 pixels in from the
            // right edge. For example, Width 100 with a 17 pixel scroll bar gives x = 80, width 17
            // and height Height - 2.
            m_dropButton.SetBounds(Width - SystemInformation.VerticalScrollBarWidth - 3, -1, SystemInformation.VerticalScrollBarWidth, Height - 2);
            m_dropButton.Cursor = Cursors.Arrow;
            Controls.Add(m_dropButton);

            // The anchor keeps the button on the right during resizes. OnLayout also recomputes
            // its bounds when the control is not editing in a grid.
            m_dropButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;

            m_dropButton.VisibleChanged += new EventHandler(m_dropButton_VisibleChanged);
            m_dropButton.MouseClick += new MouseEventHandler(m_dropButton_MouseClick);

            m_list.GotFocus += new EventHandler(m_list_GotFocus);

            ResumeLayout();
        }

        /// <summary>
        /// The dispose method that is called by the .NET framework shortly before 
        /// the garbage collector reclaims SageBaseTextboxDropControl.
        /// </summary>
        /// <param name="disposing">
        /// A Boolean value indicating whether the object is disposing; otherwise false.
        /// </param>
        /// <remarks>
        /// Overriding this method provides an opportunity to implement 
        /// deterministic finalization of SageBaseTextboxDropControl. 
        /// This code removes event handlers.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                m_dropButton.VisibleChanged -= new EventHandler(m_dropButton_VisibleChanged);
                m_dropButton.MouseClick -= new MouseEventHandler(m_dropButton_MouseClick);
                m_list.GotFocus -= new EventHandler(m_list_GotFocus);

                // Unhook the ancestor events so parents stop calling into a disposed control.
                DetachFromContainers();
            }
            base.Dispose(disposing);
        }


        [Category("Appearance")]
        [Description("gets or sets the size of the drop down box")]
        [DefaultValue(true)]
        public Size DropBoxSize
        {
            get { return m_list.Size; }
            set { m_list.Size = value; }
        }

        [Category("Behavior")]
        [Description("controls whether the button is visible on the control")]
        [DefaultValue(true)]
        public bool ButtonVisible
        {
            get { return m_dropButton.Visible; }
            set { m_dropButton.Visible = value; }
        }

        #region Events
        private SafeDelegate m_dropButtonClicked;

        public event MouseEventHandler DropButtonPressed
        {
            add { m_dropButtonClicked = SafeDelegate.CombineUnique(m_dropButtonClicked, value); }
            remove { m_dropButtonClicked = SafeDelegate.Remove(m_dropButtonClicked, value); }
        }

        protected virtual void OnDropButtonPressed(MouseEventArgs e)
        {
            // Only the left button toggles the list, but subscribers are notified for every
            // button.
            if (e.Button == MouseButtons.Left)
            {
                ToggleList();
            }

            if (m_dropButtonClicked != null)
            {
                m_dropButtonClicked.Invoke(new object[] { this, e });
            }
        }
        #endregion Events


        protected void ToggleList()
        {
            if (m_list.Visible)
            {
                CloseList(SageDropControlHostClosedReason.Canceled);
            }
            else
            {
                OpenList();
            }
        }

        protected virtual void OpenList()
        {
            if (!m_list.Visible)
            {
                // Hook the ancestors before showing, so that scrolling, moving, hiding or
                // minimizing any parent closes the list.
                AttachToContainers();

                Point p;
                // If no screen holds the control, the list stays hidden, but focus is still
                // returned below.
                if (GetDropDownFormLocation(BoundsOnScreen, m_list.Width, m_list.Height, out p))
                {
                    m_list.Location = p;
                    m_list.Show();
                }
              
                // Keyboard focus stays in the text box because the host never activates.
                Focus();
            }
        }

        protected virtual void CloseList(SageDropControlHostClosedReason reason)
        {
            if (m_list.Visible)
            {
                m_list.Hide(reason);
            }
        }

        #region Event handlers
        private void m_list_GotFocus(object sender, EventArgs e)
        {
            // Ensure the control always keeps the focus since our list 
            // will periodically attampt to bring focus to itself
            Focus();
        }

        private void m_dropButton_MouseClick(object sender, MouseEventArgs e)
        {
            OnDropButtonPressed(e);
        }

        private void m_dropButton_VisibleChanged(object sender, EventArgs e)
        {
            AdjustMarginsForButton();
        }
        #endregion Event handlers

        #region DropButton Margins
        private void AdjustMarginsForButton()
        {
            if (m_dropButton.Visible)
            {
                // EM_SETMARGINS with EC_RIGHTMARGIN reads the right margin from the high word. The
                // button width goes there so typed text never runs under the button.
                Win32.SendMessage(this.Handle, EM_SETMARGINS, EC_RIGHTMARGIN, Win32.MakeLong(0, m_dropButton.Width));
            }
            else
            {
                    Win32.SendMessage(this.Handle, EM_SETMARGINS, EC_RIGHTMARGIN, Win32.MakeLong(0, 0));
            }

            // Re-scroll so the caret stays visible after the margin changes.
            ScrollToCaret();
        }


        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Text set directly no longer matches a list pick, so the selection is cleared.
                // This raises SelectionChanged if an item was selected.
                m_list.SelectedItem = null;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The margin message needs a window handle, which exists by this point.
            AdjustMarginsForButton();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            AdjustMarginsForButton();
            this.SelectAll();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // While this control edits a grid cell, the grid positions the button, so its bounds
            // are left alone.
            if(this.EditingControlDataGridView == null)
            {
                m_dropButton.SetBounds(Width - SystemInformation.VerticalScrollBarWidth - 3, -1, SystemInformation.VerticalScrollBarWidth, Height - 2);
            }
        }

        protected override Size DefaultSize
        {
            get
            {
                Size sizeBase = base.DefaultSize;
                // One pixel taller than the base default. GetPreferredSize adds the same pixel so
                // that auto-sizing agrees.
                sizeBase.Height += 1;
                return sizeBase;
            }
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size sizeBase = base.GetPreferredSize(proposedSize);
            sizeBase.Height += 1;
            return sizeBase;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            // Focus that moves to a child, such as the button, keeps the list open.
            if (!ContainsFocus)
            {
                CloseList(SageDropControlHostClosedReason.Canceled);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            if (!ContainsFocus)
            {
                CloseList(SageDropControlHostClosedReason.Canceled);
            }

            // The host is reset on every leave, whether or not the list was open.
            m_list.Reset();
        }
        #endregion DropButton Margins

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape is consumed only while the list is shown, so the dialog's cancel handling
            // still sees Escape otherwise.
            if (m_list.Visible && m_list.Created && ((keyData & Keys.KeyCode) == Keys.Escape))
            {
                // Hide the dropControlHost
                m_list.Hide(SageDropControlHostClosedReason.Canceled);

                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        #region Coupled to U2DropDown
        /// <summary>
        /// Returns false with Point.Empty when no screen is found. For example, with a control at
        /// (100,500) sized 200x20, a 150x120 list and a working area of 0,0,1024x600, the start
        /// point is (100,520). Since 520 + 120 &gt; 600, y becomes 520 - 120 - 20 = 380.
        /// </summary>
        protected static bool GetDropDownFormLocation(Rectangle rectOwningControl, int dropListWidth, int dropListHeight, out Point location)
        {
            bool success = true;

            // Initialize the view around the referenCed edit box
            location = new Point(rectOwningControl.Left, rectOwningControl.Bottom);

            // Adjust drop control context origin to be within the bounds of the current
            // display (or to locate it below the owning control if outside the screen margins)
            Rectangle screenRect = FindCurrentScreen(rectOwningControl);
            if (screenRect != Rectangle.Empty)
            {
                Point originalLocation = location;

                if ((location.Y + dropListHeight) > (screenRect.Y + screenRect.Height))
                {
                    // List goes too far down. Set location so that the list will display
                    // above the referred to control
                    location.Y = location.Y - dropListHeight - rectOwningControl.Height;
                }

                // For example, a control at x = 950 with a 150 wide list on a 1024 wide screen
                // gives x = 874. The leftmost limit is 950 - 150 + 20 = 820, so 874 is kept.
                if ((location.X + dropListWidth) > (screenRect.X + screenRect.Width))
                {
                    // List goes over right hand side of screen. Realign list with
                    // right hand side of display
                    location.X = screenRect.X + screenRect.Width - dropListWidth;

                    // If the adjustment caused possibly too much overlap of the referred to control...
                    int leftmostPoint = originalLocation.X - dropListWidth + DEFAULT_DROPDOWN_OVERLAP;
                    if (location.X < leftmostPoint)
                    {
                        // Relocate left of the referenced control so that there is about
                        // the designated amount of overlap of the right side of the
                        // referenced control
                        location.X = leftmostPoint;
                    }
                }

                // The right-side shift runs first, so this left-edge clamp has the final say on x.
                if (location.X < screenRect.X)
                {
                    // List goes past left side of screen. Realign list with
                    // left hand side of display.
                    location.X = screenRect.X;

                    // If the adjustment caused possibly too much overlap of the referred to control...
                    int rightmostPoint = originalLocation.X + rectOwningControl.Width - DEFAULT_DROPDOWN_OVERLAP;
                    if (location.X > rightmostPoint)
                    {
                        // Relocate right of the referenced control so that there is about
                        // the designated amount of overlap of the left side of the
                        // referenced control
                        location.X = rightmostPoint;
                    }
                }
            }
            else
            {
                success = false;
                location = Point.Empty;
            }
            return success;
        }

        /// <summary>
        /// Screens are tried in this order: a working area that fully contains the box, then the
        /// combined desktop rectangle, then the first working area holding any corner. Returns
        /// Rectangle.Empty if none matches.
        /// </summary>
        protected static Rectangle FindCurrentScreen(Rectangle editBoxRect)
        {
            Rectangle currentScreen = Rectangle.Empty;

            foreach (Rectangle scrRect in s_desktopWorkingAreas)
            {
                if (scrRect.Contains(editBoxRect))
                {
                    currentScreen = scrRect;
                    break;
                }
            }

            if (currentScreen.IsEmpty)
            {
                if (s_desktopCommon.Contains(editBoxRect))
                    currentScreen = s_desktopCommon;
            }

            // Check the corners of the editBoxRect to see if it is on the screen
            if (currentScreen.IsEmpty)
            {
                bool found = false;
                // By using OR rather than AND, allow for minor edge transgressions
                Point[] testPoints = {
                                         new Point(editBoxRect.Left, editBoxRect.Bottom),
                                         new Point(editBoxRect.Left, editBoxRect.Top),
                                         new Point(editBoxRect.Right, editBoxRect.Top),
                                         new Point(editBoxRect.Right, editBoxRect.Bottom)
                                     };
                // Corners are tried bottom-left first; the first hit wins.
                for (int i = 0; i < testPoints.Length && !found; i++)
                {
                    foreach (Rectangle scrRect in s_desktopWorkingAreas)
                    {
                        if (scrRect.Contains(testPoints[i]))
                        {
                            currentScreen = scrRect;
                            found = true;
                            break;
                        }
                    }
                }
            }

            return currentScreen;
        }
        #endregion Coupled to U2DropDown

        #region Helpers
    	#region ToolBar automatic close
		//Need to hook a lot of events
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// A new parent chain makes the cached containers stale. They are found again on the
			// next OpenList.
			DetachFromContainers();
		}

		private void AttachToContainers()
		{
			//If we haven't yet found our containers, look now
			if(m_containers.Count == 0)
			{
				//Search up the parent list and add to the containers list
				for(Control toolBarControl = Parent; toolBarControl != null; toolBarControl = toolBarControl.Parent)
				{
					//Every container is hooked for scrolling (if a ScrollableControl),
					//visibility, layout, move and minimize (if IMinimizable)

					ScrollableControl scrollableControl = toolBarControl as ScrollableControl;
					if ( scrollableControl != null )
						scrollableControl.Scroll += new ScrollEventHandler( CloseList_EventHander );

					toolBarControl.VisibleChanged += new EventHandler(CloseList_EventHander);
					
					// In grid editing, the grid's own layout passes would close the list at once,
					// so Layout is not hooked.
					if(this.EditingControlDataGridView == null)
					{
						toolBarControl.Layout += new LayoutEventHandler(CloseList_EventHander);
					}

					toolBarControl.Move += new EventHandler(CloseList_EventHander);

					IMinimizable minizeable = toolBarControl as IMinimizable;

					if ( minizeable != null )
						minizeable.Minimize += new EventHandler( CloseList_EventHander );

					m_containers.Add(toolBarControl);
				}
			}
		}

		private void DetachFromContainers()
		{
			//Detach from all containers
			foreach(Control control in m_containers)
			{
				ScrollableControl scrollableControl = control as ScrollableControl;
				if ( scrollableControl != null )
					scrollableControl.Scroll -= new ScrollEventHandler( CloseList_EventHander );

				control.VisibleChanged -= new EventHandler(CloseList_EventHander);
				
				// This mirrors the condition used when attaching.
				if(this.EditingControlDataGridView == null)
				{
					control.Layout -= new LayoutEventHandler(CloseList_EventHander);
				}
				
				control.Move -= new EventHandler(CloseList_EventHander);

				IMinimizable minizeable = control as IMinimizable;

				if ( minizeable != null )
					minizeable.Minimize -= new EventHandler( CloseList_EventHander );
			}

			m_containers.Clear();
		}

		private void CloseList_EventHander( object sender, EventArgs e )
		{
			CloseList( SageDropControlHostClosedReason.Canceled );
		}

		protected override void	OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			// A hidden control must not leave its popup list on screen.
			if(!Visible)
			{
				CloseList( SageDropControlHostClosedReason.Canceled );
			}
		}
		#endregion ToolBar automatic close
        #endregion Helpers

		#region Properties
        /// <summary>
        /// Wrapper property needed to trigger dirty notification used by all controls
        /// </summary>
        protected string dirtyText
        {
            get { return this.Text; } 
            set 
            {
                // Modified is set only on a real change. Setting Text also clears the list
                // selection.
                if (this.Text != value)
                {
                    this.Text = value;
                    this.Modified = true;
                }
            }
        }
        #endregion Properties
	}
}
