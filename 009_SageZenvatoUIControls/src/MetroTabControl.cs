using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Sage.Zenvato.Common;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Win32 = Sage.DALRONO.RALNONO.Framework.Common.Win32;

namespace Sage.Zenvato.UI.Controls
{
  /// <summary>
  /// Custom tab control with Metro UI styling. Tabs that do not fit are scrolled with custom left and right buttons.
  /// </summary>
  public class MetroTabControl : SageTabControl
  {
    /// <summary>
    /// Default value for tab height
    /// </summary>
    protected const int DEFAULT_TAB_HEIGHT = 36;
    /// <summary>
    /// Default value for space between tabs
    /// </summary>
    protected const int DEFAULT_TAB_SPACING = 2;
    /// <summary>
    /// Value used in calculations for the hilight strip at the top of the currently selected tab
    /// </summary>
    protected const int TAB_HIGHLIGHT_THICKNESS = 2;
    /// <summary>
    /// Constant value used in calculations for the border between the tab strip and the tab control
    /// panel below it - i.e., the top of the border around the page
    /// </summary>
    protected const int PAGE_BORDER_THICKNESS = 3;
    /// <summary>
    /// Value applied as an inset into the tab strip for the first tab.
    /// </summary>
    protected const int FIRST_TAB_INSET = 24;
    /// <summary>
    /// Value applied for padding between tab height and value of text label height
    /// </summary>
    protected const int LABEL_PADDING_Y = 10;
    /// <summary>
    /// Value applied for padding on left and right sides of text label
    /// </summary>
    protected const int LABEL_PADDING_X = 14;
    /// <summary>
    /// Constant value used to extend painted areas to the left of the control bounds.
    /// </summary>
    protected const int NC_PADDING = 10;
    /// <summary>
    /// Constant value used for the size of the horizontal scroll bar buttons
    /// </summary>
    protected const int ScrollBtnSize = 20;

    /// <summary>
    /// Constructor. Sets up default values for fonts and control layout.
    /// </summary>
    public MetroTabControl()
    {
      TabAreas = new Dictionary<int, Rectangle>();

      Font = MetroResources.DEFAULT_FONT;

      SizeMode = TabSizeMode.Normal;

      // Width 1 is only a base value. In Normal size mode the painted widths come from
      // CalcItemWidth.
      ItemSize = new System.Drawing.Size(1, MetroTabControl.DEFAULT_TAB_HEIGHT);

      // UserPaint routes all drawing through OnPaint. Double buffering hides the flicker of the
      // repeated Invalidate/Update calls.
      SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
    }

    /// <summary>
    /// Overrides OnDrawItem method to support painting each tab according to Metro UI design standards.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      base.OnDrawItem(e);

      // The tab body starts below the highlight strip. Example: Bounds.Y 0 and height 36 give a
      // body from y 2 that is 34 tall.
      int height = e.Bounds.Y + TAB_HIGHLIGHT_THICKNESS;
      int adjustedHeight = e.Bounds.Height - TAB_HIGHLIGHT_THICKNESS; // Adjusted for selection highlight
      // Highlight the selected tab with color based on Metro UI design standards
      if (e.Index == this.SelectedIndex)
      {
        // The selected tab extends PAGE_BORDER_THICKNESS lower to paint over the border strip
        // OnPaint draws first, visually joining the tab to its page.
        Rectangle rect = new Rectangle(e.Bounds.X, height, e.Bounds.Width, adjustedHeight + PAGE_BORDER_THICKNESS);
        e.Graphics.FillRectangle(Brushes.White, rect);
        using (SolidBrush brush = new SolidBrush(MetroResources.ACTION_COLOR))
        {
          e.Graphics.FillRectangle(brush, new
              Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 1, TAB_HIGHLIGHT_THICKNESS));
        }
        Point start = new Point(e.Bounds.X, height);
        Point end = new Point(e.Bounds.X + e.Bounds.Width, height);
        using (Pen pen = new Pen(MetroResources.BTN_MOUSE_OVER_BACK_COLOR))
        {
          e.Graphics.DrawLine(pen, start, new Point(e.Bounds.X, height + adjustedHeight));
          e.Graphics.DrawLine(pen, start, end);
          e.Graphics.DrawLine(pen, end, new Point(e.Bounds.X + e.Bounds.Width, height + adjustedHeight));
        }
      }
      else
      {
        using (SolidBrush brush = new SolidBrush(MetroResources.BTN_MOUSE_OVER_BACK_COLOR))
        {
          Rectangle rect = new Rectangle(e.Bounds.X, height, e.Bounds.Width, adjustedHeight);
          e.Graphics.FillRectangle(brush, rect);
        }
      }

      // The text y is a fixed offset from the control top, not from e.Bounds.Y.
      e.Graphics.DrawString(TabPages[e.Index].Text, Font, Brushes.Black, new Point(e.Bounds.X + LABEL_PADDING_X, LABEL_PADDING_Y));
    }

    /// <summary>
    /// Overrides the OnPaint() method for the control to provide custom painting of control boundaries and tab header text.
    /// </summary>
    /// <param name="pe"></param>
    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);

      // Color in tab panel border
      using (SolidBrush brush = new SolidBrush(MetroResources.LIGHT_BORDER_COLOR))
      {
        // The border strip lies directly under the tab strip at y = ItemSize.Height. It is drawn
        // before the tabs so the selected tab can cover it.
        pe.Graphics.FillRectangle(brush, new Rectangle(-NC_PADDING, ItemSize.Height, Width + NC_PADDING, PAGE_BORDER_THICKNESS));
      }

      // Tabs are laid out left to right. offset adds up the widths already placed, and tabCount
      // counts placed tabs so spacing can be added for each one.
      int offset = FIRST_TAB_INSET;
      int visibleTab = 0;
      int tabCount = 0;
      bool maxFill = false;

      // Paint each tab in the tab strip
      for (int i = 0; i < TabCount; i++)
      {
        // Only paint if tab is visible
        if (Controls.Contains(TabPages[i]))
        {
          Rectangle rect = Rectangle.Empty;
          // Tabs before FirstVisibleTab, and every tab after the first one that overflows, get an
          // empty area. They are neither drawn nor hit-tested, and they add 0 to offset.
          if (i < FirstVisibleTab || maxFill)
          {
            TabAreas[visibleTab] = rect;
          }
          else if (TabAreas.ContainsKey(i))
          {
            rect = TabAreas[i];
            tabCount++;
          }
          else
          {
            // Calculate the visible tab with and define drawing bounds based on item height
            int width = CalcItemWidth(pe.Graphics, i);
            // Example: the first placed tab, 80 wide, sits at x = 24. The next sits at x = 24 + 80
            // + 1 * 2 = 106.
            rect = new Rectangle((tabCount * DEFAULT_TAB_SPACING) + offset, 0, width, ItemSize.Height);

            // A tab whose right edge reaches the last client column is hidden instead of clipped.
            // maxFill then hides every later tab as well.
            if (rect.Right >= ClientSize.Width - 1)
            {
              // If exceeds bounds of control, hide tabs
              rect = Rectangle.Empty;
              maxFill = true;
            }
            else
            {
              // Tab fits, show tabs
              LastVisibleTab = visibleTab;
              tabCount++;
            }
            // Keys are positions among tabs present in Controls, not TabPages indexes. Add expects
            // the key to be absent, which holds after a Clear.
            TabAreas.Add(visibleTab, rect);
          }
          if (rect.Width > 0)
          {
            // Draw the tab
            OnDrawItem(new DrawItemEventArgs(pe.Graphics, Font, rect, i, DrawItemState.Default));
          }
          offset += rect.Width;
          visibleTab++;
        }
      }
    }

    /// <summary>
    /// Overrides the OnPaintBackground() method to color in the background of the control according to Metro UI design
    /// standards.
    /// </summary>
    /// <param name="pe"></param>
    protected override void OnPaintBackground(PaintEventArgs pe)
    {
      base.OnPaintBackground(pe);
      
      Rectangle b = this.ClientRectangle;

      // Fill in entire region of the control with white
      Rectangle r = new Rectangle(b.X - NC_PADDING, b.Y, b.Width + NC_PADDING, b.Height);
      pe.Graphics.FillRectangle(Brushes.White, r);      
    }

    /// <summary>
    /// Forces redraw prior to selecting new tab index.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSelecting(TabControlCancelEventArgs e)
    {
      base.OnSelecting(e);
      // Repainting synchronously here shows the new selection before the base control finishes
      // switching pages.
      this.Invalidate();
      this.Update();
    }

    /// <summary>
    /// Handles the logic around handling tab visiblity and display scrolling based on the currently selected tab.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSelected(TabControlEventArgs e)
    {
      base.OnSelected(e);
      // If there are more tabs than will fit...
      if (this.TabCount > 1 && LastVisibleTab != 0)
      {
        bool bFirstTabReset = true;

        // Keep showing the next tab until the current tab becomes visible or is the first tab shown
        while ((e.TabPageIndex < FirstVisibleTab || e.TabPageIndex > LastVisibleTab) && (bFirstTabReset || FirstVisibleTab < e.TabPageIndex))
        {
          if (bFirstTabReset)
          {
            FirstVisibleTab = 0; // Sets tab visibility to start at first tab
            bFirstTabReset = false;
          }
          else
          {
            FirstVisibleTab += 1; // Increments the index by 1, so that we can keep showing the next tab
          }
          UpdateTabLayout();
        }
      }
    }

    /// <summary>
    /// Gets called when control bounds are resized
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // A new width changes how many tabs fit, so scrolling restarts from the first tab.
      FirstVisibleTab = 0; // Forces tab visibility back to first tab
      UpdateTabLayout();
    }

    /// <summary>
    /// Gets called when control visibility changes
    /// </summary>
    /// <param name="e"></param>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      UpdateTabLayout();
    }

    /// <summary>
    /// Gets called when control is being removed from control collection.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnControlRemoved(ControlEventArgs e)
    {
      base.OnControlRemoved(e);
      // Unhooks the handler added in OnControlAdded, so a removed page no longer triggers layout
      // on this control.
      e.Control.TextChanged -= new EventHandler(this.UpdateTabLayout);
      UpdateTabLayout();
    }

    /// <summary>
    /// Gets called when control is added to the control collection.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded(e);
      // Renaming a page changes its measured width, so a text change relays out the strip.
      e.Control.TextChanged += new EventHandler(this.UpdateTabLayout);
      UpdateTabLayout();
    }    

    /// <summary>
    /// Overrides the WndProc method of the control
    /// </summary>
    /// <param name="m"></param>
    protected override void WndProc(ref Message m)
    {
      bool skipBase = false;

      switch (m.Msg)
      {
        // Handle left clicks by hit testing the tab areas directly.
        case Win32.WM_LBUTTONDOWN:
          // lParam packs client x in its low word and y in its high word. The Point(int)
          // constructor splits it the same way.
          Point cursorPoint = new Point(m.LParam.ToInt32());
          // Iterate thru dictionary of tabAreas looking for keys found within bounds, and perform selection on that tab index
          foreach (KeyValuePair<int, Rectangle> kvp in TabAreas)
          {
            Region reg = new Region(kvp.Value);
            // Entries below FirstVisibleTab hold empty areas and are skipped. Setting skipBase
            // stops the native control from selecting by its own tab layout, which differs from
            // the painted one.
            if (kvp.Key >= FirstVisibleTab && reg.IsVisible(cursorPoint))
            {
              SelectTab(kvp.Key);
              skipBase = true;
              break;
            }
          }
          break;
        // Handle hittest for mouse movement over the tab strip area
        case Win32.WM_NCHITTEST:
          if (TabAreas.ContainsKey(FirstVisibleTab) && TabAreas.ContainsKey(TabCount - 1))
          {
            // WM_NCHITTEST carries screen coordinates, so they are converted before testing
            // against the client-space tab areas.
            Point currentCursorPoint = PointToClient(new Point(m.LParam.ToInt32()));
            // Union the selectable areas of all visible tabs
            Rectangle area = Rectangle.Union(TabAreas[FirstVisibleTab], TabAreas[TabCount - 1]);
            // Create a region of the selectable area, and
            Region reg = new Region(area);
            if (reg.IsVisible(currentCursorPoint))
            {
              // If target is within the bounds of this selectable area, return htClient to caller
              m.Result = new IntPtr(Win32.htClient);
              skipBase = true;
            }
          }
          break;
        // A scrollbar object has been created! Let's get rid of it.
        case Win32.WM_PARENTNOTIFY:
          RemoveDefaultScroll(m);
          skipBase = true;
          break;
        default:
          break;        
      }
      // At conclusion, call base class WndProc if applicable
      if (!skipBase)
      {
        base.WndProc(ref m);
      }
    }

    #region Properties

    /// <summary>
    /// Collection of visible tab areas
    /// </summary>
    protected Dictionary<int, Rectangle> TabAreas { get; set; }
    /// <summary>
    /// Integral value of the first visible tab in index
    /// </summary>
    protected int FirstVisibleTab { get; set; }
    /// <summary>
    /// Integral value of the last visible tab in index
    /// </summary>
    protected int LastVisibleTab { get; set; }
    /// <summary>
    /// Default tab control scroller
    /// </summary>
    protected TabControlNativeScroll DefaultScroll { get; set; }
    /// <summary>
    /// Right tab control scroller
    /// </summary>
    protected MetroButton RightScroll { get; set; }
    /// <summary>
    /// Left tab control scroller
    /// </summary>
    protected MetroButton LeftScroll { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Calculates the width of a tab based on the tab control's SizeMode, tab text and ItemSize
    /// </summary>
    /// <param name="paintGraphics"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    protected int CalcItemWidth(Graphics paintGraphics, int index)
    {
        int itemWidth = ItemSize.Width;

        if (SizeMode == TabSizeMode.Normal)
        {
            SizeF size = paintGraphics.MeasureString(
                 TabPages[index].Text, Font, Width);

            // LABEL_PADDING_X multiplied times two is included to allow
            // the labels to render within the padded region.
            itemWidth = Convert.ToInt32(Math.Round((double)size.Width)) + LABEL_PADDING_X * 2;
        }
        return itemWidth;
    }

    /// <summary>
    /// Overload for setting tab layout based on events
    /// </summary>
    protected void UpdateTabLayout()
    {
      UpdateTabLayout(this, EventArgs.Empty);
    }

    /// <summary>
    /// Handler for logic to be applied for updating tab layout.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void UpdateTabLayout(object sender, EventArgs e)
    {
      // If we have more than 1 tab...
      if (this.TabCount > 1)
      {
        //...clear the tabAreas...
        TabAreas.Clear();
        //...redraw...
        this.Invalidate();
        // Update paints immediately, so TabAreas and LastVisibleTab are rebuilt before
        // ShowHideScrollBtns reads them.
        this.Update();
        // ...and make sure tab scroll for left and right scroll are visible as needed
        ShowHideScrollBtns();
      }
    }

    /// <summary>
    /// Logic for showing or hiding left and right scroll buttons
    /// </summary>
    protected void ShowHideScrollBtns()
    {
      // If not all tabs fit, display the scroll buttons
      if (FirstVisibleTab != 0 || ((LastVisibleTab >= 0) && (LastVisibleTab != TabAreas.Count - 1)))
      {
        SetupScroll(); // Setup scroll bar
        if (Parent != null)
        {
          // This is based on the size of the edges around the control.
          Point p = new Point(ClientSize.Width - ScrollBtnSize - 1, ItemSize.Height - ScrollBtnSize - 1);

          // Place scroll bar at top right
          RightScroll.Location = Parent.PointToClient(PointToScreen(p));
          LeftScroll.Location = new Point(RightScroll.Location.X - ScrollBtnSize, RightScroll.Location.Y);
        }
        // Make both scroll bars visible
        LeftScroll.Visible = true;
        RightScroll.Visible = true;
        // Make sure their on top of the z-order
        LeftScroll.BringToFront();
        RightScroll.BringToFront();
      }
      else
      {
        // Otherwise, hide the scroll bar
        if (LeftScroll != null && RightScroll != null)
        {
          LeftScroll.Visible = RightScroll.Visible = false;
        }
      }
    }

    /// <summary>
    /// Logic for what to do when the left scrollbar table button is clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LeftScroll_Click(object sender, EventArgs e)
    {
      if (FirstVisibleTab > 0)
      {
        // Decrement index to next visible tab
        FirstVisibleTab -= 1;
        // Refresh layout
        UpdateTabLayout();
      }
    }

    /// <summary>
    /// Logic for what to do when the right scrollbar table button is clicked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void RightScroll_Click(object sender, EventArgs e)
    {
      // Scrolling right stops once the last tab has fitted.
      if ((LastVisibleTab >= 0) && (LastVisibleTab != this.TabCount - 1))
      {
        // Increment index to next visible tab
        FirstVisibleTab += 1;
        // Refresh layout
        UpdateTabLayout();
      }
    }

    /// <summary>
    /// Logic for creation and part of the lifecycle for the tab control scrollbar.
    /// </summary>
    protected void SetupScroll()
    {
      // The buttons are created once. They are added to the parent once one is present.
      if (LeftScroll == null && RightScroll == null)
      {
        // Make the scroll bars
        RightScroll = new MetroButton();
        RightScroll.Size = new Size(ScrollBtnSize, ScrollBtnSize);
        RightScroll.Click += new EventHandler(this.RightScroll_Click);
        RightScroll.Visible = false;
        // The arrow images are rotated to make them look like they are MetroUI.
        RightScroll.Image = ResourceManager.Instance.GetImage("NavigationPanel.Level3.Enabled");
        // Both buttons load the same image and differ only in the flip applied to it.
        RightScroll.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
        RightScroll.ImageAlign = ContentAlignment.MiddleCenter;
        RightScroll.ApplyMetroStyle();

        LeftScroll = new MetroButton();
        LeftScroll.Size = new Size(ScrollBtnSize, ScrollBtnSize);
        LeftScroll.Click += new EventHandler(this.LeftScroll_Click);
        LeftScroll.Visible = false;
        LeftScroll.Image = ResourceManager.Instance.GetImage("NavigationPanel.Level3.Enabled");
        LeftScroll.Image.RotateFlip(RotateFlipType.Rotate180FlipNone);
        LeftScroll.ImageAlign = ContentAlignment.MiddleCenter;
        LeftScroll.ApplyMetroStyle();
      }

      if (this.Parent != null && RightScroll.Parent == null)
      {
        // Add scroll bar to this control's parent
        this.Parent.SuspendLayout();
        this.Parent.Controls.Add(RightScroll);
        this.Parent.Controls.Add(LeftScroll);
        this.Parent.ResumeLayout();
      }
    }

    /// <summary>
    /// Disposes of the default scroll
    /// </summary>
    protected void RemoveDefaultScroll(Message m)
    {
      // Make sure it's the WM_PARENTNOTIFY is for a default scroll.
      StringBuilder sbClass = new StringBuilder(255); // Use value of MAX_PATH
      // The class name is read into a 255-character buffer. Longer names are truncated and will
      // not match the compare below.
      Win32.RealGetWindowClass(m.LParam, sbClass, 255);
      // Check if this is a 'default' scroll, i.e., one that has the Microsoft-specific internal class set,
      // via case insensitive compare.
      if (String.Compare(sbClass.ToString(), "msctls_updown32", true) == 0)
      {
        // The low word of wParam holds the child notification code. Only the creation notice (1)
        // wraps a new window; other notifications are swallowed by the caller without action.
        if ((m.WParam.ToInt32() & 0xFFFF) == 1) //1 means create
        {
          // A previously wrapped up-down window is released first, so the wrapper field only ever
          // holds one live handle.
          if (DefaultScroll != null)
          {
            DefaultScroll.ReleaseHandle();
          }
          DefaultScroll = new TabControlNativeScroll();
          DefaultScroll.AssignHandle(m.LParam);
        }
      }
    }
    #endregion

    #region Classes

    /// <summary>
    /// Native window wrapper that keeps the default tab control scroller hidden.
    /// </summary>
    protected class TabControlNativeScroll : NativeWindow
    {
      private const int WM_DESTROY = 0x0002;
      private const int WM_NCDESTROY = 0x0082;

      protected override void WndProc(ref Message m)
      {
        switch (m.Msg)
        {
          case WM_DESTROY:
          case WM_NCDESTROY:
          {
            // The window is going away, stop listening to it
            ReleaseHandle();
            break;
          }
          case Win32.WM_WINDOWPOSCHANGING:
          {
            Win32.WINDOWPOS pos = (Win32.WINDOWPOS)m.GetLParam(typeof(Win32.WINDOWPOS));
            // SWP_HIDEWINDOW is forced on every position change, so the native up-down control
            // stays hidden whenever the tab control moves or shows it. The position is also
            // shifted by its own width and height.
            pos.flags = Win32.SWP_HIDEWINDOW;
            pos.x += pos.cx;
            pos.y += pos.cy;
            // The changed structure is written back into lParam before base.WndProc, so the window
            // acts on the altered values.
            System.Runtime.InteropServices.Marshal.StructureToPtr(pos, m.LParam, true);
            break;
          }
        }
        base.WndProc(ref m);
      }
    }

    #endregion
  }
}
